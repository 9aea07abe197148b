/*
 * Pool of UIScore popups under this transform: Start publishes the static Instance and makes ten
 * hidden popups, and Show hands each request to the first inactive one or creates another when all
 * are busy.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIScoreManager:MonoBehaviour
{
    public static UIScoreManager Instance;

    private List<UIScore> m_ScoreList=new List<UIScore>();

    private void Start()
    {
        // Instance stays null until Start runs, so earlier calls through it throw.
        Instance = this;
        for (int i = 0; i < 10; i++)
        {
            AddNewScore();
        }
    }

    public void Show(int curNum,int addNum)
    {
        for (int i = 0; i < m_ScoreList.Count; i++)
        {
            if (!m_ScoreList[i].gameObject.activeSelf)
            {
                m_ScoreList[i].Show(curNum,addNum);
                return;
            }
        }

        AddNewScore().Show(curNum,addNum);
    }
    

    private UIScore AddNewScore()
    {
        
        UIScore img = Instantiate(Resources.Load<UIScore>("Prefabs/Effects/Score"));
        m_ScoreList.Add(img);
        img.gameObject.SetActive(false);
        img.transform.SetParent(transform);
        (img.transform as RectTransform).anchoredPosition3D=new Vector3(0,415,0);
        img.transform.localScale = Vector3.one;
        return img;
    }
}
