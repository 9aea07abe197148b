/*
 * Score readout that reuses the UIAllScore digit pool but spawns its own digit prefab and tints an
 * extra Text and Image along with the digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddScore:UIAllScore
{
    public Image add;
    public Text text;
    public Animation m_Ani;

    protected override void AddNum()
    {
        Image img = Instantiate(Resources.Load<Image>("Prefabs/Effects/AddNum"));
        img.transform.SetParent(transform);
        img.transform.SetAsLastSibling();
        // The negative x scale mirrors each digit horizontally, as DefHitNum does too.
        img.transform.localScale = new Vector3(-1, 1, 1);
        img.transform.GetComponent<RectTransform>().localRotation = Quaternion.identity;
        Number.Add(img);
    }

    protected override void SetColor(Color32 color)
    {
        text.color = color;
        add.color = color;
        // The base call still tints every pooled digit after the label and icon.
        base.SetColor(color);
    }

    public void ShowAni()
    {
        m_Ani.Play();
    }
}
