/*
 * Performs the light attack as two chained moves. A forward MoveModel of m_AtkDis runs first; its
 * completion starts a backward move of m_DefDis with the model flipped, after which the state
 * flags DefReady as Cdef and enters it. A separate timer shows the level 1 attack effect at
 * m_EffOffset after m_ShowTime. Leaving the state stops all three, clears the power image and adds
 * anger.
 */
using UnityEngine;


public class PlayerFastAtk : RoleState
{
    [InspectorShow("轻攻击移动距离")]
    public float m_AtkDis;
    [InspectorShow("轻攻击移动速度")]
    public float m_AtkSpeed;
    [InspectorShow("轻攻击到达目标距离多少停止移动")]
    public float m_AtkToTarget;
    [InspectorShow("转身格挡的移动距离")]
    public float m_DefDis;
    [InspectorShow("转身格挡的移动速度")]
    public float m_DefSpeed;
    [InspectorShow("转身格挡到达目标距离多少停止移动")]
    public float m_DefToTarget;
    [InspectorShow("轻攻击特效出现时间")]
    public float m_ShowTime;
    [InspectorShow("轻攻击特效偏移量")]
    public Vector3 m_EffOffset = new Vector3(1f, 0.8f, -2f);


    private MoveModel m_AtkMoveModel;
    private MoveModel m_DefMoveModel;
    private Timer m_EffShowTimer;
    private bool m_DefReady;

    public override void OnEnter()
    {
        // Built before the attack move because the attack move's completion callback starts it.
        m_DefMoveModel = new MoveModel(transform, m_DefDis, -Role.GetDirV3(), m_DefSpeed, m_DefToTarget);
        m_DefMoveModel.OnComplete(() => {
            (Role.GetRoleState(E_AniState.DefReady) as PlayerDefReady).SetCdef(true);
            Role.ChangeState(E_AniState.DefReady);
        });



        m_AtkMoveModel = new MoveModel(transform, m_AtkDis, Role.GetDirV3(), m_AtkSpeed, m_AtkToTarget);
        m_AtkMoveModel.OnComplete(()=> {
            m_DefMoveModel.Start();
            // Z scale becomes the negated dir, so a right-facing player (dir 1) gets -1.
            transform.localScale = new Vector3(1, 1, -Role.GetDir());
        });

        m_AtkMoveModel.Start();
        m_EffShowTimer = new Timer(m_ShowTime);

        m_EffShowTimer.OnComplete(() => {
            (Role as PlayerRole).ShowAtkEff(1, m_EffOffset);
        });

        m_EffShowTimer.Start();
        Role.PlaySound(E_AniState.AtkFast);
        CamerManager.Instance.PlayPull();
    }



    public override void OnExit()
    {
        UIManager.Instance.GetFightPanel().ShowPowerImg(0);
        m_DefMoveModel.Stop();
        m_AtkMoveModel.Stop();
        m_EffShowTimer.Stop();

        // Anger is granted on every exit, whichever path ended the attack.
        UIManager.Instance.AddAngerKill(UIManager.Instance.AngerGetNumAsFaskAtk);
    }



    public override void OnUpdate()
    {
        m_AtkMoveModel.Update();
        m_DefMoveModel.Update();
        m_EffShowTimer.Update();
        PlayAni(E_AniState.AtkFast);
    }


 }
