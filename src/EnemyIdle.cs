using UnityEngine;

/// <summary>
/// Enemy wait in reach of the hero: it strikes after m_AtkWaitTime seconds, runs again once the hero is out
/// of reach, and stays while the hero is dead.
/// </summary>
public class EnemyIdle : RoleState
{
    [InspectorShow("攻击前等待时间")]
    public float m_AtkWaitTime = 1f;
    private Timer m_AtkTimer;

    public override void OnEnter()
    {
        m_AtkTimer = TimerUtil.OnComplete(new Timer(m_AtkWaitTime), () => { Role.ChangeState(E_AniState.AtkHeavy); });
        m_AtkTimer.Start();
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        PlayAni(E_AniState.Idle);
        if (PlayerRole.Instance.IsDie())
        {
            return;
        }
        transform.localScale = new Vector3(1f, 1f, (Role as EnemyRoleN).IsTargetDir() ? -1 : 1);
        if (Vector3.Distance(transform.position, PlayerRole.Instance.transform.position) > (Role.GetRoleState(E_AniState.AtkHeavy) as EnemyHeavyAtk).m_AtkDis)
        {
            Role.ChangeState(E_AniState.Run);
            return;
        }
        m_AtkTimer.Update();
    }
}
