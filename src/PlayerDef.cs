/*
 * Runs the player's parry stance. On entry it starts a DefToAtk_Time timer, plays a random shout,
 * applies the first time scale entry, zooms the camera and hides the defence logo. If the timer
 * completes, the player counters with AtkHeavy. Turning against the facing first, by key press or
 * by the fight panel's last key, cuts the stance short into AtkFast.
 */
using UnityEngine;

public class PlayerDef : RoleState
{
    [InspectorShow("架招时间几秒过后进行反击")]
    public float DefToAtk_Time;
    private Timer m_DefTimer;
    public override void OnEnter()
    {
        m_DefTimer = new Timer(DefToAtk_Time);
        m_DefTimer.OnComplete(OnDefTimerComplete);
        m_DefTimer.Start();
        // Integer Random.Range excludes its upper bound, so one of shout1 to shout5 is played.
        int id = Random.Range(1,6);
        SoundManager.instance.PlaySoundAsPath("Sound/hero/shout" + id, false);
       
        GameManager.Instance.SetGameTimeScale(GameManager.Instance.TimeScale[0]);
        CamerManager.Instance.PlayZoom();
        UIManager.Instance.GetFightPanel().ShowDefLogo(false);
    }

    private void OnDefTimerComplete()
    {
       
        Role.ChangeState(E_AniState.AtkHeavy);
    }


    public override void OnExit()
    {
        m_DefTimer.Stop();
        UIManager.Instance.GetFightPanel().ShowDefLogo(true);
    }

    public override void OnUpdate()
    {
        m_DefTimer.Update();
        PlayAni(E_AniState.Def);

        // With dir 1 (facing right), pressing A counts as turning back.
        if (Input.GetKeyDown(KeyCode.A) && Role.GetDir()== 1 ||
                Input.GetKeyDown(KeyCode.D) && Role.GetDir()== -1    )
        {
            if (Role.GetCurState() != E_AniState.AtkFast)
            {
                Role.ChangeState(E_AniState.AtkFast);
            }
        }


        //滑动
        if ((UIManager.Instance.GetFightPanel().m_LastKey == KeyCode.A && Role.GetDir() == 1) ||
               (UIManager.Instance.GetFightPanel().m_LastKey == KeyCode.D  && Role.GetDir() == -1 )  )
        {
            if (Role.GetCurState() != E_AniState.AtkFast)
            {
                Role.ChangeState(E_AniState.AtkFast);
            }
        }
    }
}
