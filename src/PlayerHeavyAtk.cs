/*
 * Plays the heavy attack: it lunges AtkDis along the facing at AtkSpeed, shows the attack effect
 * after AtkEffShowTime and returns to Idle when the AtkHeavy animation finishes. Leaving the state
 * records a hit with ScoreManager and shows hit effect 0.
 */
using UnityEngine;

public class PlayerHeavyAtk : RoleState
{
    [InspectorShow("攻击位移距离")]
    public float AtkDis;
    [InspectorShow("攻击位移速度")]
    public float AtkSpeed;
    [InspectorShow("攻击特效出现时间")]
    public float AtkEffShowTime;
    [InspectorShow("攻击距离目标多少停止")]
    public float AtkAsTarget = 0.01f;
    private MoveModel m_Move;
    private Timer m_EffShowTimer;
    private bool m_IsAtkComplete;


    public override void OnEnter()
    {
        // Power is read once here and captured by the effect callback, so later power changes do
        // not alter the effect level.
        int power = PlayerRole.Instance.GetCurPower();
        m_EffShowTimer = new Timer(AtkEffShowTime);
       

        
        m_EffShowTimer.OnComplete(() => {
            (Role as PlayerRole).ShowAtkEff(power);
            UIManager.Instance.GetFightPanel().ShowPowerImg(0);
        });
        m_EffShowTimer.Start();
        m_Move = new MoveModel(transform, AtkDis, Role.GetDirV3(), AtkSpeed, AtkAsTarget);
        m_Move.Start();
        CamerManager.Instance.PlayPull();
        Role.PlaySound(E_AniState.AtkHeavy);
    }


    public override void OnExit()
    {
        ScoreManager.Instance.DefAddHit();
        PlayerRole.Instance.ShowHitEff(0);
        m_Move.Stop();
    }



    public override void OnUpdate()
    {
        m_EffShowTimer.Update();
        m_Move.Update();
        PlayAni(E_AniState.AtkHeavy);
        if (IsPlayAniToComplete(E_AniState.AtkHeavy))
        {
            Role.ChangeState(E_AniState.Idle);
        }
    }
}
