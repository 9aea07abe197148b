/*
 * Plays the game-over camera, hit effect 0 and the death sound once on entry, then holds the Die
 * animation every frame.
 */
using UnityEngine;


public class PlayerDie : RoleState
{
    public override void OnEnter()
    {
        CamerManager.Instance.PlayGameOver();
        //播放音效
        (Role as PlayerRole).ShowHitEff(0);
        Role.PlaySound(E_AniState.Die);


    }


    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {
        PlayAni(E_AniState.Die);
    }
}
