using UnityEngine;

/// <summary>
/// A striker for PlayerCtrManager: its collider meeting the role's trigger is a blow. Def stuns it after a
/// parry; the counters kill it: its die animation plays, then it is gone.
/// </summary>
public class EnemyRole : MonoBehaviour
{
    private Animator m_Animator;
    private bool m_IsDie;

    private void Awake()
    {
        m_Animator = transform.GetComponentInChildren<Animator>();
    }

    public void Def()
    {
        m_Animator.Play(E_AniState.Def.ToString());
    }

    /// <summary>
    /// Killed by the heavy counter.
    /// </summary>
    public void Die()
    {
        m_IsDie = true;
        m_Animator.Play(E_AniState.Die.ToString());
    }

    /// <summary>
    /// Killed by the fast counter.
    /// </summary>
    public void DieToPlayerFastAtk()
    {
        Die();
    }

    private void Update()
    {
        if (m_IsDie && m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
        {
            gameObject.SetActive(false);
        }
    }
}
