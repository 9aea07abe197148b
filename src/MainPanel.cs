/*
 * Runs the main menu, pause and game-over screens in one panel: ShowMain, ShowPause and
 * SetEndPanel each switch the same set of child objects on or off to present one screen. The start
 * button plays the hero animation and starts a 0.7 s Timer, which Update advances; when it
 * completes, the game starts and the fight HUD appears. The music toggles flip settings saved in
 * SaveManager, apply them to SoundManager, and redraw the button sprites from the saved state.
 * End-screen numbers come from ScoreManager, compared against the saved bests.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class MainPanel : MonoBehaviour {
    Transform m_BestKillTrans;
    UIAllScore m_BestKill;
    Transform m_BestScoreTrans;
    UIAllScore m_BestScore;


    Transform m_AddKillTrans;
    UIAllScore m_AddKill;
    Transform m_KilotonTrans;
    UIAllScore m_Kiloton;
    Transform m_ComboTrans;
    UIAllScore m_Combo;


    Button m_BGMusic;
    Button m_EffMusic;
    Button m_GameTipsBtn;
    Button m_GameTips;


    Button StartButton;

    /// <summary>
    /// The timer advances only when Update ticks it. Its completion callback, registered in Awake,
    /// starts the game.
    /// </summary>
    Timer m_StartTimer;


    Button m_ContinueButton;
    Button m_RestStartButton;
    Button m_HomeButton;

    Transform m_LocalScore;
    UIAllScore m_LocalScoreNum;
    UIAllScore m_LocalKillNum;

    Transform m_NewBestScore;
    Image m_NewAsBestScore;
    UIAllScore m_NewBestScoreNum;

    Transform m_NewBestKill;
    Image m_NewAsBestKill;
    UIAllScore m_NewBestKillNum;
    /// <summary>
    /// Public and not looked up in Awake, so it has to be assigned on the component.
    /// </summary>
    public Animation m_HeroAni;
    /// <summary>
    /// Its object is shown on the end screen when this run's kills reach ScoreManager's kiloton
    /// threshold.
    /// </summary>
    Animation KilotonAni;
    /// <summary>
    /// References are resolved in Awake, before any Start runs, so other components can call the
    /// Show methods from their own Start.
    /// </summary>
    private void Awake()
    {

        m_BestScoreTrans = this.transform.Find("BestScore");
        m_BestKillTrans = this.transform.Find("BestKill");


        m_AddKillTrans = this.transform.Find("AddKill");
        m_KilotonTrans = this.transform.Find("Kilotonkill");
        m_ComboTrans = this.transform.Find("BestCombo");
        m_BestKill = this.transform.Find("BestKill/Score").GetComponent<UIAllScore>();
        m_BestScore = this.transform.Find("BestScore/Score").GetComponent<UIAllScore>();
        m_AddKill = this.transform.Find("AddKill/Score").GetComponent<UIAllScore>();
        m_Kiloton = this.transform.Find("Kilotonkill/Score").GetComponent<UIAllScore>();
        m_Combo = this.transform.Find("BestCombo/Score").GetComponent<UIAllScore>();

        m_BGMusic = this.transform.Find("MusicBg").GetComponent<Button>();
        m_EffMusic = this.transform.Find("MusicEff").GetComponent<Button>();

        m_BGMusic.onClick.AddListener(OnBGMusicClick);
        m_EffMusic.onClick.AddListener(OnEffMusicClick);

        StartButton = this.transform.Find("StartBtn").GetComponent<Button>();
        StartButton.onClick.AddListener(OnStartBtn);
        m_StartTimer = new Timer(0.7f, false);
        // The listener uses m_GameTips before the next statement assigns it. This works because
        // the lambda reads the field only when clicked.
        m_GameTipsBtn = this.transform.Find("GameTipsBtn").GetComponent<Button>();
        m_GameTipsBtn.onClick.AddListener(() =>
        {
            SoundManager.instance.PlayBtnClick();
            m_GameTips.gameObject.SetActive(true);
        });
        m_GameTips = this.transform.Find("GameTips").GetComponent<Button>();
        m_GameTips.onClick.AddListener(() =>
        {
            SoundManager.instance.PlayBtnClick();
            m_GameTips.gameObject.SetActive(false);
        });
        m_GameTips.gameObject.SetActive(false);
        // Fires once m_StartTimer finishes, which happens about 0.7 s after the first start press,
        // so the hero open animation can play first.
        TimerUtil.OnComplete(m_StartTimer, () =>
        {
            GameManager.Instance.GameStart();
            UIManager.Instance.ShowFight();

          
        });

        KilotonAni = this.transform.Find("LocalScore/Kiloton").GetComponent<Animation>();
        m_ContinueButton = this.transform.Find("Btns/Continue").GetComponent<Button>();
        m_RestStartButton = this.transform.Find("Btns/RestStart").GetComponent<Button>();
        m_HomeButton = this.transform.Find("Btns/Home").GetComponent<Button>();

        m_LocalScore = this.transform.Find("LocalScore");
        m_LocalScoreNum = this.transform.Find("LocalScore/Score").GetComponent<UIAllScore>();
        m_LocalKillNum= this.transform.Find("LocalScore/Kill/Score").GetComponent<UIAllScore>();

        m_NewBestScore = this.transform.Find("NewBestScore");
        m_NewAsBestScore = this.transform.Find("NewBestScore/Image").GetComponent<Image>();
        m_NewBestScoreNum = this.transform.Find("NewBestScore/Score").GetComponent<UIAllScore>();

        m_NewBestKill = this.transform.Find("NewBestSkill");
        m_NewAsBestKill = this.transform.Find("NewBestSkill/Image").GetComponent<Image>();
        m_NewBestKillNum = this.transform.Find("NewBestSkill/Score").GetComponent<UIAllScore>();

        // Continue unpauses the camera that ShowPause paused.
        m_ContinueButton.onClick.AddListener(()=> {
            SoundManager.instance.PlayBtnClick();
            UIManager.Instance.ShowFight();
            // Resumes the camera that ShowPause paused before the game continues.
            CamerManager.Instance.Pause(false);
            GameManager.Instance.GameContinue();
        });
        // Restart saves progress and starts a new game directly, without the start timer, behind
        // the black-mask transition.
        m_RestStartButton.onClick.AddListener(() =>
        {
            SoundManager.instance.PlayBtnClick();
            GameManager.Instance.SavePlayAsset();
            GameManager.Instance.GameStart();
            UIManager.Instance.BlackMaskPlay();
            UIManager.Instance.ShowFight();

        });
        // Home saves progress, resets the game, and returns to the menu layout.
        m_HomeButton.onClick.AddListener(() =>
        {
            SoundManager.instance.PlayBtnClick();
            GameManager.Instance.SavePlayAsset();
            GameManager.Instance.GameReset();
            UIManager.Instance.ShowMain();
        });
    }

    /// <summary>
    /// Loads a 1920×100 banner and a full-screen video ad, then shows both, once when the panel
    /// first starts.
    /// </summary>
    private void Start()
    {
        AdManager.Instance().LoadExpressBannerAd(1920, 100);
        AdManager.Instance().LoadFullScreenVideoAd();
        AdManager.Instance().ShowFullScreenVideoAd();
        AdManager.Instance().ShowExpressBannerAd();
    }
    private void Update()
    {
        m_StartTimer.Update();
    }
    /// <summary>
    /// Repeated presses replay the open animation and a shout. The IsStart check keeps the running
    /// timer from being restarted.
    /// </summary>
    void OnStartBtn()
    {
        m_HeroAni.Play("mainHeroUIAni_open");
        if (!m_StartTimer.IsStart())
        {
            m_StartTimer.Start();
        }
        // Integer Random.Range excludes its upper bound, so value is 1 to 5 and one of shout1 to
        // shout5 plays.
        int value = UnityEngine.Random.Range(1, 6);
        SoundManager.instance.PlaySoundAsPath("Sound/hero/shout" + value, false);



    }
    /// <summary>
    /// isMusicEff is the setting before the toggle, so !isMusicEff is the new state. StopAll runs
    /// when effects are switched off, and the click sound plays after it.
    /// </summary>
    void OnEffMusicClick()
    {
        bool isMusicEff = Singleton<SaveManager>.Instance.LoadMusicEff();
        Singleton<SaveManager>.Instance.SaveMusicEff(!isMusicEff);
        SetMusicEffBtn();
        SoundManager.instance.m_IsCanPlayEffSound = !isMusicEff;
        SoundManager.instance.SetCanPlayEff(!isMusicEff);
        if (isMusicEff) {
            SoundManager.instance.StopAll();
        }
        SoundManager.instance.PlayBtnClick();
 
    }

    /// <summary>
    /// isMusicBg is the setting before the toggle. Turning music on resumes the in-game track if a
    /// game is running, or otherwise a random menu track; turning it off stops the background
    /// music.
    /// </summary>
    void OnBGMusicClick()
    {
        bool isMusicBg = Singleton<SaveManager>.Instance.LoadMusicBg();
        Singleton<SaveManager>.Instance.SaveMusicBg(!isMusicBg);
        SetMusicBgBtn();
        SoundManager.instance.m_IsCanPlayBgSound = !isMusicBg;

        if (!isMusicBg)
        {
            if (GameManager.Instance.IsGameStart())
            {
                SoundManager.instance.PlayBg();
            }
            else
            {
                SoundManager.instance.RandomPlayMainBg();
            }
        }
        else
        {
            SoundManager.instance.StopBg();
        }
        SoundManager.instance.PlayBtnClick();
    }
    /// <summary>
    /// The sprite is read back from the saved setting rather than passed in: music1, with music2
    /// when pressed, if music is on, and close1 with close2 otherwise.
    /// </summary>
    void SetMusicBgBtn()
    {
        if (Singleton<SaveManager>.Instance.LoadMusicBg())
        {
            m_BGMusic.image.sprite = Singleton<SpriteManager>.Instance.GetIcon("music1");
            m_BGMusic.spriteState = new SpriteState() { pressedSprite = Singleton<SpriteManager>.Instance.GetIcon("music2") };
        }
        else
        {
            m_BGMusic.image.sprite = Singleton<SpriteManager>.Instance.GetIcon("close1");
            m_BGMusic.spriteState = new SpriteState() { pressedSprite = Singleton<SpriteManager>.Instance.GetIcon("close2") };
        }
    }
    void SetMusicEffBtn()
    {
        if (Singleton<SaveManager>.Instance.LoadMusicEff())
        {
            m_EffMusic.image.sprite = Singleton<SpriteManager>.Instance.GetIcon("effmusic1");
            m_EffMusic.spriteState = new SpriteState() { pressedSprite = Singleton<SpriteManager>.Instance.GetIcon("effmusic2") };
        }
        else
        {
            m_EffMusic.image.sprite = Singleton<SpriteManager>.Instance.GetIcon("closeeffmusic1");
            m_EffMusic.spriteState = new SpriteState() { pressedSprite = Singleton<SpriteManager>.Instance.GetIcon("closeeffmusic2") };
        }
    }



    /// <summary>
    /// Fills the menu's five record counters from saved values, including the best defend-hit count
    /// shown as combo.
    /// </summary>
    void SetBestScoreAndBestKill()
    {
        m_BestKill.ShowNumBer(Singleton<SaveManager>.Instance.LoadBestKill(), false);
        m_BestScore.ShowNumBer(Singleton<SaveManager>.Instance.LoadBestScore(), false);
        m_AddKill.ShowNumBer(Singleton<SaveManager>.Instance.LoadAddKill(), false);
        m_Kiloton.ShowNumBer(Singleton<SaveManager>.Instance.LoadKilotonNum(), false);
        m_Combo.ShowNumBer(Singleton<SaveManager>.Instance.LoadDefHitNum(), false);
    }
    /// <summary>
    /// Score is shown with the flag true and kills with it false. The flag's effect is decided by
    /// ShowNumBer.
    /// </summary>
    void SetLocalScore(int score,int killnum)
    {
        m_LocalScoreNum.ShowNumBer(score, true);
        m_LocalKillNum.ShowNumBer(killnum, false);
    }
    /// <summary>
    /// Compares this run against the currently saved bests. For example, a score of 1200 against a
    /// best of 900 shows 1200 with its marker; a score of 700 shows 900 without it.
    /// </summary>
    void SetNewBest(int score,int killnum)
    {
        int bestScore = Singleton<SaveManager>.Instance.LoadBestScore();
        int bestKill = Singleton<SaveManager>.Instance.LoadBestKill();
        m_NewAsBestScore.gameObject.SetActive(score > bestScore);
        m_NewAsBestKill.gameObject.SetActive(killnum > bestKill);
        m_NewBestScoreNum.ShowNumBer(score > bestScore ? score : bestScore, false);
        m_NewBestKillNum.ShowNumBer(killnum > bestKill ? killnum : bestKill, false);
        KilotonAni.gameObject.SetActive(killnum >= ScoreManager.Instance.GetKilotonNum());


    }
    /// <summary>
    /// Shows the menu widgets and hides the pause and end-screen ones, then refreshes the music
    /// icons and records from saved data.
    /// </summary>
    public void ShowMain()
    {
        m_HeroAni.gameObject.SetActive(true);
        m_HeroAni.Play("mainHeroUIAni_idle");

        StartButton.gameObject.SetActive(true);
        m_BestScoreTrans.gameObject.SetActive(true);
        m_BestKillTrans.gameObject.SetActive(true);


        m_AddKillTrans.gameObject.SetActive(true);
        m_KilotonTrans.gameObject.SetActive(true);
        m_ComboTrans.gameObject.SetActive(true);
        m_BGMusic.gameObject.SetActive(true);
        m_EffMusic.gameObject.SetActive(true);
        m_GameTipsBtn.gameObject.SetActive(true);
        SetMusicBgBtn();
        SetMusicEffBtn();
        SetBestScoreAndBestKill();
        m_ContinueButton.gameObject.SetActive(false);
        m_RestStartButton.gameObject.SetActive(false);
        m_HomeButton.gameObject.SetActive(false);
        m_LocalScore.gameObject.SetActive(false);
        m_NewBestScore.gameObject.SetActive(false);
        m_NewBestKill.gameObject.SetActive(false);

    }

    /// <summary>
    /// Pauses the camera, which Continue undoes. Restart and Home are moved to their pause-layout
    /// positions because SetEndPanel places them elsewhere.
    /// </summary>
    public void ShowPause()
    {
        CamerManager.Instance.Pause(true);
        m_HeroAni.gameObject.SetActive(false);
        m_BGMusic.gameObject.SetActive(true);
        m_EffMusic.gameObject.SetActive(true);
        m_ContinueButton.gameObject.SetActive(true);
        m_RestStartButton.gameObject.SetActive(true);
        m_HomeButton.gameObject.SetActive(true);
        (m_RestStartButton.transform as RectTransform).anchoredPosition = new Vector2(474.5872f, -50);
        (m_HomeButton.transform as RectTransform).anchoredPosition = new Vector2(821.1454f, -34);
        m_ContinueButton.GetComponent<Animator>().Play("ContinueAni");
        m_GameTipsBtn.gameObject.SetActive(true);



        m_LocalScore.gameObject.SetActive(false);
        StartButton.gameObject.SetActive(false);
        m_BestScoreTrans.gameObject.SetActive(false);
        m_BestKillTrans.gameObject.SetActive(false);
        m_NewBestKill.gameObject.SetActive(false);
        m_NewBestScore.gameObject.SetActive(false);
        m_AddKillTrans.gameObject.SetActive(false);
        m_KilotonTrans.gameObject.SetActive(false);
        m_ComboTrans.gameObject.SetActive(false);
        SetMusicBgBtn();
        SetMusicEffBtn();

    }
    /// <summary>
    /// Shows this run's score and kills against the bests, with Restart and Home at their
    /// end-screen positions. The music toggles, Continue, records, Start and tips are hidden.
    /// </summary>
    public void SetEndPanel()
    {
        SetLocalScore(ScoreManager.Instance.GetCurShowScore(), ScoreManager.Instance.GetKillEnemy());
        SetNewBest(ScoreManager.Instance.GetCurShowScore(), ScoreManager.Instance.GetKillEnemy());
        m_HeroAni.gameObject.SetActive(false);
        m_RestStartButton.gameObject.SetActive(true);
        m_HomeButton.gameObject.SetActive(true);
        m_LocalScore.gameObject.SetActive(true);
        m_NewBestKill.gameObject.SetActive(true);
        m_NewBestScore.gameObject.SetActive(true);
        (m_RestStartButton.transform as RectTransform).anchoredPosition = new Vector2(293f, -50);
        (m_HomeButton.transform as RectTransform).anchoredPosition = new Vector2(625, -34);
        m_BGMusic.gameObject.SetActive(false);
        m_EffMusic.gameObject.SetActive(false);
        m_ContinueButton.gameObject.SetActive(false);

        m_BestScoreTrans.gameObject.SetActive(false);
        m_BestKillTrans.gameObject.SetActive(false);
        m_AddKillTrans.gameObject.SetActive(false);
        m_KilotonTrans.gameObject.SetActive(false);
        StartButton.gameObject.SetActive(false);
        m_ComboTrans.gameObject.SetActive(false);
        m_GameTipsBtn.gameObject.SetActive(false);
        SetMusicBgBtn();
        SetMusicEffBtn();

    }

    /// <summary>
    /// Each of these Set...New methods switches the child named New under its record block, so that
    /// child must exist or SetActive fails on null.
    /// </summary>
    public void SetBestKillNew(bool show)
    {
        m_BestKillTrans.Find("New").gameObject.SetActive(show);
    }
    public void SetBestScoreNew(bool show)
    {
        m_BestScoreTrans.Find("New").gameObject.SetActive(show);
    }


    public void SetAddKillNew(bool show)
    {
        m_AddKillTrans.Find("New").gameObject.SetActive(show);
    }
    public void SetKilotonNew(bool show)
    {
        m_KilotonTrans.Find("New").gameObject.SetActive(show);
    }
    public void SetComboNew(bool show)
    {
        m_ComboTrans.Find("New").gameObject.SetActive(show);
    }
}
