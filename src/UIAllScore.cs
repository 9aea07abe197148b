/*
 * Digit display on UI Images: ShowNumBer grows a pool of digit Images to fit the number,
 * ShowNumber swaps in one sprite per digit, and SetColor tints by value band. Subclasses override
 * AddNum to use other prefabs and SetColor to tint extra parts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIAllScore:MonoBehaviour
{
    /// <summary>
    /// The pool only grows; surplus Images stay in place but inactive.
    /// </summary>
    protected List<Image> Number = new List<Image>();

    public Sprite[] m_Sprite;

    protected virtual void AddNum()
    {
        Image img = Instantiate(Resources.Load<Image>("Prefabs/Effects/Num"));
        img.transform.SetParent(transform);
        img.transform.localScale = Vector3.one;
        img.transform.GetComponent<RectTransform>().localRotation = Quaternion.identity;
        Number.Add(img);
    }

    public void ShowNumBer(int num,bool useColor=true)
    {
        // For example, 1234 with two Images gives dif = 2, so two more are made.
        int dif = num.ToString().Length - Number.Count;
        if (dif > 0)
        {
            for (int i = 0; i < dif; i++)
            {
                AddNum();
            }
        }

        ShowNumber(num);
        if (!useColor)
            return;
        // With useColor false the previous tint stays. Otherwise 250, for example, falls in the
        // third band and gets (255, 80, 134).
        if (num <= 100)
        {
            SetColor(new Color32(255, 255, 255,255));
        }
        else if (num <= 200&&num>100)
        {
            SetColor(new Color32(45, 255, 208,255));
        }
        else if (num <= 300&&num>200)
        {
            SetColor(new Color32(255, 80,134, 255));
        }
        else if(num>300)
        {
            SetColor(new Color32(255,91,53, 255));
        }
    }

    protected virtual void SetColor(Color32 color)
    {
        for (int i = 0; i < Number.Count; i++)
        {
            Number[i].color = color;
        }
    }

    protected virtual void ShowNumber(int num)
    {
        for (int i = 0; i < Number.Count; i++)
        {
            Number[i].gameObject.SetActive(false);
        }

        

        for (int i = 0; i < num.ToString().Length; i++)
        {
            // m_Sprite is indexed by digit value, so it needs ten entries ordered 0 to 9; a minus
            // sign makes int.Parse throw.
            Number[i].sprite = m_Sprite[int.Parse(num.ToString()[i].ToString())];
            Number[i].gameObject.SetActive(true);
        }
    }
}
