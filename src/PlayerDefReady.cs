/*
 * Opens a timed parry window of DefReady_DetermineTime seconds. While its timer runs, the player's
 * power falls from 3 to 2 to 1 over successive thirds, and the fight panel's power image drains
 * with it. If the window runs out, the player goes to Weak.
 */
using UnityEngine;


public class PlayerDefReady : RoleState
{
    [InspectorShow("架招的判定时间")]
    public float DefReady_DetermineTime;
    private Timer m_DefReadyTimer;
    private bool m_IsCdef;
    public override void OnEnter()
    {
        m_DefReadyTimer = new Timer(DefReady_DetermineTime);
        m_DefReadyTimer.OnComplete(OnDefReadyComplete);
        m_DefReadyTimer.Start();
        m_DefReadyTimer.OnComplete(() => {UIManager.Instance.GetFightPanel().ShowPowerImg(0);  });

    }

    private void OnDefReadyComplete()
    {
        Role.ChangeState(E_AniState.Weak);
    }
    public override void OnExit()
    {
        m_DefReadyTimer.Stop();


    }
    public override void OnUpdate()
    {
        m_DefReadyTimer.Update();
        PlayAni(E_AniState.DefReady);
        if (m_DefReadyTimer.IsStart())
        {
            // For a GetCurNor of 0.5, power becomes 2 and ShowPowerImg receives 0.5.
            if (m_DefReadyTimer.GetCurNor() < 0.33f)
            {
                (Role as PlayerRole).SetPower(3);
            }
            else if (m_DefReadyTimer.GetCurNor() >= 0.33f && m_DefReadyTimer.GetCurNor() < 0.66f)
            {
                (Role as PlayerRole).SetPower(2);
            }
            else if (m_DefReadyTimer.GetCurNor() >= 0.66f && m_DefReadyTimer.GetCurNor() < 1f)
            {
                (Role as PlayerRole).SetPower(1);
            }

            UIManager.Instance.GetFightPanel()
                                               .ShowPowerImg(1f - m_DefReadyTimer.GetCurNor());
        }
        
    }

    /// <summary>
    /// Reports whether the window is open; before the first entry the timer is null, so it returns
    /// false.
    /// </summary>
    public bool IsDefReadyVote()
    {
        if (m_DefReadyTimer == null)
        {
            return false;
        }
        else
        {
            return m_DefReadyTimer.IsStart();
        }
    }

    public bool IsCdef()
    {
        return m_IsCdef;
    }

    /// <summary>
    /// Set by PlayerFastAtk when its turn-back move ends.
    /// </summary>
    public void SetCdef(bool isCdef)
    {
        m_IsCdef = isCdef;
    }
}
