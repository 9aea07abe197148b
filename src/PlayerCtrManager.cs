/*
 * Reads keyboard input each frame to drive the player character: A and D dash left or right,
 * holding Space raises a guard, and pressing the key that points away from the current facing
 * during the counter window starts a fast counterattack. Update runs a fixed sequence each frame:
 * dash movement, guard start and release, hit resolution through m_Role.IsHit, counter input,
 * movement for the counter and the heavy attack, the death check, invincibility recomputed from
 * the animation state, and finally ticking three timers. The timers chain the states together.
 * When the guard timer expires, OnDefFail starts the weak timer, which later returns the role to
 * Idle; a successful parry starts the attack timer, whose completion calls Atk. Facing is stored
 * as the sign of the role's local scale z, and most actions are gated on the role's current
 * animation state.
 */
using System.Collections.Generic;
using UnityEngine;
public class PlayerCtrManager : MonoBehaviour
{
    public Role m_Role;//角色
    private bool m_IsDash;//是否冲刺

    [InspectorShow("冲刺速度")]
    public float DashSpeed;
    [InspectorShow("冲刺距离目标多少停止")]
    public float DashDisAsTarget = 0.01f;
    [InspectorShow("冲刺距离")]
    public float DashDis;
    /// <summary>
    /// Shared destination for the dash, counter and heavy-attack movement; each action overwrites
    /// it, and every per-frame Lerp block moves toward whatever value it holds.
    /// </summary>
    private Vector3 m_MoveTarget;
    [InspectorShow("架招的判定时间")]
    public float DefReady_DetermineTime;
    /// <summary>
    /// While this timer runs the guard window is open; a hit from an enemy in front during that
    /// window counts as a parry.
    /// </summary>
    private Timer m_DefReadyTimer;
    [InspectorShow("架招时间过长开始喘气")]
    public float Weak_DetermineTime;
    private Timer m_WeakTimer;
    [InspectorShow("架招时间几秒过后进行反击")]
    public float DefToAtk_Time;
    private Timer m_AtkTimer;
    [InspectorShow("攻击位移距离")]
    public float AtkDis;
    [InspectorShow("攻击距离目标多少停止")]
    public float AtkAsTarget = 0.01f;
    [InspectorShow("攻击位移速度")]
    public float AtkSpeed;
    private bool m_IsHit;//是否挨打
    private bool m_IsAtk;//进行攻击效果
    public static PlayerCtrManager Instance;
    [InspectorShow("最大连击层数")]
    public int MaxHitNum=4;
    public int m_HitNum = 1;

    /// <summary>
    /// Zero means no turn is pending; -1 or 1 is recorded while dashing and applied as the scale z
    /// when the dash ends.
    /// </summary>
    private int m_ChangeDir;

    private EnemyRole enemy;
    /// <summary>
    /// Set by a parry and recomputed every frame by SetTrigger from the animation state; while it
    /// is true, hits that are not parries cause no blood loss.
    /// </summary>
    private bool IsInvincible;
    public List<float> Power;
    private bool m_IsDied;
    private bool m_IsDef;
    private bool m_IsDefAtk;
    private bool m_IsDefAtkDash;

    private void Awake()
    {
        Instance = this;
        m_Role.Init();
        // Durations are read from the inspector fields here, so changing those fields after Awake
        // does not change the timers.
        m_DefReadyTimer = new Timer(DefReady_DetermineTime).OnComplete(OnDefFail);
        m_WeakTimer = new Timer(Weak_DetermineTime).OnComplete(() => { m_Role.PlayAni(E_AniState.Idle); });
        m_AtkTimer = new Timer(DefToAtk_Time).OnComplete(() => { Atk(); });
    }


    private void Update()
    {

        // Once dead, Update returns before reading input or ticking the timers, so all three
        // timers freeze.
        if (m_IsDied)
            return;

        //左侧冲刺
        if (Input.GetKeyDown(KeyCode.A) && IsCanMove())
        {

            this.m_IsDash = true;
            // The target is the current position moved DashDis along x; for example, from x = 3
            // with DashDis = 2 the target is x = 1.
            m_MoveTarget = transform.position + new Vector3(-1, 0, 0) * DashDis;

            // A scale z of -1 means facing left; the sign of z is the facing that the counter
            // input, IsFrontEnemy and the attack offsets all read.
            m_Role.transform.localScale = new Vector3(1, 1, -1);
            SoundManager.instance.PlayRandomClip(m_Role.m_Dash);
            m_Role.m_EnemyRole = null;

        }
        //右侧冲刺
        if (Input.GetKeyDown(KeyCode.D) && IsCanMove())
        {
            this.m_IsDash = true;
            m_MoveTarget = transform.position + new Vector3(1, 0, 0) * DashDis;
            m_Role.transform.localScale = new Vector3(1, 1, 1);
            SoundManager.instance.PlayRandomClip(m_Role.m_Dash);
            m_Role.m_EnemyRole = null;
        }

        //冲刺中按左
        if (Input.GetKeyDown(KeyCode.A) && m_Role.GetCurAniState() == E_AniState.Dash)
        {
            // This only records the turn; it is applied in the dash block once the dash reaches
            // its target.
            m_ChangeDir = -1;
        }

        //冲刺中按右
        if (Input.GetKeyDown(KeyCode.D) && m_Role.GetCurAniState() == E_AniState.Dash)
        {
            m_ChangeDir = 1;
        }


        if (m_IsDash)
        {
            // Lerp with factor DashSpeed * deltaTime closes a fixed fraction of the remaining gap
            // each frame, so the motion eases out. For example, DashSpeed = 10 at 60 fps closes
            // about a sixth of the gap per frame. Once the factor reaches 1, Lerp clamps and the
            // role snaps to the target.
            this.transform.position = Vector3.Lerp(transform.position, m_MoveTarget, DashSpeed * Time.deltaTime);
            m_Role.PlayAni(E_AniState.Dash);
            // The dash ends only once the role is within DashDisAsTarget of the target; a
            // threshold of zero would never be met because Lerp never quite arrives.
            if (Vector3.Distance(transform.position, m_MoveTarget) < DashDisAsTarget)
            {
                m_IsDash = false;
                m_Role.PlayAni(E_AniState.Idle);
                if (m_ChangeDir != 0)
                {
                    m_Role.transform.localScale = new Vector3(1, 1, m_ChangeDir);
                    m_ChangeDir = 0;
                }

            }
        }

        //架招
        if (Input.GetKeyDown(KeyCode.Space) && IsCanDefReady())
        {
            m_Role.PlayAni(E_AniState.DefReady);
            // ResetStart restarts the guard window from zero without firing any OnStart callback.
            m_DefReadyTimer.ResetStart();
            m_Role.m_EnemyRole = null;
        }
        // Releasing Space returns to Idle only from DefReady, so a guard that has already become
        // Def, or a heavy attack, is not cancelled.
        if (Input.GetKeyUp(KeyCode.Space) && IsCanDefReadyToIdle())
        {
            m_Role.PlayAni(E_AniState.Idle);
            m_DefReadyTimer.Stop();
            m_Role.m_EnemyRole = null;

        }


       //是否挨打
       if(m_Role.IsHit(out enemy))
        {
            // A parry needs all three conditions: the guard window still running, an enemy
            // reported by IsHit, and that enemy in front. A parry starts the attack timer, and Atk
            // fires after DefToAtk_Time unless counter input stops the timer first.
            if (m_DefReadyTimer.IsStart() == true &&
                enemy != null &&
                IsFrontEnemy(enemy.transform)
                )
            {
                Debug.LogError("进入！！！！！！！！！！！！！");
                m_AtkTimer.ResetStart();
                SoundManager.instance.PlayRandomClip(m_Role.m_DefDone);
                m_Role.PlayAni(E_AniState.Def);
                m_DefReadyTimer.Stop();
                m_Role.m_EnemyRole.Def();
                // While this is true, further hits deal no damage until SetTrigger clears the flag
                // on Idle, DefReady or Weak.
                IsInvincible = true;
            }
            else if(IsInvincible == false)
            {
                m_IsDef = false;
                SoundManager.instance.PlayRandomClip(m_Role.m_OnHit);
                m_Role.BloodLoss();
                m_Role.m_EnemyRole = null;
            }

        }

        //反击
        if(m_AtkTimer.IsStart())
        {
            // The counter key points away from the current facing: facing right (z = 1) needs A,
            // and facing left (z = -1) needs D.
            if((Input.GetKeyDown(KeyCode.A) && m_Role.transform.localScale.z==1) ||( Input.GetKeyDown(KeyCode.D) && m_Role.transform.localScale.z == -1))
            {
                Debug.LogError("架招！");
                m_IsDefAtk = true;
                m_AtkTimer.Stop();
                m_Role.m_EnemyRole.DieToPlayerFastAtk();
                m_Role.PlayAni(E_AniState.AtkFast);
                // The counter moves AtkDis ahead along the current facing.
                m_MoveTarget = transform.position + new Vector3(m_Role.transform.localScale.z, 0, 0) * AtkDis;

            }
        }

        if(m_IsDefAtk)
        {
            // A normalizedTime above 0.95 means the AtkFast clip is nearly finished; the guard
            // window then restarts and the post-counter movement is flagged. This check repeats on
            // every frame in which both conditions hold.
            if (m_Role.GetAnimator().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f && m_Role.CurAniState == E_AniState.AtkFast)
            {
                m_DefReadyTimer.ResetStart();
                m_Role.m_EnemyRole = null;
                m_IsDefAtkDash = true;
            }

            // Moves toward the counter target. On arrival the facing flips, the role returns to
            // DefReady, and a new target AtkDis ahead in the new facing is set for the
            // m_IsDefAtkDash block to reach.
            if (Vector3.Distance(transform.position, m_MoveTarget) > AtkAsTarget)
            {
                transform.position = Vector3.Lerp(transform.position, m_MoveTarget, AtkSpeed * Time.deltaTime);

            }
            else
            {
                m_Role.transform.localScale = new Vector3(1, 1, -m_Role.transform.localScale.z);
                m_Role.PlayAni(E_AniState.DefReady);
                m_IsDefAtk = false;
                m_MoveTarget = transform.position + new Vector3(m_Role.transform.localScale.z, 0, 0) * AtkDis;
            }
        }

        if(m_IsDefAtkDash)
        {
            // Keeps moving until within AtkAsTarget of the target, then clears the flag.
            if (Vector3.Distance(transform.position, m_MoveTarget) > AtkAsTarget)
            {
                transform.position = Vector3.Lerp(transform.position, m_MoveTarget, AtkSpeed * Time.deltaTime);

            }
            else
            {
                m_IsDefAtkDash = false;

            }
        }



        //死亡
        if (m_Role.IsDie() && m_IsDied == false)
        {
            m_IsDied = true;
            if (m_Role.GetCurAniState() != E_AniState.Die)
                m_Role.PlayAni(E_AniState.Die);

            SoundManager.instance.PlayRandomClip(m_Role.m_Die);

            GameManager.Instance.GameStop();
        }

        //进行攻击
        if(m_IsAtk)
        {
            // The heavy attack ends once its clip is past 95%; clearing the flag also stops any
            // movement left toward the target.
            if (m_Role.GetAnimator().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f)
            {
                m_Role.PlayAni(E_AniState.Idle);
                m_IsAtk = false;
            }
            if (Vector3.Distance(transform.position, m_MoveTarget) > AtkAsTarget)
            {
                transform.position = Vector3.Lerp(transform.position, m_MoveTarget, AtkSpeed * Time.deltaTime);

            }

        }


        // Runs after every state change of the frame, so invincibility reflects the final
        // animation state, and before the timers tick.
        SetTrigger();

        // Timers tick last, so their callbacks (OnDefFail, the return to Idle, Atk) take effect
        // after this frame's input has been handled.
        m_DefReadyTimer.Update();
        m_WeakTimer.Update();
        m_AtkTimer.Update();
    }

    /// <summary>
    /// 进行反击/
    /// </summary>
    private void OnDefAtk()
    {
        if (m_Role.GetAnimator().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f && m_Role.CurAniState==E_AniState.AtkFast)
        {
            m_DefReadyTimer.ResetStart();
            m_Role.m_EnemyRole = null;
            m_MoveTarget = transform.position + new Vector3( -1, 0, 0) * AtkDis;
            m_IsDefAtkDash = true;
        }
    }

    /// <summary>
    /// 架招失败
    /// </summary>
    private void OnDefFail()
    {
        m_DefReadyTimer.Stop();
        m_Role.PlayAni(E_AniState.Weak);
        m_WeakTimer.Start();
    }

    /// <summary>
    /// Returns true only in the Idle state, so a dash cannot start during another action.
    /// </summary>
    public bool IsCanMove()
    {
        if (m_Role.GetCurAniState() == E_AniState.Die)
        {
            return false;
        }
        if (m_Role.GetCurAniState() == E_AniState.Idle)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true only in DefReady.
    /// </summary>
    public bool IsCanDefReadyToIdle()
    {
        if(m_Role.GetCurAniState()==E_AniState.Def)
        {
            return false;
        }
        if (m_Role.GetCurAniState()  == E_AniState.AtkHeavy)
        {
            return false;
        }
        if (m_Role.GetCurAniState()  == E_AniState.Die)
        {
            return false;
        }
        if (m_Role.GetCurAniState()  == E_AniState.DefReady)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A guard may start from any state except the six listed; Idle and AtkFast, for example, are
    /// allowed.
    /// </summary>
    public bool IsCanDefReady()
    {
        if (m_Role.GetCurAniState()  == E_AniState.Die)
        {
            return false;
        }
        if (m_Role.GetCurAniState()  == E_AniState.AtkHeavy)
        {
            return false;
        }
        if (m_Role.GetCurAniState()  == E_AniState.DefReady)
        {
            return false;
        }
        if (m_Role.GetCurAniState()  == E_AniState.Def)
        {
            return false;
        }
        if (m_Role.GetCurAniState()  == E_AniState.Dash)
        {
            return false;
        }
        if (m_Role.GetCurAniState()  == E_AniState.Weak)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// States that are not listed, such as AtkFast, leave IsInvincible at its previous value.
    /// </summary>
    private void SetTrigger()
    {
        switch (m_Role.GetCurAniState())
        {
            case E_AniState.Idle: {
                    IsInvincible = false;
                    break;
                }
            case E_AniState.Dash:
                {
                    IsInvincible = true;
                    break;
                }
            case E_AniState.AtkHeavy:
                {
                    IsInvincible = true;
                    break;
                }
            case E_AniState.DefReady:
                {
                    IsInvincible = false;
                    break;
                }
            case E_AniState.Def:
                {
                    IsInvincible = true;
                    break;
                }
            case E_AniState.Die:
                {
                    IsInvincible = true;
                    break;
                }
            case E_AniState.Weak:
                {
                    IsInvincible = false;
                    break;
                }
                    
        }
    }

    /// <summary>
    /// Called when the attack timer completes after a parry: it sets a target AtkDis along the
    /// facing and kills the stored enemy.
    /// </summary>
    private void Atk()
    {
        m_IsAtk = true;
        m_Role.PlayAni(E_AniState.AtkHeavy);
        m_MoveTarget = transform.position + new Vector3(m_Role.transform.localScale.z * AtkDis, 0, 0);
        m_Role.m_EnemyRole.Die();

        SoundManager.instance.PlayRandomClip(m_Role.m_Atk);


    }


    /// <summary>
    /// The offset points from the target to the player, so the dot product is positive when the
    /// target lies behind the role's forward axis. For example, with forward +x, the player at x =
    /// 0 and the target at x = 2, the offset is -2 and the result is false.
    /// </summary>
    private bool IsTargetDir(Transform target)
    {
        Vector3 offset = transform.position - target.position;
       return Vector3.Dot(m_Role.transform.forward, offset)>0f;
    }

    /// <summary>
    /// The scale z mirrors the model, so facing z = 1 needs the target ahead of forward and facing
    /// z = -1 needs it behind; any other z value returns false.
    /// </summary>
    private bool IsFrontEnemy(Transform target)
    {
        if(m_Role.transform.localScale.z==1 && IsTargetDir(target)==false)
        {
            return true;
        }
        else if(m_Role.transform.localScale.z == -1 && IsTargetDir(target) == true)
        {
            return true;
        }
        Debug.LogError(IsTargetDir(target));
        return false;
    }

    public int GetCurHp()
    {
        return m_Role.m_RoleValue.Hp;
    }

    public void PlayerFrontEnemyToFiyHit()
    {
    }


}
