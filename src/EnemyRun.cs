/*
 * Drives an enemy's running state each frame. It drops to Idle once the player is dead, and to
 * Walk whenever a 0.6-unit ray along its facing hits something. Otherwise it moves sideways at
 * m_MoveSpeed and keeps the run loop sound in step with the effect-sound setting. Its distance to
 * the player, compared with the heavy attack state's m_AtkDis, decides between Idle and the Run
 * animation.
 */
using UnityEngine;

public class EnemyRun : RoleState
{
    public AudioSource As;
    [InspectorShow("与前方距离多少时进入原地等待状态")]
    public float m_WaitRadius;
    [InspectorShow("移动速度")]
    public float m_MoveSpeed = 1f;
    public override void OnEnter()
    {
        // Only the run clip is loaded here; whether it keeps playing is decided again each frame
        // in OnUpdate.
        As.clip = Role.GetRoleSound().GetRunClip();
        if (SoundManager.instance.IsCanPlayEffSound())
        {
            As.Play();
        }
    }
    public override void OnExit()
    {
        As.Stop();

    }
    public override void OnUpdate()
    {
        if (PlayerRole.Instance.IsDie())
        {
            Role.ChangeState(E_AniState.Idle);
            return;
        }
        // Z scale of -1 mirrors the enemy when IsTargetDir is true, matching the left-hand move
        // below.
        transform.localScale = new Vector3(1f, 1f, (Role as EnemyRoleN).IsTargetDir() ? -1 : 1);
        RaycastHit hit;
        if (Physics.Raycast(new Ray(transform.position, Role.GetDirV3()), out hit, 0.6f))
        {
            Role.ChangeState(E_AniState.Walk);
            return;
        }
        // With an m_AtkDis of 2, a player 1.5 away sends the enemy to Idle, while a player 3 away
        // keeps the Run animation.
        if (Vector3.Distance(transform.position, PlayerRole.Instance.transform.position) <= (Role.GetRoleState(E_AniState.AtkHeavy) as EnemyHeavyAtk).m_AtkDis)
        {
            Role.ChangeState(E_AniState.Idle);
        }
        else
        {
            PlayAni(E_AniState.Run);
        }
        transform.Translate(((Role as EnemyRoleN).IsTargetDir() ? Vector3.left : Vector3.right) * Time.deltaTime * m_MoveSpeed);
        RaycastHit hit2;
        if (Physics.Raycast(new Ray(transform.position, Role.GetDirV3()), out hit2, 0.6f))
        {
            Role.ChangeState(E_AniState.Walk);
            return;
        }
        if (SoundManager.instance.IsCanPlayEffSound() && !As.isPlaying)
        {
            As.Play();
        }
        if (!SoundManager.instance.IsCanPlayEffSound() && As.isPlaying)
        {
            As.Stop();
        }
        
    }


    private void OnDrawGizmos()
    {
    }
}
