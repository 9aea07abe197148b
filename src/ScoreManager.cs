/*
 * Tracks a run's score, guard combo level and kill count, and pushes score changes to the UI.
 * AddScore chooses points from a table by combo level, adds them to m_CurScore, then shows and
 * increases a cumulative display total. ResetValue ends a combo while keeping the run's best combo
 * level, and ResetAll clears the whole run. Reaching MaxKill kills stops the game through
 * GameManager.
 */
using System;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance;
    /// <summary>
    /// 死亡需要杀敌数量
    /// </summary>
    public int MaxKill=1000;

    /// <summary>
    /// 分数
    /// </summary>
    private int m_CurScore;
    /// <summary>
    /// Snapshot written by SetLastKillEnemyScore and copied back by LoadLastKillEnemyScore.
    /// </summary>
    private int m_LastCurScore;
    /// <summary>
    /// Running total shown in the UI. Each AddScore or AddCurEnemyScore call adds the whole current
    /// m_CurScore, not just the latest points. For example, at level 0 two AddScore calls take
    /// m_CurScore to 1 and then 2, and this total to 1 and then 3.
    /// </summary>
    private int m_CurAllScoreShowUI;
    /// <summary>
    /// 分数列表
    /// </summary>
    private int[] Score = new int[]
    {
        1,5,10
    };

    /// <summary>
    /// 超出连击数给分数
    /// </summary>
    private int ExceedScore = 10;

    /// <summary>
    /// 架招数记录
    /// </summary>
    private int m_DefHitLevel = 0;

    /// <summary>
    /// 翻倍几率
    /// </summary>
    private float m_DoubleTriggerProbability = 1f;
    private int m_DoubleCount = 1;

    /// <summary>
    /// 当前击杀敌人
    /// </summary>
    private int m_CurKillEnemy;
    private int m_CurPower;

    /// <summary>
    /// 架招临时最大值
    /// </summary>
    private int m_CurLocalMaxDefHitLevel;

    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 获取击杀数量
    /// </summary>
    public int GetKilotonNum()
    {
        // Returns the target kill count, not the number of kills so far.
        return MaxKill;
    }

    /// <summary>
    /// 获取当前积分
    /// </summary>
    public int GetCurKillEnemyScore()
    {
        return m_CurScore;
    }

    /// <summary>
    /// 保存当前杀敌积分
    /// </summary>
    public void SetLastKillEnemyScore()
    {
        m_LastCurScore = m_CurScore;
    }

    /// <summary>
    /// 读取上次的杀敌积分
    /// </summary>
    public void LoadLastKillEnemyScore()
    {
        m_CurScore = m_LastCurScore;
    }

    /// <summary>
    /// 添加分数
    /// </summary>
    /// <param name="isDouble">是否触发奖励分数条件</param>
    public void AddScore(bool isDouble=false)
    {
        //是否触发翻倍
        if (isDouble == true)
        {
            // The bonus branch adds a flat 100 in place of the combo-based points.
            if (UnityEngine.Random.Range(0, 1) <= m_DoubleTriggerProbability)
            {
                m_CurScore += 100;
            }
        }
        else if (m_DefHitLevel < Score.Length)//添加基础分
        {
            m_CurScore += Score[m_DefHitLevel];
        }
        else//连击超过最大值按最大值算
        {
            m_CurScore += ExceedScore;
        }
        //添加分数
        UIManager.Instance.GetFightPanel().m_AddScoreNum.ShowAni();
        // Show receives the total from before this call, and the total is updated afterwards.
        UIScoreManager.Instance.Show(m_CurAllScoreShowUI,m_CurScore);
        m_CurAllScoreShowUI += m_CurScore;
    }


    /// <summary>
    /// 添加当前分数
    /// </summary>
    public void AddCurEnemyScore()
    {
        UIScoreManager.Instance.Show(m_CurAllScoreShowUI, m_CurScore);
        m_CurAllScoreShowUI += m_CurScore;
    }

    /// <summary>
    /// 添加架构连击
    /// </summary>
    public void DefAddHit()
    {
        // The combo text appears from the second consecutive guard onward.
        m_DefHitLevel++;
        if(m_DefHitLevel > 1)
        {
            //显示连击文字UI
            UIManager.Instance.ShowDefHitNum(true);
        }
    }

    /// <summary>
    /// 技能添加连击
    /// </summary>
    public void SkillAddHit()
    {
        m_DefHitLevel++;
        if (m_DefHitLevel > 1)
        {
            //显示连击文字UI
            UIManager.Instance.ShowDefHitNum(true);
        }
    }

    /// <summary>
    /// 获取当前架招记录
    /// </summary>
    public int GetCurDefHit()
    {
        return m_DefHitLevel;
    }


    /// <summary>
    /// 杀敌数添加
    /// </summary>
    public void AddKillEnemy()
    {
        m_CurKillEnemy++;
        // The check uses >=, so the game stops at exactly MaxKill kills, and each later call stops
        // it again.
        if(m_CurKillEnemy>=MaxKill)
        {
            //游戏胜利
            GameManager.Instance.GameStop();
        }
    }

    /// <summary>
    /// 获取当前击杀数量
    /// </summary>
    /// <returns></returns>
    public int GetKillEnemy()
    {
        return m_CurKillEnemy;
    }

    /// <summary>
    /// 当前显示的最大值
    /// </summary>
    public int GetCurMaxDefLevel()
    {
        // Returns the larger of the saved best and the current level, so a combo still in progress
        // counts before ResetValue stores it.
        if(m_CurLocalMaxDefHitLevel<=m_DefHitLevel)
        {
            return m_DefHitLevel;
        }
        else
        {
            return m_CurLocalMaxDefHitLevel;
        }
    }
    /// <summary>
    /// 重置数值
    /// </summary>
    public void ResetValue()
    {
        //判断是否是最大连击数存储
        if (m_DefHitLevel > m_CurLocalMaxDefHitLevel)
        {
            m_CurLocalMaxDefHitLevel = m_DefHitLevel;
        }
        m_DefHitLevel = 0;
        m_DoubleCount = 1;
        m_CurScore = 0;
        UIManager.Instance.ShowDefHitNum(false);
    }

    /// <summary>
    /// 重置所有的数值
    /// </summary>
    public void ResetAll()
    {
        m_DefHitLevel = 0;
        m_DoubleCount = 1;
        m_CurScore = 0;
        m_CurAllScoreShowUI = 0;
        m_CurKillEnemy = 0;
        m_CurLocalMaxDefHitLevel = 0;
    }

    public int GetCurShowScore()
    {
        return m_CurAllScoreShowUI;
    }

    /// <summary>
    /// 是否是连续架招
    /// </summary>
    /// <returns></returns>
    public bool IsContinuityDef()
    {
        // True from the second guard in an unbroken chain.
        return m_DefHitLevel > 1;
    }
}
