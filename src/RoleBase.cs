using UnityEngine;

/// <summary>
/// Base of the hero and the enemies. The facing is kept in localScale.z: -1 faces left, 1 faces right.
/// </summary>
public abstract class RoleBase : MonoBehaviour
{
    private Animator m_Animator;
    private RoleSound m_RoleSound;

    private void Awake()
    {
        Init();
    }

    protected virtual void Init()
    {
        m_Animator = transform.GetComponentInChildren<Animator>();
        m_RoleSound = transform.GetComponent<RoleSound>();
    }

    public abstract void ChangeState(E_AniState state);

    public abstract E_AniState GetCurState();

    public abstract RoleState GetRoleState(E_AniState state);

    public Animator GetAnimator()
    {
        return m_Animator;
    }

    public RoleSound GetRoleSound()
    {
        return m_RoleSound;
    }

    public void PlaySound(E_AniState state)
    {
        m_RoleSound.PlaySound(state);
    }

    public void SetRoleDir(int dir)
    {
        transform.localScale = new Vector3(1, 1, dir);
    }

    public int GetDir()
    {
        return (int)transform.localScale.z;
    }

    /// <summary>
    /// The facing as a world x direction.
    /// </summary>
    public Vector3 GetDirV3()
    {
        return new Vector3(GetDir(), 0, 0);
    }
}
