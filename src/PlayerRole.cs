/*
 * Drives the player character. Each frame it ticks the state machine, reads keys and turns them
 * into state changes, with each change guarded by an IsCan* check on the current state. It also
 * resolves enemy hits either as a defense lock with one enemy or as HP loss and possible death.
 * Running is deferred: Run only records the pressed key in m_LastDown, and the end of Update
 * switches to Run and sets facing while that key is pending. Death, reset and resurrection adjust
 * Hp, the locked enemy and the score, game and UI singletons.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerRole : RoleBase
{
    public PlayerRoleStateManager m_StateManager;
    /// <summary>
    /// Set to the last initialized player in Init; PlayerSkill and PlayerWeak call into the player
    /// through it.
    /// </summary>
    public static PlayerRole Instance;
    /// <summary>
    /// While non-null, OnHit ignores every hit; ClearHitEnemy, ResetRole and PlayerResurrected set
    /// it back to null.
    /// </summary>
    private EnemyRoleN m_Enemy;//当前击飞的敌人
    /// <summary>
    /// Kept within 0..3 by AddHp and LostHp, and set back to 3 by ResetRole and PlayerResurrected.
    /// </summary>
    public int Hp;
    public List<float> Power;
    private Dictionary<int, ParticleSystem> m_AtkEffDic = new Dictionary<int, ParticleSystem>();
    public List<ParticleSystem> m_AtkEfflist;
    public ParticleSystem m_WeaponEff;
    private Dictionary<int, ParticleSystem> m_HitEffDic = new Dictionary<int, ParticleSystem>();
    public List<ParticleSystem> m_HitEff;
    private List<ParticleSystem> m_WeaponRootEff = new List<ParticleSystem>();
    /// <summary>
    /// Gates PlayerFrontEnemyToFiyHit (must be nonzero) and the weapon effect in ShowWeaponEff
    /// (must be 2 or more).
    /// </summary>
    private int m_HitNum = 0;
    private bool m_Died;
    private DoubleKey m_Dash_A;
    private DoubleKey m_Dash_D;
    private bool m_IsLeftDown;
    private bool m_IsRightDown;
    /// <summary>
    /// Pending run key: None means no run is requested, A means run left and D means run right.
    /// Only the first held key sets it, so holding D while A is held keeps running left until A is
    /// released.
    /// </summary>
    KeyCode m_LastDown;
    private Animation m_PlaySmoke;
    private int m_CurPower = 0;
    private bool m_IsFartSkill;
    /// <summary>
    /// Hides the object after caching the state manager; ContinuPlaying later shows it again and
    /// enters Open.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        Instance = this;
        m_StateManager = transform.GetComponent<PlayerRoleStateManager>();
        gameObject.SetActive(false);
        m_Dash_A = new DoubleKey(KeyCode.A);
        m_Dash_D = new DoubleKey(KeyCode.D);
    }
    /// <summary>
    /// Does not change state itself; the last block of Update makes the switch to Run while
    /// m_LastDown is set.
    /// </summary>
    public void Run(bool isLeft)
    {
        if (IsCanMove())
        {
            if (isLeft)
            {
                if(m_LastDown == KeyCode.None)
                {
                    m_LastDown = KeyCode.A;
                }
            }
            else
            {
                if(m_LastDown == KeyCode.None)
                {
                    m_LastDown = KeyCode.D;
                    
                }
            }
        }
    }
	/// <summary>
	/// 跑步状态切换为待机状态
	/// </summary>
	/// <param name="isLeft"></param>
    public void RunToIdle(bool isLeft)
    {
        // Only releasing the key that started the run stops it; releasing the other key is
        // ignored.
        if (IsCanMoveToIdle())
        {
            if (isLeft)
            {
                if (m_LastDown == KeyCode.A)
                {
                    m_StateManager.ChangeState(E_AniState.Idle);
                    m_LastDown = KeyCode.None;
                }
            }
            else
            {
                if (m_LastDown == KeyCode.D)
                {
                    m_StateManager.ChangeState(E_AniState.Idle);
                    m_LastDown = KeyCode.None;
                }
            }

        }
    }
    /// <summary>
    /// Faces left (-1) or right (1) before dashing, and drops any pending run so Update does not
    /// switch straight back to Run.
    /// </summary>
    public void Dash(bool isLeft)
    {
        if (IsCanDash())
        {
            SetRoleDir(isLeft ? -1 : 1);
            m_StateManager.ChangeState(E_AniState.Dash);
            m_LastDown = KeyCode.None;
        }

    }

	/// <summary>
	/// 冲刺
	/// </summary>
    public void Dash()
    {
        // Like Dash(bool) but keeps the current facing.
        if (IsCanDash())
        {
            m_StateManager.ChangeState(E_AniState.Dash);
            m_LastDown = KeyCode.None;
        }

    }

	/// <summary>
	/// 架招准备：行为
	/// </summary>
    public void DefReady()
    {
        // Clears the flag that OnHit later reads through IsCdef, so each parry attempt starts with
        // it false.
        if (IsCanDefReady())
        {
            m_LastDown = KeyCode.None;
            ((PlayerDefReady)GetRoleState(E_AniState.DefReady)).SetCdef(false);
            m_StateManager.ChangeState(E_AniState.DefReady);
        }


    }
    /// <summary>
    /// 架招成功切换为到待机状态
    /// </summary>
    public void DefToIdle()
    {
        // Returns to Idle only from DefReady, and also zeroes the score value and the power image.
        if (IsCanDefReadyToIdle())
        {
            m_StateManager.ChangeState(E_AniState.Idle);
            //是否重置架招准备释放能量

            ScoreManager.Instance.ResetValue();
            UIManager.Instance.GetFightPanel().ShowPowerImg(0);

        }
    }
    /// <summary>
    /// 改变技能：行为
    /// </summary>
    public void ChangeSkill()
    {


        // Requires Idle or Run and an anger value of exactly 100; 99 or 101 does not start the
        // skill.
        if (IsCanSkill())
        {
            if (UIManager.Instance.GetAngerKill() == 100)
            {
                m_LastDown = KeyCode.None;
                m_StateManager.ChangeState(E_AniState.Skill);
                
                UIManager.Instance.GetFightPanel().OnSkillBtn();
            }
        }

    }


    public bool IsDie()
    {
        return m_Died;
    }
    /// <summary>
    /// These overrides forward to the state manager, so RoleBase-level calls and PlayerRole share
    /// one current state.
    /// </summary>
    public override void ChangeState(E_AniState state)
    {
        m_StateManager.ChangeState(state);
    }
    public override E_AniState GetCurState()
    {
        return m_StateManager.GetCurState();
    }
    public override RoleState GetRoleState(E_AniState state)
    {
        return m_StateManager.GetRoleState(state);
    }
    /// <summary>
    /// 是否可以改变技能状态
    /// </summary>
    /// <returns></returns>
    private bool IsCanSkill()
    {
        if (GetCurState() == E_AniState.Idle)
        {
            return true;
        }
        if (GetCurState() == E_AniState.Run)
        {
            return true;
        }
        if (GetCurState() == E_AniState.DefReady)
        {
            return false;
        }
        return false;
    }
    /// <summary>
    /// 是否可以设置当前状态为跑步
    /// </summary>
    /// <returns></returns>
    private bool IsCanMove()
    {
        if (GetCurState() == E_AniState.Idle)
        {
            return true;
        }
        if (GetCurState() == E_AniState.Run)
        {
            return true;
        }
        if (GetCurState() == E_AniState.Run)
        {
            return false;
        }
        return false;
    }
    /// <summary>
    /// 是否可以设置当前状态为到待机状态（跑步状态）
    /// </summary>
    /// <returns></returns>
    private bool IsCanMoveToIdle()
    {
        if (GetCurState() == E_AniState.Run)
        {
            return true;
        }
        if (GetCurState() == E_AniState.Run)
        {
            return false;
        }
        return false;
    }
    /// <summary>
    /// 是否可以改变冲刺状态
    /// </summary>
    /// <returns></returns>
    private bool IsCanDash()
    {
        if (GetCurState() == E_AniState.Idle)
        {
            return true;
        }
        if (GetCurState() == E_AniState.Run)
        {
            return true;
        }
        if (GetCurState() == E_AniState.DefReady)
        {
            return false;
        }
        return false;
    }
    /// <summary>
    /// 是否可以改变架招准备状态
    /// </summary>
    /// <returns></returns>
    private bool IsCanDefReady()
    {
        if (GetCurState() == E_AniState.Die)
        {
            return false;
        }
        if (GetCurState() == E_AniState.AtkFast)
        {
            return false;
        }
        if (GetCurState() == E_AniState.AtkHeavy)
        {
            return false;
        }
        if (GetCurState() == E_AniState.DefReady)
        {
            return false;
        }
        if (GetCurState() == E_AniState.Def)
        {
            return false;
        }
        if (GetCurState() == E_AniState.Dash)
        {
            return false;
        }
        if (GetCurState() == E_AniState.Weak)
        {
            return false;
        }
        if (GetCurState() == E_AniState.Skill)
        {
            return false;
        }
        if (GetCurState() == E_AniState.Open)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 是否可以改变当前状态为待机状态（当前状态为架招准备状态
    /// </summary>
    /// <returns></returns>
    private bool IsCanDefReadyToIdle()
    {
        if (GetCurState() == E_AniState.Def)
        {
            return false;
        }
        if (GetCurState() == E_AniState.AtkHeavy)
        {
            return false;
        }
        if (GetCurState() == E_AniState.Die)
        {
            return false;
        }
        if (GetCurState() == E_AniState.DefReady)
        {
            return true;
        }
        if (GetCurState() == E_AniState.DefReady)
        {
            return false;
        }
        return false;
    }


    /// <summary>
    /// The state machine and the dash-key helpers tick before the death and game-start checks, so
    /// they keep running after death or before the game starts; only key handling is skipped.
    /// </summary>
    void Update()
    {
        m_StateManager._Update();
        m_Dash_A.UpDate();
        m_Dash_D.UpDate();
        if (m_Died)
        {
            // While dead, replays the Die clip whenever animator layer 0 is not in it, and returns
            // before any input is read.
            AnimatorStateInfo state = GetAnimator().GetCurrentAnimatorStateInfo(0);
            if (!state.IsName(E_AniState.Die.ToString()))
            {
                GetAnimator().Play(E_AniState.Die.ToString());
            }
            return;
        }
        if (!GameManager.Instance.IsGameStart())
        {
            return;
        }
        if (Input.GetKey(KeyCode.A))
        {
            Run(true);
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            RunToIdle(true);
        }
        if (Input.GetKey(KeyCode.D))
        {
            Run(false);
        }

        if (Input.GetKeyUp(KeyCode.D))
        {
            RunToIdle(false);
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            ChangeSkill();
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            Dash(true);
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            Dash(false);
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            DefReady();
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            DefToIdle();
        }
        // Applies a pending run every frame; ChangeState returns early when already in Run, so
        // after the first frame only facing is updated.
        if (m_LastDown != KeyCode.None)
        {
            if (m_LastDown == KeyCode.A)
            {
                SetRoleDir(-1);
            }
            else
            {
                SetRoleDir(1);
            }
            m_StateManager.ChangeState(E_AniState.Run);
        }
    }
    public int GetCurHp()
    {
        return Hp;
    }
    /// <summary>
    /// Ignored when dead or already locked with an enemy. A hit against a ready parry that faces
    /// the enemy locks that enemy and puts both roles in Def; any other hit costs one HP and resets
    /// the score value.
    /// </summary>
    public void OnHit(EnemyRoleN enemy)
    {
        if (m_Died) return;
        if (m_Enemy == null)
        {
            if (IsDefReadyVote() && enemy.IsEyeToEye())
            {
                m_Enemy = enemy;
                ChangeState(E_AniState.Def);
                enemy.ChangeState(E_AniState.Def);

                // A set perfect-parry flag shows CDef text and restores one HP; otherwise Def text
                // appears only when GetCurDefHit returns nonzero.
                if (((PlayerDefReady)GetRoleState(E_AniState.DefReady)).IsCdef())
                {
                    ShowWeakJumpText(CommonJump.JumpType.CDef);
                    AddHp();
                }
                else if (ScoreManager.Instance.GetCurDefHit() != 0)
                {
                    ShowWeakJumpText(CommonJump.JumpType.Def);
                }

            }
            else
            {
                enemy.PlaySound(E_AniState.AtkHit);
                LostHp();


                // Hp reaches exactly 0 here because LostHp clamps it. Death stops the game and
                // stores the last kill score, which PlayerResurrected later loads back.
                if (Hp <= 0)
                {
                    if (!m_Died)
                    {
                        m_Died = true;
                        ChangeState(E_AniState.Die);
                        SoundManager.instance.BgToPlayerDie();
                        GameManager.Instance.GameStop();
                        ScoreManager.Instance.SetLastKillEnemyScore();


                    }
                }
                // Runs on every unparried hit, fatal or not.
                ScoreManager.Instance.ResetValue();
            }
        }

    }
	/// <summary>
	/// 判断改传入的敌人是否等于玩家的敌人
	/// </summary>
	/// <param name="enemy"></param>
	/// <returns></returns>
    public bool IsEnemy(EnemyRoleN enemy)
    {
        // Compares by m_Id, and returns false when either side is null.
        if (enemy == null)
        {
            return false;
        }
        if (m_Enemy == null)
        {
            return false;
        }
        return enemy.m_Id == m_Enemy.m_Id;
    }
	/// <summary>
	/// 是否可以架招 
	/// </summary>
	/// <returns></returns>
    public bool IsDefReadyVote()
    {

        // Delegates to the DefReady state registered in the state manager.
        return ((PlayerDefReady)m_StateManager.GetRoleState(E_AniState.DefReady)).IsDefReadyVote();
    }
	/// <summary>
	/// 判断状态能不能被攻击
	/// </summary>
	/// <returns></returns>
    public bool IsCanHit()
    {
        // Differs from IsCanLostHp only in DefReady, which counts as hittable but is not listed
        // there.
        if (GetCurState() == E_AniState.Idle)
        {
            return true;
        }
        if (GetCurState() == E_AniState.Run)
        {
            return true;
        }
        if (GetCurState() == E_AniState.DefReady)
        {
            return true;
        }
        if (GetCurState() == E_AniState.Weak)
        {
            return true;
        }
        return false;
    }
    public bool IsCanLostHp()
    {
        if (GetCurState() == E_AniState.Idle)
        {
            return true;
        }
        if (GetCurState() == E_AniState.Weak)
        {
            return true;
        }
        if (GetCurState() == E_AniState.Run)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// With no argument, clears the lock unconditionally; with an enemy, clears it only when the
    /// ids match, so one enemy cannot release another's lock.
    /// </summary>
    public void ClearHitEnemy(EnemyRoleN enemy = null)
    {
        if (enemy == null)
        {
            m_Enemy = null;
            return;
        }
        if (m_Enemy == null) return;
        if (m_Enemy.m_Id == enemy.m_Id)
        {
            m_Enemy = null;
        }
    }
    /// <summary>
    /// Puts each enemy from GetPlayerFrontEnemies that is within 1 unit into HitFly, skipping the
    /// locked enemy and any enemy already in HitFly; does nothing while m_HitNum is 0.
    /// </summary>
    public void PlayerFrontEnemyToFiyHit()
    {
        if (m_HitNum == 0)
        {
            return;
        }
        List<EnemyRoleN> enemies = GameManager.Instance.GetPlayerFrontEnemies();
        for (int i = 0; i < enemies.Count; i++)
        {
            if (!IsEnemy(enemies[i]) && Vector3.Distance(enemies[i].transform.position, transform.position) < 1)
            {
                if (enemies[i].GetCurState() != E_AniState.HitFly)
                {
                    enemies[i].ChangeState(E_AniState.HitFly);
                }
            }
        }
    }

    /// <summary>
    /// Clamped at 3: for example, Hp 3 becomes 4 and then 3.
    /// </summary>
    public void AddHp()
    {
        Hp++;
        if (Hp >= 3)
        {
            Hp = 3;
        }
    }
    /// <summary>
    /// Each loss adds AngerGetNumAsHit to anger and updates the HP image only after clamping, so Hp
    /// 0 becomes -1 then 0 and the UI never receives a negative value. It also spawns a cutHpHead
    /// animation one unit above the player.
    /// </summary>
    void LostHp()
    {
        Hp--;
        UIManager.Instance.AddAngerKill(UIManager.Instance.AngerGetNumAsHit);
        if (Hp <= 0)
        {
            Hp = 0;
        }
        UIManager.Instance.ChangeHpImage(Hp);
        Animation lostHp = Instantiate(Resources.Load<Animation>("Prefabs/Effects/cutHpHead"));
        lostHp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        lostHp.transform.position = transform.position + new Vector3(0, 1, 0);
        lostHp.Play();
    }
    /// <summary>
    /// num is zero-based, so 0 loads hitEff_lv1. localScale.z serves as facing: with z = -1 the
    /// effect sits 1 unit to the left and is not rotated; with z = 1 it sits 1 unit to the right
    /// and is turned 180 degrees. In both cases it is 0.8 up and 2 toward negative z.
    /// </summary>
    public void ShowAtkEff(int num)
    {
        ParticleSystem atkEff = Singleton<CreatObjManager>.Instance.CreatEff("Prefabs/Effects/hitEff_lv" + (num + 1)).GetComponent<ParticleSystem>();
        atkEff.transform.position = transform.position + new Vector3(transform.localScale.z * 1f, 0.8f, -2);
        atkEff.transform.localRotation = Quaternion.Euler(0, transform.localScale.z == -1 ? 0 : 180, 0);
        atkEff.Play();
    }

    /// <summary>
    /// Same as ShowAtkEff(int), but offset supplies the position. Its x is mirrored by facing,
    /// while y and z are used as they are.
    /// </summary>
    public void ShowAtkEff(int num, Vector3 offset)
    {
        ParticleSystem atkEff = Singleton<CreatObjManager>.Instance.CreatEff("Prefabs/Effects/hitEff_lv" + (num + 1)).GetComponent<ParticleSystem>();
        atkEff.transform.position = transform.position + new Vector3(transform.localScale.z * offset.x, offset.y, offset.z);
        atkEff.transform.localRotation = Quaternion.Euler(0, transform.localScale.z == -1 ? 0 : 180, 0);
        atkEff.Play();
    }
    /// <summary>
    /// 展示跳字特效
    /// </summary>
    public void ShowWeakJumpText(CommonJump.JumpType type)
    {
        CommonJump comJump = Singleton<CreatObjManager>.Instance.CreatEff("Prefabs/Effects/CommonJump").GetComponentInChildren<CommonJump>();
        comJump.transform.parent.position = transform.position;
        comJump.Show(type);
    }
    
    /// <summary>
    /// The first call clones m_WeaponEff once under each WeaponRoot child, at its origin. The list
    /// is reused afterwards, so roots added later get no effect. With m_HitNum of 2 or more the
    /// clones are shown and played; otherwise they are hidden.
    /// </summary>
    public void ShowWeaponEff()
    {
        if (m_WeaponRootEff.Count == 0)
        {
            WeaponRoot[] weaponRoots = transform.GetComponentsInChildren<WeaponRoot>();
            for (int i = 0; i < weaponRoots.Length; i++)
            {
                m_WeaponRootEff.Add(Instantiate(m_WeaponEff));
                m_WeaponRootEff[i].transform.SetParent(weaponRoots[i].transform);
                m_WeaponRootEff[i].transform.localPosition = Vector3.zero;
            }

        }
        if (m_HitNum >= 2)
        {
            for (int i = 0; i < m_WeaponRootEff.Count; i++)
            {
                m_WeaponRootEff[i].gameObject.SetActive(true);
                m_WeaponRootEff[i].Play();
            }
        }
        else
        {
            for (int i = 0; i < m_WeaponRootEff.Count; i++)
            {
                m_WeaponRootEff[i].gameObject.SetActive(false);
            }
        }

    }
    public bool IsShowHitEff()
    {
        // False while key 0 of m_HitEffDic has not been added.
        ParticleSystem hitEff;
        return m_HitEffDic.TryGetValue(0, out hitEff) && hitEff.gameObject.activeSelf;
    }
    public void ShowHitEff(int num)
    {
    }
    public void SetPower(int value)
    {
        m_CurPower = value;
    }
    public int GetCurPower()
    {
        return m_CurPower;
    }
    /// <summary>
    /// Returns the player to a hidden, full-HP, unlocked state with no pending run or fart skill,
    /// and resets the score value; unlike PlayerResurrected, it touches no UI and does not restart
    /// the game.
    /// </summary>
    public void ResetRole()
    {
        transform.Find("P_WhirlwindLeg").gameObject.SetActive(false);
        Hp = 3;
        m_LastDown = KeyCode.None;
        m_Died = false;
        gameObject.SetActive(false);
        ScoreManager.Instance.ResetValue();
        m_Enemy = null;
        m_IsFartSkill = false;

    }
    /// <summary>
    /// Applies the same hiding and HP reset, then marks the game as started, fills anger to 100,
    /// resets the HP and fight UI, and restores the score saved at death; m_IsFartSkill keeps its
    /// value.
    /// </summary>
    public void PlayerResurrected()
    {
        transform.Find("P_WhirlwindLeg").gameObject.SetActive(false);
        Hp = 3;
        m_LastDown = KeyCode.None;
        m_Died = false;
        gameObject.SetActive(false);
        m_Enemy = null;
        GameManager.Instance.m_IsGameStart = true;
        UIManager.Instance.SetAngerKill(100);
        UIManager.Instance.ResetHp();
        UIManager.Instance.GetFightPanel().ResetUI();
        ScoreManager.Instance.LoadLastKillEnemyScore();
    }

    /// <summary>
    /// Set by PlayerWeak on entry and cleared when the skill ends; PlayerSkill starts its fart
    /// timer only while it is true.
    /// </summary>
    public void SetFartSkill(bool isShow)
    {
        m_IsFartSkill = isShow;
    }
    public bool GetIsFartSkill()
    {
        return m_IsFartSkill;
    }
    #region 动画时间
    /// <summary>
    /// Shows the player and enters the Open state.
    /// </summary>
    public void ContinuPlaying()
    {
        gameObject.SetActive(true);
        ChangeState(E_AniState.Open);
    }
    public void FallSound()
    {
        SoundManager.instance.PlaySoundAsPath("Sound/hero/openlingFall");
    }
    public void TouchSound()
    {
        SoundManager.instance.PlaySoundAsPath("Sound/hero/openlingTouch");
        // The smoke effect is created once, then moved to the player and replayed on each call.
        if (m_PlaySmoke == null)
        {
            m_PlaySmoke = Instantiate(Resources.Load<Animation>("Prefabs/Effects/yanwuEff"));
        }
        m_PlaySmoke.transform.position = transform.position;
        m_PlaySmoke.Play();
    }

    /// <summary>
    /// Starts enemy spawning through GameManager.
    /// </summary>
    public void Ani_GameStart()
    {
        GameManager.Instance.StartCreatEnemy();
    }
    #endregion
}
