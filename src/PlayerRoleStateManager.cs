/*
 * Holds the player's finite state machine. Awake registers the states assigned in the Inspector
 * under their animation enum values. ChangeState calls OnExit on the current state, then OnEnter
 * on the new one, before recording it. PlayerRole ticks the current state through _Update each
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerRoleStateManager : MonoBehaviour
{
    /// <summary>
    /// Holds only the states assigned in the Inspector; GetRoleState and _Update throw
    /// KeyNotFoundException for a key that was left unassigned.
    /// </summary>
    private Dictionary<E_AniState, RoleState> m_Fsm;
    private E_AniState m_CurState;
    [InspectorShow("移动状态")]
    public RoleState RunState;
    [InspectorShow("冲刺状态")]
    public RoleState DashState;
    [InspectorShow("待机状态")]
    public RoleState IdleState;
    [InspectorShow("架招准备状态")]
    public RoleState DefReadyState;
    [InspectorShow("架招成功状态")]
    public RoleState DefState;
    [InspectorShow("喘气状态")]
    public RoleState WeakState;
    [InspectorShow("击退攻击状态")]
    public RoleState HeavyAtkState;
    [InspectorShow("快速攻击状态")]
    public RoleState FastAtkState;
    [InspectorShow("死亡状态")]
    public RoleState DieState;
    [InspectorShow("技能状态")]
    public RoleState SkillState;
    [InspectorShow("开场动画")]
    public RoleState OpenState;
    /// <summary>
    /// A null field is skipped, so its enum key is absent and a later ChangeState to it logs an
    /// error instead of switching.
    /// </summary>
    private void Awake()
    {
        m_Fsm = new Dictionary<E_AniState, RoleState>();
        if (DashState != null)
        {
            m_Fsm.Add(E_AniState.Dash, DashState);
        }
        if (IdleState != null)
        {
            m_Fsm.Add(E_AniState.Idle, IdleState);
        }
        if (DefReadyState != null)
        {
            m_Fsm.Add(E_AniState.DefReady, DefReadyState);
        }
        if (WeakState != null)
        {
            m_Fsm.Add(E_AniState.Weak, WeakState);
        }
        if (HeavyAtkState != null)
        {
            m_Fsm.Add(E_AniState.AtkHeavy, HeavyAtkState);
        }
        if (FastAtkState != null)
        {
            m_Fsm.Add(E_AniState.AtkFast, FastAtkState);
        }
        if (DefState != null)
        {
            m_Fsm.Add(E_AniState.Def, DefState);
        }
        if (DieState != null)
        {
            m_Fsm.Add(E_AniState.Die, DieState);
        }
        if (RunState != null)
        {
            m_Fsm.Add(E_AniState.Run, RunState);
        }
        if (SkillState != null)
        {
            m_Fsm.Add(E_AniState.Skill, SkillState);
        }
        if(OpenState != null)
        {
            m_Fsm.Add(E_AniState.Open, OpenState);
        }
    }
    private void Start()
    {
    }
    /// <summary>
    /// Requesting the current state is a no-op, so OnEnter is not rerun. The current state must
    /// also be registered, because its OnExit runs before the new OnEnter.
    /// </summary>
    public void ChangeState(E_AniState state)
    {
        if(m_CurState == state)
        {
            return;
        }
        if (m_Fsm.ContainsKey(state))
        {
            m_Fsm[m_CurState].OnExit();
            m_Fsm[state].OnEnter();
            m_CurState = state;
        }
        else
        {
            Debug.LogError("不包含这个动画状态" + state);
        }
    }
    public void _Update()
    {
        m_Fsm[m_CurState].OnUpdate();
    }
    public RoleState GetRoleState(E_AniState state)
    {
        return m_Fsm[state];
    }
    public E_AniState GetCurState()
    {
        return m_CurState;
    }
    /// <summary>
    /// Records the state without calling OnExit or OnEnter on either state.
    /// </summary>
    public void SetCurState(E_AniState state)
    {
        m_CurState = state;
    }
}
