/*
 * Moves the player DashDis along its facing at DashSpeed through a MoveModel rebuilt on each
 * entry, then returns to Idle when that move completes.
 */
using UnityEngine;


public class PlayerDash : RoleState
{
    [InspectorShow("冲刺速度")]
    public float DashSpeed;
    [InspectorShow("冲刺距离")]
    public float DashDis;
    [InspectorShow("冲刺距离目标多少停止")]
    public float DashDisAsTarget = 0.01f;
    private MoveModel m_Dash ;
    private int m_ChangeDir;
    public override void OnEnter()
    {
        m_Dash = new MoveModel(Role.transform, DashDis, Role.GetDirV3(),DashSpeed, DashDisAsTarget);
        m_Dash.Start();
        m_Dash.OnComplete(OnDashComplete);
        Role.PlaySound(E_AniState.Dash);
    }
    public override void OnExit()
    {
        m_Dash.Stop();
        m_ChangeDir = 0;
    }

     
    public override void OnUpdate()
    {
        PlayAni(E_AniState.Dash);

        m_Dash.Update();

        // An A or D press during the dash is stored and applied as the new facing only when the
        // dash finishes; if both are pressed in one frame, D wins.
        if (Input.GetKeyDown(KeyCode.A))
        {
            m_ChangeDir = -1;
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            m_ChangeDir = 1;
        }
    }

    private void OnDashComplete()
    {
        if (m_ChangeDir != 0)
        {
            Role.SetRoleDir(m_ChangeDir);
        }
        Role.ChangeState(E_AniState.Idle);
    }

    public void DashPause()
    {
        Role.GetAnimator().speed = 0f;
    }
}
