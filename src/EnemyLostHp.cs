/*
 * Floating damage number built from sprite renderers. ShowNumber grows a digit pool, sets one
 * sprite per decimal digit, tints the digits and a child marker by value band and plays the
 * Animation. Each frame Update copies the Alpha field into all their colors and ticks a timer that
 * returns the parent to CreatObjManager; each ShowNumber call restarts that countdown.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyLostHp:MonoBehaviour
{
    private SpriteRenderer m_Add;
    public Sprite[] NumBer;

    private Animation m_Ani;

    public float Alpha;

    private List<SpriteRenderer> m_Number=new List<SpriteRenderer>();

    private void Awake()
    {
        // The first child is taken as the marker sprite drawn beside the digits.
        m_Add = transform.GetChild(0).GetComponent<SpriteRenderer>();
        m_Ani = transform.GetComponent<Animation>();
        m_DestroyTimer = TimerUtil.OnComplete(new Timer(2), () =>
        {
            Singleton<CreatObjManager>.Instance.DestroyEff(transform.parent);
        });
    }

    private Timer m_DestroyTimer;

    private void Update()
    {
        for (int i = 0; i < m_Number.Count; i++)
        {
            m_Number[i].color=new Color(m_Number[i].color.r,m_Number[i].color.g,m_Number[i].color.b,Alpha);
        }

        m_Add.color = new Color(m_Add.color.r, m_Add.color.g, m_Add.color.b, Alpha);
        m_DestroyTimer.Update();
    }

    private void Show(int score)
    {
       
        Color32 color;
        // Bands are up to 100 white, 101 to 200, 201 to 300 and above 300; for example 250 gets
        // (255, 80, 134).
        if (score <= 100)
        {
            color=new Color32(255,255,255,255);
        }
        else if (score > 100 && score <= 200)
        {
            color = new Color32(45, 255, 208, 255); 
        }
        else if (score > 200 && score <= 300)
        {
            color = new Color32(255, 80, 134, 255);
        }
        else
        {
            color = new Color32(255, 91, 53,255);
        }

        // These colors carry full alpha, but the next Update replaces alpha with the Alpha field.
        for (int i = 0; i < m_Number.Count; i++)
        {
            m_Number[i].color = color;
        }

        m_Add.color = color;

        
        m_Ani.Play();
    }

    private void AddNum()
    {
        SpriteRenderer img = Instantiate(Resources.Load<SpriteRenderer>("Prefabs/Effects/LostNum"));
        img.transform.SetParent(transform);
        img.transform.localScale = Vector3.one;
        // Digits sit 1.4 units apart starting at x = 1, so the third digit lands at 1.4*2+1 = 3.8.
        img.transform.localPosition = new Vector3(1.4f*m_Number.Count+1, 0, 0);
        m_Number.Add(img);
    }

    public void ShowNumber(int num)
    {
        m_DestroyTimer.ResetStart();
        // The pool only grows: after showing 123, a later 7 keeps three renderers and hides two.
        int dif = num.ToString().Length - m_Number.Count;
        if (dif > 0)
        {
            for (int i = 0; i < dif; i++)
            {
                AddNum();
            }
        }

        for (int i = 0; i < m_Number.Count; i++)
        {
            m_Number[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < num.ToString().Length; i++)
        {
            m_Number[i].gameObject.SetActive(true);
            // Each character indexes NumBer, so it needs ten sprites ordered 0 to 9; a negative
            // num makes int.Parse throw on the minus sign.
            m_Number[i].sprite = NumBer[int.Parse(num.ToString()[i].ToString())];
        }

        Show(num);
    }
}
