/*
 * Pooled score popup that counts from a start value up to a target. Show sizes the digit Images to
 * the target, sets their sprites to the target's digits and plays "numAdd". Update then starts
 * coroutines that raise m_CurNum step by step, and each step recolors the digits by the band of
 * m_CurNum. A white flag overrides the band, and End deactivates the object so UIScoreManager can
 * hand it out again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIScore:MonoBehaviour

{
    public Sprite[] m_Sprite;
    List<Image> Number = new List<Image>();

    private Animator m_Ani;

    private int m_TargetNum;
    private int m_CurNum;

    private bool m_Show;

    private void Awake()
    {
        m_Ani = transform.GetComponent<Animator>();
    }

    private void AddNum()
    {
        Image img = Instantiate(Resources.Load<Image>("Prefabs/Effects/Num"));
        img.transform.SetParent(transform);
        img.transform.localScale = Vector3.one;
        img.rectTransform.anchoredPosition3D=Vector3.zero;
        Number.Add(img);
    }

    private void Update()
    {
       if(m_Show)
       {
           // A coroutine starts on every frame that m_CurNum is still below target, each adding 1
           // after 0.05 s, so several can be pending at once; reaching the target stops them all.
           if (m_CurNum < m_TargetNum)
           {
               StartCoroutine(StartPlay());
           }
           else
           {
               StopAllCoroutines();
           }

       }
    }

    IEnumerator StartPlay()
    {
        yield return new WaitForSeconds(0.05f);
        m_CurNum ++;

        // Only the tint changes here; the digit sprites were already set to the target in Show.
        ShowNumBer(m_CurNum);
    }

    public void Show(int num,int addNum)
    {
        m_CurNum = num;
        m_TargetNum = num + addNum;
        
        m_Show = true;
        gameObject.SetActive(true);
        m_Ani.Play("numAdd");
        transform.SetAsLastSibling();
        int dif = m_TargetNum.ToString().Length - Number.Count;
        if (dif > 0)
        {
            for (int i = 0; i < dif; i++)
            {
                AddNum();
            }
        }

        for (int i = 0; i < Number.Count; i++)
        {
            // Surplus pooled Images are hidden: a target of 45 with three Images keeps two
            // visible.
            Number[i].gameObject.SetActive(i < m_TargetNum.ToString().Length);
        }

        for (int i = 0; i < m_TargetNum.ToString().Length; i++)
        {
            Number[i].sprite = m_Sprite[int.Parse(m_TargetNum.ToString()[i].ToString())];
        }
        ShowNumBer(m_CurNum);
    }

    private void SetColor(Color32 color)
    {
        for (int i = 0; i < Number.Count; i++)
        {
            Number[i].color = color;
        }
    }

    public void SetCurNumber(int curNumber)
    {
          m_CurNum= curNumber;
    }

    private bool m_IsWhite;

    public void ShowNumBer(int num)
    {
        // num is not read; the band below comes from m_CurNum. While the white flag is set, every
        // digit is tinted white instead.
        if (m_IsWhite)
        {
            SetColor(new Color32(255, 255,255, 255 ));
            return;
        }
        if (m_CurNum <= 100)
        {
            SetColor(new Color32(255, 255 , 255,255));
        }
        else if (m_CurNum<= 200&&m_CurNum>100)
        {
            SetColor(new Color32(45, 255, 208,255));
        }
        else if (m_CurNum <= 300&&m_CurNum>200)
        {
            SetColor(new Color32(255, 80,134, 255));
        }
        else if(m_CurNum>300)
        {
            SetColor(new Color32(255,91,53, 255));
        }
    }

    private void StartWhite()
    {
        m_IsWhite = true;
    }

    private void EndWhite()
    {
        m_IsWhite = false;
    }

    private void End()
    {
        // Inactive popups are the ones UIScoreManager.Show picks for reuse.
        gameObject.SetActive(false);
    }
}
