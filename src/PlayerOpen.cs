/*
 * Plays the Open animation once and hands over to Idle when it completes.
 */
using UnityEngine;


public class PlayerOpen : RoleState
{


    public override void OnEnter()
    {
       
    }


    public override void OnExit()
    {
     
    }



    public override void OnUpdate()
    {
        PlayAni(E_AniState.Open);
        if (IsPlayAniToComplete(E_AniState.Open))
        {
            Role.ChangeState(E_AniState.Idle);
        }
    }
}
