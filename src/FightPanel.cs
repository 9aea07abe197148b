/*
 * Drives the in-fight HUD. Start finds the child widgets by path and wires the left, right, defend
 * and skill buttons to PlayerRole movement and combat calls, recording the held direction in
 * m_LastKey. Each frame, Update redraws the anger bars from UIManager's 0–100 anger value, swaps
 * the skill button between its dash and skill icons, refreshes the kill and score counters, and
 * disables defend while the player is Weak. OnSkillBtn drains anger to zero with a tween, and
 * ResetUI completes that tween early. ShowPowerImg shows a power gauge, and LateUpdate keeps it
 * placed above the player.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class FightPanel : MonoBehaviour
{
    MyButton m_LeftBtn;
    MyButton m_RightBtn;
    MyButton m_DefBtn;
    
    Button m_Pause;
    MyButton m_SkillBtn;
    Image m_AngerBar;
    /// <summary>
    /// Set by OnSkillBtn and kept so ResetUI can finish the drain at once, which also runs its
    /// OnComplete.
    /// </summary>
    Tweener m_AngerTween;
    UIAllScore m_KillNum;
    Image m_AngerMaxPowerBar;
    Animation m_AngerAni;
    /// <summary>
    /// True while anger is draining after a skill, so Update does not swap in the dash icon as
    /// anger drops below 100.
    /// </summary>
    bool m_IsSkill = false;

    Transform m_DefHitTrans;
    DefHitNum m_DefHitNum;

    Image m_PowerImg;
    bool m_IsShowPowerImg = false;
    [HideInInspector]
    public KeyCode m_LastKey;
    public AddScore m_AddScoreNum;
    
    Image DefLogoImg;
    void Start()
    {
    

        m_Pause = this.transform.Find("Top/Pause").GetComponent<Button>();
        m_Pause.onClick.AddListener(UIManager.Instance.ShowPause);
        m_AngerBar = this.transform.Find("AngerBar/Bar").GetComponent<Image>();
        m_SkillBtn = this.transform.Find("Down/Skill").GetComponent<MyButton>();
        m_KillNum = this.transform.Find("Top/KillNum/Score").GetComponent<UIAllScore>();
        m_AngerAni = this.transform.Find("AngerBar/MaxPower").GetComponent<Animation>();
        m_AngerMaxPowerBar = this.transform.Find("AngerBar/MaxPower").GetComponent<Image>();
        m_LeftBtn = this.transform.Find("Down/Left").GetComponent<MyButton>();
        m_RightBtn = this.transform.Find("Down/Right").GetComponent<MyButton>();
        m_DefBtn = this.transform.Find("Down/Def").GetComponent<MyButton>();

        // The bool passed to Run and RunToIdle is true for the left button and false for the right
        // one.
        m_LeftBtn.OnEnterOnce = SoundManager.instance.PlayBtnClick;
        m_LeftBtn.OnEnter = () =>
        {
            PlayerRole.Instance.Run(true);
            m_LastKey = KeyCode.A;
        };
        m_LeftBtn.OnExit = () =>
        {
            PlayerRole.Instance.RunToIdle(true);
            m_LastKey = KeyCode.None;
        };
        m_RightBtn.OnEnterOnce = SoundManager.instance.PlayBtnClick;
        m_RightBtn.OnEnter = () =>
        {
            PlayerRole.Instance.Run(false);
            m_LastKey = KeyCode.D;
        };
        m_RightBtn.OnExit = () =>
        {
            PlayerRole.Instance.RunToIdle(false);
            m_LastKey = KeyCode.None;
        };
        m_DefBtn.OnEnterOnce = SoundManager.instance.PlayBtnClick;
        m_DefBtn.OnEnter = () =>
        {
            PlayerRole.Instance.DefReady();

        };
        m_DefBtn.OnExit = () =>
        {
            PlayerRole.Instance.DefToIdle();

        };
        m_SkillBtn.OnEnterOnce = SoundManager.instance.PlayBtnClick;
        m_SkillBtn.OnEnter = () =>
        {
            StartSkill();
        };
        m_DefHitTrans = this.transform.Find("DefHitNum");
        m_DefHitNum = this.transform.Find("DefHitNum/Score").GetComponent<DefHitNum>();
        m_PowerImg = this.transform.Find("PowerBg/Power").GetComponent<Image>();
        m_AddScoreNum = this.transform.Find("AddScoreBG/Text/AddScore").GetComponent<AddScore>();
        DefLogoImg = this.transform.Find("Down/Logo").GetComponent<Image>();
    }

    void StartSkill()
    {
        // Anger must equal exactly 100 to switch to the skill. Any lower value dashes instead.
        if (UIManager.Instance.GetAngerKill() == 100)
        {
           
                PlayerRole.Instance.ChangeSkill();
        }

        else
        {
            PlayerRole.Instance.Dash();
        }

    }
    /// <summary>
    /// At full anger, this tweens anger from its current value to 0 over the skill's SkillTimer
    /// plus 0.5 s. For example, a SkillTimer of 3 drains over 3.5 s, and completion hides the
    /// max-power animation and clears m_IsSkill.
    /// </summary>
    public  void OnSkillBtn()
    {

        if (UIManager.Instance.GetAngerKill() == 100)
        {
            m_SkillBtn.image.sprite = Singleton<SpriteManager>.Instance.GetIcon("skill2");
            PlayerRole.Instance.ChangeSkill();
            m_IsSkill = true;
            // The Skill state must be a PlayerSkill. Otherwise `as` yields null, and reading
            // SkillTimer throws.
            float value = (PlayerRole.Instance.GetRoleState(E_AniState.Skill) as PlayerSkill).SkillTimer;
            m_AngerTween = DOTween.To(() => UIManager.Instance.m_AngerKill, x => UIManager.Instance.m_AngerKill = x, 0, value+0.5f).OnComplete(
                () =>
                {
                    m_AngerAni.gameObject.SetActive(false);
                    m_AngerAni.Stop();
                    m_IsSkill = false;

                });


        }

    }
    public  void Update()
    {
        // Anger is mapped against its maximum of 100 into a fill amount, and the result is then
        // compared with exactly 1 to detect full anger.
        m_AngerBar.fillAmount = MathfUtil.Normalized(UIManager.Instance.GetAngerKill(), 100f, 0f);
        m_AngerMaxPowerBar.fillAmount = MathfUtil.Normalized(UIManager.Instance.GetAngerKill(), 100f, 0f);
        if (m_AngerBar.fillAmount == 1)
        {

            // The sprite-name check makes the icon swap and animation start happen once each time
            // anger fills, instead of restarting Play every frame.
            if (m_SkillBtn.image.sprite.name != "skill1")
            {
                m_AngerAni.gameObject.SetActive(true);
                m_SkillBtn.image.sprite = Singleton<SpriteManager>.Instance.GetIcon("skill1");
              
                m_SkillBtn.spriteState = new SpriteState() { pressedSprite = Singleton<SpriteManager>.Instance.GetIcon("skill2") };
                m_AngerAni.Play();
            }
        }
        else
        {
            if (m_SkillBtn.image.sprite.name != "dash1" && !m_IsSkill) {

                m_SkillBtn.image.sprite = Singleton<SpriteManager>.Instance.GetIcon("dash1");
                m_SkillBtn.spriteState = new SpriteState() { pressedSprite = Singleton<SpriteManager>.Instance.GetIcon("dash2") };
            }
        }

        
        m_KillNum.ShowNumBer(ScoreManager.Instance .GetKillEnemy(),false);

        if(PlayerRole.Instance .GetCurState()== E_AniState.Weak)
        {
            m_DefBtn.interactable = false;
        }
        else
        {
            m_DefBtn.interactable = true;
        }

        m_AddScoreNum .ShowNumBer(ScoreManager.Instance .GetCurKillEnemyScore(),true);



    }
    /// <summary>
    /// Completing the tween sets anger to 0 and runs its OnComplete. The power gauge and its
    /// background are then made fully transparent.
    /// </summary>
    public  void ResetUI()
    {
        if (m_AngerTween != null)
        {
            m_AngerTween.Complete();
        }
          m_AngerAni.Stop();
        m_AngerAni.gameObject.SetActive(false);
       m_PowerImg .transform .parent .GetComponent<Image>().color = new Color(0, 0, 0, 0);
        m_PowerImg.color  = new Color(1, 1, 1, 0f);

    }
    public void ShowDefLogo(bool show)
    {
        DefLogoImg.sprite = Singleton<SpriteManager>.Instance.GetIcon(show?"GameLogo_Small1" : "GameLogo_Small2");
    }
    /// <summary>
    /// The count shown is the current defend-hit count minus one, and it is updated only when that
    /// is at least 0. For example, 3 hits shows 2.
    /// </summary>
    public void ShowDefHitNum(bool show)
    {
       m_DefHitTrans.gameObject.SetActive(show);
        if (ScoreManager.Instance.GetCurDefHit() - 1 >= 0)
        {
            m_DefHitNum.ShowNumBer(ScoreManager.Instance.GetCurDefHit() - 1,false);
        }
           
    }
    /// <summary>
    /// A value of 0 fades the gauge and its background out over 0.2 s. Any other value snaps them
    /// visible, with a half-opaque black background, and uses the value as the fill amount.
    /// </summary>
    public void ShowPowerImg(float value)
    {
        if (value == 0)
        {
            m_PowerImg.transform.parent.GetComponent<Image>().DOFade(0f, 0.2f);
            m_PowerImg.DOFade(0f, 0.2f);
        }
        else
        {
            m_PowerImg.transform.parent.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
            m_PowerImg.color = new Color(1, 1, 1, 1f);

            m_PowerImg.transform.parent.gameObject.SetActive(true);
            m_IsShowPowerImg = true;
            m_PowerImg.fillAmount = value;

        }
    }
    /// <summary>
    /// This runs after every Update has moved the player. It places the gauge 2.3 units above the
    /// player's position, converted into panel coordinates through the camera tagged UICamera.
    /// </summary>
    private void LateUpdate()
    {
        if (m_IsShowPowerImg)
        {
            Vector3 pos = PlayerRole.Instance.transform.position + new Vector3(0, 2.3f, 0);
            m_PowerImg.transform.parent.GetComponent<RectTransform>().anchoredPosition = UIUtil.WorldToUGUIPosition(this.transform as RectTransform, GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>(), pos);
        }
    }
}
