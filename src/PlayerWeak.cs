/*
 * Holds the player in a winded state for Weak_DetermineTime seconds before returning to Idle. On
 * entry it shows Weak text, plays one of four fart sounds with an effect behind the player, and
 * sets the fart flag that PlayerSkill reads.
 */
using UnityEngine;
using DG.Tweening;
public class PlayerWeak : RoleState
{
    [InspectorShow("喘气时间")]
    public float Weak_DetermineTime;
    private Timer m_WeakTimer;
    public override void OnEnter()
    {
        // A new timer on each entry; OnUpdate advances it and OnExit stops it.
        m_WeakTimer = TimerUtil.OnComplete(new Timer(Weak_DetermineTime), OnWeakComplete);
        m_WeakTimer.Start();
        ((PlayerRole)Role).ShowHitEff(0);
        ((PlayerRole)Role).ShowWeakJumpText(CommonJump.JumpType.Weak);

        int fartIndex = Random.Range(1, 5);
        SoundManager.instance.PlaySoundAsPath("Sound/hero/fart0" + fartIndex);
        Transform fart = Singleton<CreatObjManager>.Instance.CreatEff("Prefabs/Effects/NewfartEff");
        float dir = Role.GetDir();
        fart.position = transform.position + new Vector3(-0.6f * dir, 0, -0.68f);
        fart.rotation = Quaternion.Euler(0, dir == 1 ? 0 : 180, 0);
        fart.localScale = Vector3.one;
        PlayerRole.Instance.SetFartSkill(true);
    }
    public override void OnExit()
    {
        m_WeakTimer.Stop();
    }

    public override void OnUpdate()
    {
        m_WeakTimer.Update();
        PlayAni(E_AniState.Weak);
    }

    private void OnWeakComplete()
    {
        Role.ChangeState(E_AniState.Idle);
    }
}
