using UnityEngine;

/// <summary>
/// Enemy hit by the hero's skill: counts a skill hit, is knocked away from the hero, then dies.
/// </summary>
public class EnemyRepel : RoleState
{
    [InspectorShow("击退距离")]
    public float m_RepelDis = 2f;
    [InspectorShow("击退速度")]
    public float m_RepelSpeed = 6f;
    [InspectorShow("击退距离目标多少停止")]
    public float m_RepelToTarget = 0.05f;
    private MoveModel m_Move;

    public override void OnEnter()
    {
        ScoreManager.Instance.SkillAddHit();
        Vector3 dir = (Role as EnemyRoleN).IsTargetDir() ? Vector3.right : Vector3.left;
        m_Move = new MoveModel(transform, m_RepelDis, dir, m_RepelSpeed, m_RepelToTarget).OnComplete(() => { Role.ChangeState(E_AniState.Die); });
        m_Move.Start();
    }

    public override void OnExit()
    {
        m_Move.Stop();
    }

    public override void OnUpdate()
    {
        PlayAni(E_AniState.Repel);
        m_Move.Update();
    }
}
