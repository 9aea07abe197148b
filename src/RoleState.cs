/*
 * Abstract base for character states: it finds RoleBase in Awake and wraps its Animator to play,
 * check and name animations on layer 0, while subclasses supply OnEnter, OnUpdate and OnExit.
 */
using UnityEngine;

public abstract class RoleState:MonoBehaviour
{
    protected RoleBase Role;
    
    private void Awake()
    {
        Role = transform.GetComponent<RoleBase>();
    }
    /// <summary>
    /// 播放固定动画
    /// </summary>
    /// <param name="state"></param>
    public void PlayAni(E_AniState state)
    {
        // Play is skipped when that state is already current, so calling this every frame does not
        // restart the animation.
        if (!Role.GetAnimator().GetCurrentAnimatorStateInfo(0).IsName(state.ToString()))
        {
            Role.GetAnimator().Play(state.ToString());
        }

        // Speed is reset to 1 even when the state was already playing.
        Role.GetAnimator().speed = 1;
    }
    
    /// <summary>
    /// 直接播放
    /// </summary>
    /// <param name="state"></param>
    public void PlayAni(string state)
    {
        if (!Role.GetAnimator().GetCurrentAnimatorStateInfo(0).IsName(state))
        {
            Role.GetAnimator().Play(state);
        }

        Role.GetAnimator().speed = 1;
    }

    public bool IsPlayAniToComplete(E_AniState state)
    {
        if (Role.GetAnimator().GetCurrentAnimatorStateInfo(0).IsName(state.ToString()))
        {
            // normalizedTime keeps growing past 1 on loops, so a looping state also counts as
            // complete once it nears the end of its first pass.
            return Role.GetAnimator().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f;
        }
        return false;
    }

    public string GetCurAniClipName()
    {
        // This throws if layer 0 has no current clip.
        return Role.GetAnimator().GetCurrentAnimatorClipInfo(0)[0].clip.name;
    }
    /// <summary>
    /// 进入状态
    /// </summary>
    public abstract void OnEnter();
    /// <summary>
    /// 状态每帧执行
    /// </summary>
    public abstract void OnUpdate();
    /// <summary>
    /// 离开状态
    /// </summary>
    public abstract void OnExit();
}
