using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A ninja. Maps each E_AniState to its RoleState component by PlayerRoleStateManager's rules: a state
/// whose Inspector field is empty is never registered, and re-entering the current state does nothing.
/// </summary>
public class EnemyRoleN : RoleBase
{
    public int m_Id;
    private Dictionary<E_AniState, RoleState> m_Fsm;
    private E_AniState m_CurState;
    [InspectorShow("待机状态")]
    public RoleState IdleState;
    [InspectorShow("跑步状态")]
    public RoleState RunState;
    [InspectorShow("排队行走状态")]
    public RoleState WalkState;
    [InspectorShow("攻击状态")]
    public RoleState HeavyAtkState;
    [InspectorShow("被架招状态")]
    public RoleState DefState;
    [InspectorShow("被技能击退状态")]
    public RoleState RepelState;
    [InspectorShow("被屁熏死状态")]
    public RoleState FartDieState;
    [InspectorShow("死亡状态")]
    public RoleState DieState;

    protected override void Init()
    {
        base.Init();
        m_Fsm = new Dictionary<E_AniState, RoleState>();
        AddState(E_AniState.Idle, IdleState);
        AddState(E_AniState.Run, RunState);
        AddState(E_AniState.Walk, WalkState);
        AddState(E_AniState.AtkHeavy, HeavyAtkState);
        AddState(E_AniState.Def, DefState);
        AddState(E_AniState.Repel, RepelState);
        AddState(E_AniState.FartDie, FartDieState);
        AddState(E_AniState.Die, DieState);
    }

    private void AddState(E_AniState state, RoleState roleState)
    {
        if (roleState != null)
        {
            m_Fsm.Add(state, roleState);
        }
    }

    /// <summary>
    /// Takes the id GameManager gave it and starts the chase.
    /// </summary>
    public void Init(int id)
    {
        m_Id = id;
        ChangeState(E_AniState.Run);
    }

    private void Update()
    {
        m_Fsm[m_CurState].OnUpdate();
    }

    public override void ChangeState(E_AniState state)
    {
        if (m_CurState == state)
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

    public override E_AniState GetCurState()
    {
        return m_CurState;
    }

    public override RoleState GetRoleState(E_AniState state)
    {
        return m_Fsm[state];
    }

    /// <summary>
    /// The spawn effect at its feet.
    /// </summary>
    public void ShowCreatEff()
    {
        Transform eff = Singleton<CreatObjManager>.Instance.CreatEff("Prefabs/Effects/creatEff");
        eff.position = transform.position;
        eff.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// True when the hero is to its left.
    /// </summary>
    public bool IsTargetDir()
    {
        return PlayerRole.Instance.transform.position.x < transform.position.x;
    }

    /// <summary>
    /// True when it faces the hero and the hero faces it.
    /// </summary>
    public bool IsEyeToEye()
    {
        int toHero = IsTargetDir() ? -1 : 1;
        return GetDir() == toHero && PlayerRole.Instance.GetDir() == -toHero;
    }
}
