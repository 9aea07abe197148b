/*
 * Switches the screen between main, fight and ad views by setting each panel's CanvasGroup alpha,
 * interactable and blocksRaycasts. While the game runs, it refreshes the score and plays or
 * rewinds one HP icon per HP change. UIManager is reached through its static Instance and also
 * keeps an anger meter, which its Add methods cap at 100. AdPanel counts down beside a number
 * sprite and a fill bar: reaching zero opens the end layout through UIManager.SetEndPanel, while
 * clicking the ad tip revives the player and returns to the fight view.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;
    private void Awake()
    {
        // Instance is whichever UIManager woke last. m_UIScore must already be set in the
        // Inspector, since it is used before the child panels are looked up by name.
        Instance = this;
        m_BlackMask = transform.Find("BlackMask").GetComponent<Animation>();
        m_BlackMask.gameObject.SetActive(true);
        m_UIScore.ShowNumBer(0, true);

        m_MainPanel = transform.Find("MainPanel").GetComponent<MainPanel>();
        m_FightPanel = transform.Find("FightPanel").GetComponent<FightPanel>();
        m_AdPanel = transform.Find("AdPanel").GetComponent<AdPanel>();
    }

    public void BlackMaskPlay()
    {
        m_BlackMask.Play();
    }

    /// <summary>
    /// Setting all three CanvasGroup fields means a hidden panel neither draws nor takes clicks;
    /// the other Show methods repeat this pattern with different panels.
    /// </summary>
    public void ShowMain()
    {
        m_BlackMask.Play();
        m_MainPanel.GetComponent<CanvasGroup>().alpha = 1;
        m_MainPanel.GetComponent<CanvasGroup>().interactable = true;
        m_MainPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        m_FightPanel.GetComponent<CanvasGroup>().alpha = 0;
        m_FightPanel.GetComponent<CanvasGroup>().interactable = false;
        m_FightPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        m_AdPanel.ShowPanel(false);

        SoundManager.instance.RandomPlayMainBg();
        m_MainPanel.ShowMain();
    }

    public void ShowPause()
    {
        // The game is paused before the sound and camera calls, then the main panel switches to
        // its pause layout.
        GameManager.Instance.GamePause();

        SoundManager.instance.PlayBtnClick();
        CamerManager.Instance.Pause(true);
        m_MainPanel.GetComponent<CanvasGroup>().alpha = 1;
        m_MainPanel.GetComponent<CanvasGroup>().interactable = true;
        m_MainPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

        m_FightPanel.GetComponent<CanvasGroup>().alpha = 0;
        m_FightPanel.GetComponent<CanvasGroup>().interactable = false;
        m_FightPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        m_AdPanel.ShowPanel(false);

        m_MainPanel.ShowPause();
    }

    public void ShowEnd()
    {
        m_MainPanel.GetComponent<CanvasGroup>().alpha = 1;
        m_MainPanel.GetComponent<CanvasGroup>().interactable = true;
        m_MainPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

        m_FightPanel.GetComponent<CanvasGroup>().alpha = 0;
        m_FightPanel.GetComponent<CanvasGroup>().interactable = false;
        m_FightPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        m_AdPanel.ShowPanel(false);
    }

    public void ShowAd()
    {
        m_MainPanel.GetComponent<CanvasGroup>().alpha = 0;
        m_MainPanel.GetComponent<CanvasGroup>().interactable = false;
        m_MainPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;

        m_FightPanel.GetComponent<CanvasGroup>().alpha = 0;
        m_FightPanel.GetComponent<CanvasGroup>().interactable = false;
        m_FightPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        // AdPanel.ShowPanel(true) restarts its countdown, which calls SetEndPanel when the count
        // reaches zero.
        m_AdPanel.ShowPanel(true);
    }

    public void SetEndPanel()
    {
        m_MainPanel.SetEndPanel();
        ShowEnd();
    }

    public FightPanel GetFightPanel()
    {
        return m_FightPanel;
    }
    public void ShowDefHitNum(bool show)
    {
        m_FightPanel.ShowDefHitNum(show);
    }
    public void ShowFight()
    {
        m_MainPanel.GetComponent<CanvasGroup>().alpha = 0;
        m_MainPanel.GetComponent<CanvasGroup>().interactable = false;
        m_MainPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        m_FightPanel.GetComponent<CanvasGroup>().alpha = 1;
        m_FightPanel.GetComponent<CanvasGroup>().interactable = true;
        m_FightPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

        m_AdPanel.ShowPanel(false);
    }
    public void Start()
    {
        // Seeding lastHp with the current HP keeps Update from animating an icon on the first
        // frame; PlayerRole.Instance must already exist.
        lastHp = PlayerRole.Instance.GetCurHp();
        ShowMain();
    }
    public void ResetAll()
    {
        m_AngerKill = 0;
        ResetHp();
        m_FightPanel.ResetUI();
    }
    public void ResetHp()
    {
        // Three matches the HP cap that Update and ChangeHpImage check against.
        lastHp = 3;
        for (int i = 0; i < Hp.Length; i++)
        {
            // Rewinding hpCut to time 0, sampling that pose and disabling the state shows the icon
            // at the clip's first frame without letting it play on.
            AnimationState hpAni = Hp[i]["hpCut"];
            Hp[i].Play("hpCut");
            hpAni.time = 0;
            Hp[i].Sample();
            hpAni.enabled = false;
        }
    }
    
    public void SetAngerKill(int num)
    {
        // Assigns without the cap at 100 that both AddAngerKill overloads apply.
        m_AngerKill = num;
    }
    public void Update()
    {
        if (GameManager.Instance.IsGameStart())
        {
            m_UIScore.ShowNumBer(ScoreManager.Instance.GetCurShowScore(), true);
            if (PlayerRole.Instance != null)
            {
                // Above three, no icon changes and lastHp keeps its old value, so HP going 3, 5, 2
                // is read as a drop from 3 to 2.
                if (PlayerRole.Instance.GetCurHp() > 3)
                    return;
                if (lastHp != PlayerRole.Instance.GetCurHp())
                {
                    // A drop plays hpCut on the icon at the new HP (3 to 2 animates Hp[2]). A rise
                    // rewinds the icon at the new HP minus one (1 to 2 resets Hp[1]), the same way
                    // ResetHp resets every icon.
                    if (lastHp > PlayerRole.Instance.GetCurHp())
                        Hp[PlayerRole.Instance.GetCurHp()].GetComponent<Animation>().Play("hpCut");
                    else
                    {
                        AnimationState hpAni = Hp[PlayerRole.Instance.GetCurHp() - 1]["hpCut"];
                        Hp[PlayerRole.Instance.GetCurHp() - 1].Play("hpCut");
                        hpAni.time = 0;
                        Hp[PlayerRole.Instance.GetCurHp() - 1].Sample();
                        hpAni.enabled = false;
                    }
                }
                lastHp = PlayerRole.Instance.GetCurHp();
            }
        }
    }

    public void ChangeHpImage(int curHp)
    {
        if (curHp > 3)
            return;
        Hp[curHp].Play();
    }
    public void AddAngerKill()
    {
        // The gain is AngerGetNum indexed by the player's current power, so the array needs an
        // entry for each power value. The total is capped, so 95 plus 10 becomes 100.
        int num = AngerGetNum[PlayerRole.Instance.GetCurPower()];
        m_AngerKill += num;
        if (m_AngerKill >= 100)
            m_AngerKill = 100;
        Debug.LogError("当前KillNum" + num);
    }
    public void AddAngerKill(int num)
    {
        m_AngerKill += num;
        if (m_AngerKill >= 100)
            m_AngerKill = 100;
    }
    public int GetAngerKill()
    {
        return m_AngerKill;
    }
    /// <summary>
    /// 击中敌人 加怒气
    /// </summary>
    [InspectorShow("受击加怒气数值")]
    public int AngerGetNumAsHit = 1;
    /// <summary>
    /// 架刀成功 加怒气
    /// </summary>
    [InspectorShow("左右架刀加怒气数值")]
    public int AngerGetNumAsFaskAtk = 10;
    /// <summary>
    /// 击倒敌人 加怒气
    /// </summary>
    [InspectorShow("击倒敌人加怒气数值")]
    public int AngerGetNumAsKill = 1;

    /// <summary>
    /// One Animation per HP icon, each with an hpCut clip, indexed by HP in Update.
    /// </summary>
    public Animation[] Hp;
    int lastHp;

    private Animation m_BlackMask;
    // 怒气值
    public int m_AngerKill = 0;
    /// <summary>
    /// 点数
    /// </summary>
    public UIAllScore m_UIScore;

    private MainPanel m_MainPanel;
    private FightPanel m_FightPanel;
    private AdPanel m_AdPanel;

    [InspectorShow("怒气点数加成0-3")]
    public int[] AngerGetNum;

    public MainPanel GetMainPanel()
    {
        return m_MainPanel;
    }
}
/// <summary>
/// Ad prompt whose countdown lasts m_CountNumCd seconds. The ad button and its Text child both swap
/// the buttons for the AdPlayTips button, and clicking that button revives the player.
/// </summary>
public class AdPanel : MonoBehaviour
{
    private Button m_AdBtn;
    private Button m_AdTextBtn;
    private Image m_Slider;
    private Image m_Num;
    private Timer m_CountDown;
    private float m_CountNumCd = 6;
    private Button m_NextBtn;
    private Transform m_Btns;
    private bool m_IsCountDown = false;
    private void Awake()
    {
        m_Btns = transform.Find("Btns");
        m_AdBtn = transform.Find("Btns/ADBtn").GetComponent<Button>();
        m_AdTextBtn = transform.Find("Btns/ADBtn/Text").GetComponent<Button>();
        m_NextBtn = transform.Find("AdPlayTips").GetComponent<Button>();
        m_Slider = transform.Find("Btns/SliderBG/Slider").GetComponent<Image>();
        m_Num = transform.Find("Btns/SliderBG/Num").GetComponent<Image>();
        m_CountDown = new Timer(m_CountNumCd, false);
        m_CountDown.OnComplete();
        m_AdBtn.onClick.AddListener(() =>
        {
            m_NextBtn.gameObject.SetActive(true);
            m_Btns.gameObject.SetActive(false);
        });
        m_AdTextBtn.onClick.AddListener(() =>
        {
            m_NextBtn.gameObject.SetActive(true);
            m_Btns.gameObject.SetActive(false);
        });
        m_NextBtn.onClick.AddListener(() =>
        {
            PlayAdOnGameEnd();
        });
        m_NextBtn.gameObject.SetActive(false);
    }
    private void Update()
    {
        m_CountDown.Update();
        // Truncates toward zero: a GetCurTime of 2.4 gives (int)3.6 = 3, the sprite number3 and a
        // fill of 3 / 6 = 0.5.
        int countNum = (int)(m_CountNumCd - m_CountDown.GetCurTime());
        m_Num.sprite = Singleton<SpriteManager>.Instance.GetIcon("number" + countNum);
        m_Slider.fillAmount = MathfUtil.Normalized(countNum, m_CountNumCd, 0);
        // Update runs while the panel is hidden too. The flag is set by ShowPanel(true) and
        // cleared here, so the end panel opens once per showing.
        if (m_IsCountDown && countNum == 0)
        {
            m_IsCountDown = false;
            m_CountDown.Stop();
            UIManager.Instance.SetEndPanel();
        }
    }
    private void PlayAdOnGameEnd()
    {
        m_CountDown.Stop();
        SoundManager.instance.PlayBtnClick();
        UIManager.Instance.ShowFight();
        PlayerRole.Instance.PlayerResurrected();
        PlayerRole.Instance.gameObject.SetActive(true);
        PlayerRole.Instance.ChangeState(E_AniState.Idle);
        GameManager.Instance.SetPlayAdOnGameEnd(true);
    }
    public void ShowPanel(bool show)
    {
        // Every call resets the buttons to visible and the tip to hidden; only showing restarts
        // the countdown and arms the zero check in Update.
        GetComponent<CanvasGroup>().alpha = show == true ? 1 : 0;
        GetComponent<CanvasGroup>().interactable = show;
        GetComponent<CanvasGroup>().blocksRaycasts = show;
        m_Btns.gameObject.SetActive(true);
        m_NextBtn.gameObject.SetActive(false);
        if (show)
        {
            m_CountDown.ResetStart();
            m_IsCountDown = true;
        }
    }
}
