using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The role PlayerCtrManager drives: plays and records its animation state, keeps its HP, and records each
/// blow of an EnemyRole whose collider meets this role's trigger.
/// </summary>
public class Role : MonoBehaviour
{
    public E_AniState CurAniState;
    public RoleValue m_RoleValue = new RoleValue();
    /// <summary>
    /// The striker of the last blow IsHit reported.
    /// </summary>
    public EnemyRole m_EnemyRole;
    [InspectorShow("冲刺音频")]
    public List<AudioClip> m_Dash;
    [InspectorShow("架招成功音频")]
    public List<AudioClip> m_DefDone;
    [InspectorShow("受击音频")]
    public List<AudioClip> m_OnHit;
    [InspectorShow("死亡音频")]
    public List<AudioClip> m_Die;
    [InspectorShow("攻击音频")]
    public List<AudioClip> m_Atk;
    private Animator m_Animator;
    private Queue<EnemyRole> m_Hits = new Queue<EnemyRole>();

    public void Init()
    {
        m_Animator = transform.GetComponentInChildren<Animator>();
    }

    public void PlayAni(E_AniState state)
    {
        m_Animator.Play(state.ToString());
        CurAniState = state;
    }

    public E_AniState GetCurAniState()
    {
        return CurAniState;
    }

    public Animator GetAnimator()
    {
        return m_Animator;
    }

    public void BloodLoss()
    {
        if (m_RoleValue.Hp > 0)
        {
            m_RoleValue.Hp--;
        }
    }

    public bool IsDie()
    {
        return m_RoleValue.Hp <= 0;
    }

    /// <summary>
    /// True once for each blow received since the last call; the striker is also kept in m_EnemyRole.
    /// </summary>
    public bool IsHit(out EnemyRole enemy)
    {
        if (m_Hits.Count == 0)
        {
            enemy = null;
            return false;
        }
        enemy = m_Hits.Dequeue();
        m_EnemyRole = enemy;
        return true;
    }

    private void OnTriggerEnter(Collider other)
    {
        EnemyRole enemy = other.GetComponent<EnemyRole>();
        if (enemy != null)
        {
            m_Hits.Enqueue(enemy);
        }
    }
}
