/*
 * Holds an enemy in its walk animation while the way ahead is blocked. It switches to Run 0.1
 * seconds after a 0.6-unit ray along its facing first finds nothing.
 */
using UnityEngine;



public class EnemyWalk : RoleState
{
    [InspectorShow("与前方距离多少时进入原地等待状态")]
    public float m_WaitRadius;
    public float m_WalkSpeed;
    private Timer m_ChangeRunTimer;
    private bool m_ChangeRun;
    public override void OnEnter()
    {
        m_ChangeRunTimer = TimerUtil.OnComplete(new Timer(0.1f), () => { Role.ChangeState(E_AniState.Run); });
         m_ChangeRun = false;
    }
    public override void OnExit()
    {


    }
    public override void OnUpdate()
    {
        transform.localScale = new Vector3(1f, 1f, (Role as EnemyRoleN).IsTargetDir() ? -1: 1);
        PlayAni(E_AniState.Walk);
        RaycastHit hit;
        if (!Physics.Raycast(new Ray(transform.position, Role.GetDirV3()), out hit, 0.6f))
        {
            // The flag is only cleared in OnEnter, so a single clear frame is enough to start the
            // switch.
            m_ChangeRun = true;
        }
        if (!m_ChangeRunTimer.IsStart()&& m_ChangeRun)
        {
            m_ChangeRunTimer.Start();
        }
        m_ChangeRunTimer.Update();
    }
}
