/*
 * UIAllScore variant whose digits come from the DefHitNum prefab, placed last among siblings and
 * mirrored by the negative x scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefHitNum:UIAllScore
{
    protected override void AddNum()
    {
        Image img = Instantiate(Resources.Load<Image>("Prefabs/Effects/DefHitNum"));
        img.transform.SetParent(transform);
        img.transform.SetAsLastSibling();
        img.transform.localScale = new Vector3(-1, 1, 1);
        img.transform.GetComponent<RectTransform>().localRotation = Quaternion.identity;
        Number.Add(img);
    }
}
