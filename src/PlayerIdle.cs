/*
 * Clears the player's hit-enemy record on entry and loops the Idle animation.
 */
using UnityEngine;


public class PlayerIdle : RoleState
{
  

    public override void OnEnter()
    {
        (Role as PlayerRole).ClearHitEnemy();
    }


    public override void OnExit()
    {
    }



    public override void OnUpdate()
    {
        PlayAni(E_AniState.Idle);
    }


}
