/*
 * Runs a round of play. It spawns enemies on a timer and keeps them keyed by an increasing id.
 * Spawn type and the limit on live enemies depend on the current score stage. It also ends
 * slow-motion on a real-time timer and saves records when the game ends. GameStart resets
 * everything first, and StartCreatEnemy begins spawning.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    [InspectorShow("生成的敌人")]
    public List<EnemyRoleN> enemy;
    [InspectorShow("敌人创建间隔")]
    public float[] m_EnemyCreatTime;
    [InspectorShow("最大敌人数量")]
    public int m_MaxEnemyCount = 10;

    [InspectorShow("多少分数为1个阶段")]
    public List<int> m_EnemyCreatSocre;
    [InspectorShow("每个个阶段增加多少敌人上限")]
    public List<int> m_EnemyCreatLimit;
    [InspectorShow("创建其他忍者的比重")]
    public List<float> m_EnemyCreatRandom;

    [InspectorShow("攻击时间缓慢0-1")]
    public List<float> TimeScale;
    [InspectorShow("时间缓慢几秒恢复正常")]
    public List<float> TimeTime;
    [InspectorShow("生成敌人的位置区间")]
    public float[] m_CreatPos;

    private Dictionary<int, EnemyRoleN> m_EnemyDic;
    private Dictionary<int, EnemyRoleN> m_AllEnemy;
    private Timer m_CreatEnemyTimer;
    private int m_EnemyID = 0;
    private float m_CurTimeScale = 1;
    Timer m_TimeScale;

    float m_RandomTimer = 0;

    bool m_IsPause = false;

    [HideInInspector]
    public bool m_IsGameStart = false;

    public void Awake()
    {
        Instance = this;
        // The first spawn waits one second longer than the minimum interval. CreatEnemy then picks
        // each later delay at random between m_EnemyCreatTime[0] and m_EnemyCreatTime[1].
        m_RandomTimer = 1 + m_EnemyCreatTime[0];
        m_EnemyDic = new Dictionary<int, EnemyRoleN>();
        m_AllEnemy = new Dictionary<int, EnemyRoleN>();
        m_CreatEnemyTimer = TimerUtil.OnComplete(new Timer(m_RandomTimer, true), () => { CreatEnemy(); });
        m_TimeScale = TimerUtil.OnComplete(new Timer(TimeTime[0], false), () => { SetGameTimeScale(1); });
        // Slow-motion lowers Time.timeScale, so the timer that restores a scale of 1 must not run
        // on scaled time.
        m_TimeScale.SetUseRealTime();
    }

    Timer DieToShowEndPanel;
    public void Start()
    {
        DieToShowEndPanel = new Timer(2f, false);
    }

    public void Update()
    {
        DieToShowEndPanel.Update();
        m_CreatEnemyTimer.Update();
        m_TimeScale.Update();
        if (PlayerRole.Instance != null)
        {
            // Entering the Def state starts the restore timer unless it is already running. When
            // that timer completes, the scale returns to 1 after TimeTime[0] seconds.
            if (PlayerRole.Instance.GetCurState() == E_AniState.Def && !m_TimeScale.IsStart())
            {
                m_TimeScale.Start();
            }
        }
    }


    bool m_IsPlayAdOnGameEnd = false;
    public void SetPlayAdOnGameEnd(bool play)
    {
        m_IsPlayAdOnGameEnd = play;
    }

    public bool GetPlayAdOnGameEnd()
    {
        return m_IsPlayAdOnGameEnd;
    }

    bool m_AdPlayOnce = false;
    public void GameReset()
    {
        m_AdPlayOnce = false;
        m_IsPlayAdOnGameEnd = false;
        m_IsGameStart = false;
        m_EnemyID = 0;
        // This order clears flags and timers, then removes enemies and starts fresh dictionaries,
        // then resets sound, UI, camera, time scale, player position and score. The ids restart at
        // 0 on the new dictionaries, so stale entries cannot collide with new ones.
        m_TimeScale.ResetSetting();
        m_CreatEnemyTimer.Stop();
        PlayerRole.Instance.ResetRole();
        Singleton<CreatObjManager>.Instance.DestroyAllEnemy();
        m_EnemyDic = new Dictionary<int, EnemyRoleN>();
        m_AllEnemy = new Dictionary<int, EnemyRoleN>();
        SoundManager.instance.StopAll();
        UIManager.Instance.ResetAll();
        CamerManager.Instance.ResetSetting();
        Time.timeScale = 1;
        PlayerRole.Instance.transform.position = new Vector3(83.5f, 0, 0);
        ScoreManager.Instance.ResetAll();
    }

    public bool IsGameStart()
    {
        return m_IsGameStart;
    }

    public void GameStart()
    {
        // Every run starts from a clean reset. Spawning is not started here, so StartCreatEnemy
        // has to be called separately.
        GameReset();
        SoundManager.instance.PlayBg();
        SoundManager.instance.SetBgVolume(0.4f);
        m_IsGameStart = true;
        PlayerRole.Instance.ContinuPlaying();
    }
    /// <summary>
    /// 开始创建敌人
    /// </summary>
    public void StartCreatEnemy()
    {
        m_CreatEnemyTimer.ResetStart();
    }

    /// <summary>
    /// 游戏暂停
    /// </summary>
    public void GamePause()
    {
        Time.timeScale = 0f;
        // The slow-motion timer is paused as well. Otherwise it would keep counting real time and
        // set the scale back to 1 in the middle of the pause.
        m_TimeScale.Pause();
    }
    /// <summary>
    /// 游戏继续
    /// </summary>
    public void GameContinue()
    {
        Time.timeScale = 1f;
        m_TimeScale.Continue();
    }
    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameStop()
    {
        m_IsGameStart = false;
        // If m_AdPlayOnce is set, the end panel is set and a two-second timer starts. Otherwise
        // m_IsPlayAdOnGameEnd picks between showing the end panel directly and offering an ad
        // through ShowAd.
        if (m_AdPlayOnce)
        {
            UIManager.Instance.SetEndPanel();
            DieToShowEndPanel.Start();
        }
        else
        {
            if (m_IsPlayAdOnGameEnd)
            {
                Debug.LogError("播放广告！");
                UIManager.Instance.SetEndPanel();
            }
            else
            {
                UIManager.Instance.ShowAd();
            }

        }
    }

    public void SavePlayAsset()
    {
        // Each record is saved only when beaten, and its "new" marker on the main panel is set
        // either way. For example, 12 kills against a stored best of 10 saves 12 and marks it new.
        int bestKillNum = Singleton<SaveManager>.Instance.LoadBestKill();
        if (ScoreManager.Instance.GetKillEnemy() > bestKillNum)
        {
            Singleton<SaveManager>.Instance.SaveBestKill(ScoreManager.Instance.GetKillEnemy());
            UIManager.Instance.GetMainPanel().SetBestKillNew(true);
        }
        else
        {
            UIManager.Instance.GetMainPanel().SetBestKillNew(false);
        }

        int bestScore = Singleton<SaveManager>.Instance.LoadBestScore();
        if (ScoreManager.Instance.GetCurShowScore() > bestScore)
        {
            Singleton<SaveManager>.Instance.SaveBestScore(ScoreManager.Instance.GetCurShowScore());
            UIManager.Instance.GetMainPanel().SetBestScoreNew(true);
        }
        else
        {
            UIManager.Instance.GetMainPanel().SetBestScoreNew(false);
        }

        int lastAddKill = Singleton<SaveManager>.Instance.LoadAddKill();
        // Lifetime kills always go up by this run's kill count. The marker shows only when at
        // least one enemy was killed.
        Singleton<SaveManager>.Instance.SaveAddKill(ScoreManager.Instance.GetKillEnemy() + lastAddKill);
        if (ScoreManager.Instance.GetKillEnemy() > 0)
        {
            UIManager.Instance.GetMainPanel().SetAddKillNew(true);
        }
        else
        {
            UIManager.Instance.GetMainPanel().SetAddKillNew(false);
        }

        int lastKiloton = Singleton<SaveManager>.Instance.LoadKilotonNum();
        if (ScoreManager.Instance.GetKillEnemy() >= ScoreManager.Instance.GetKilotonNum())
        {
            Singleton<SaveManager>.Instance.SaveKilotonNum(lastKiloton + 1);
            UIManager.Instance.GetMainPanel().SetKilotonNew(true);
        }
        else
        {
            UIManager.Instance.GetMainPanel().SetKilotonNew(false);
        }

        int lastSaveDefHitNum = Singleton<SaveManager>.Instance.LoadDefHitNum();
        // The stored combo is the max def level minus one. For example, level 4 against a stored 2
        // saves 3.
        if (ScoreManager.Instance.GetCurMaxDefLevel() - 1 > lastSaveDefHitNum)
        {
            Singleton<SaveManager>.Instance.SaveDefHitNum(ScoreManager.Instance.GetCurMaxDefLevel() - 1);
            UIManager.Instance.GetMainPanel().SetComboNew(true);
        }
        else
        {
            UIManager.Instance.GetMainPanel().SetComboNew(false);
        }
    }

    private int GetCreatLevel()
    {
        int currentlevel = 0;
        // Returns the last index whose score threshold has been reached, or 0 if none has. For
        // example, thresholds [0,100,300] with a score of 150 give 1.
        for (int i = 0; i < m_EnemyCreatSocre.Count; i++)
        {
            if (ScoreManager.Instance.GetCurShowScore() >= m_EnemyCreatSocre[i])
            {
                currentlevel = i;
            }
        }
        return currentlevel;
    }
    /// <summary>
    /// 创建敌人
    /// </summary>
    public void CreatEnemy()
    {
        // The next delay is scheduled before any checks, so spawning keeps ticking even while the
        // caps block new enemies.
        m_RandomTimer = Random.Range(m_EnemyCreatTime[0], m_EnemyCreatTime[1]);
        m_CreatEnemyTimer.SetTimer(m_RandomTimer);
        if (!IsCanCreat()) return;
        // m_EnemyID counts every enemy spawned this run and only resets in GameReset. This caps
        // the total spawned, while IsCanCreat caps the number alive.
        if (m_EnemyID < m_MaxEnemyCount)
        {
            m_EnemyID++;
            EnemyRoleN newEnemy;
            // Once the score reaches the second stage threshold, enemy[1] spawns with probability
            // m_EnemyCreatRandom[1]. For example, 0.3 gives about 30% enemy[1] and 70% enemy[0].
            if (ScoreManager.Instance.GetCurShowScore() >= m_EnemyCreatSocre[1])
            {
                if (Random.Range(0f, 1f) < m_EnemyCreatRandom[1])
                {
                    newEnemy = Singleton<CreatObjManager>.Instance.CreatEnemy(enemy[1].name);
                }
                else
                {
                    newEnemy = Singleton<CreatObjManager>.Instance.CreatEnemy(enemy[0].name);
                }
            }
            else
            {
                newEnemy = Singleton<CreatObjManager>.Instance.CreatEnemy(enemy[0].name);
            }

            newEnemy.transform.name = "Enemy" + m_EnemyID;
            m_EnemyDic.Add(m_EnemyID, newEnemy);
            // RemoveEnemy only removes from m_EnemyDic. m_AllEnemy keeps every enemy spawned this
            // run until GameReset.
            m_AllEnemy.Add(m_EnemyID, newEnemy);
            newEnemy.Init(m_EnemyID);
            // The integer range excludes 10, so rx is 0 to 9. Values 0 to 5, six out of ten, place
            // the enemy on the player's left with z scale 1. The rest place it on the right,
            // mirrored with z scale -1.
            var rx = UnityEngine.Random.Range(0, 10);
            var randomPos = UnityEngine.Random.Range(m_CreatPos[0], m_CreatPos[1]);
            newEnemy.transform.position = new Vector3(rx <= 5 ? PlayerRole.Instance.transform.position.x - randomPos : PlayerRole.Instance.transform.position.x + randomPos, 0, 0);
            newEnemy.transform.localScale = new Vector3(1, 1, rx <= 5 ? 1 : -1);
            newEnemy.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
            newEnemy.ShowCreatEff();
        }
    }



    /// <summary>
    /// 获取敌人的方法
    /// </summary>
    public EnemyRoleN GetEnemy(int id)
    {
        // Uses the dictionary indexer, so an id already removed through RemoveEnemy throws
        // KeyNotFoundException.
        return m_EnemyDic[id];
    }

    public List<EnemyRoleN> GetPlayerFrontEnemies()
    {
        // Builds a new list on each call from live enemies for which IsEyeToEye is true.
        List<EnemyRoleN> list = new List<EnemyRoleN>();

        foreach (var item in m_EnemyDic)
        {
            if (item.Value.IsEyeToEye())
            {
                list.Add(item.Value);
            }
        }


        return list;
    }

    public void SetGameTimeScale(float timescale)
    {
        Time.timeScale = timescale;
    }

    public float GetCurTimeScale()
    {
        return m_CurTimeScale;
    }

    bool IsCanCreat()
    {
        // For example, limits [3,5,8] at stage 1 allow at most 5 live enemies.
        return m_EnemyDic.Count < m_EnemyCreatLimit[GetCreatLevel()];
    }

    //移除敌人
    public void RemoveEnemy(int id)
    {
        m_EnemyDic.Remove(id);
    }

}
