/*
 * While in Run, plays its animation and moves along the facing direction at m_MoveSpeed per
 * second, unless a raycast finds a collider within 0.8 units.
 */
using UnityEngine;

public class PlayerRun : RoleState
{
    [InspectorShow("移动速度")]
    public float m_MoveSpeed;
    public override void OnEnter()
    {
    }
    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        PlayAni(E_AniState.Run);
        RaycastHit hit;
        if (!Physics.Raycast(new Ray(transform.position, Role.GetDirV3()), out hit, 0.8f))
        {
            transform.Translate(Role.GetDirV3() * m_MoveSpeed * Time.deltaTime);
        }
    }
}
