using UnityEngine;

/// <summary>
/// Enemy strike: at m_HitTime of the clip the blow lands on a hero in reach whose state can be hit; it goes
/// back to Idle when the clip ends.
/// </summary>
public class EnemyHeavyAtk : RoleState
{
    [InspectorShow("攻击距离")]
    public float m_AtkDis = 1f;
    [InspectorShow("攻击动画播放到多少时判定伤害0-1")]
    public float m_HitTime = 0.5f;
    private bool m_IsHitVote;

    public override void OnEnter()
    {
        m_IsHitVote = false;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        PlayAni(E_AniState.AtkHeavy);
        if (!m_IsHitVote && Role.GetAnimator().GetCurrentAnimatorStateInfo(0).normalizedTime >= m_HitTime)
        {
            m_IsHitVote = true;
            if (Vector3.Distance(transform.position, PlayerRole.Instance.transform.position) <= m_AtkDis && PlayerRole.Instance.IsCanHit())
            {
                // A parry moves this enemy to Def inside OnHit.
                PlayerRole.Instance.OnHit(Role as EnemyRoleN);
                return;
            }
        }
        if (IsPlayAniToComplete(E_AniState.AtkHeavy))
        {
            Role.ChangeState(E_AniState.Idle);
        }
    }
}
