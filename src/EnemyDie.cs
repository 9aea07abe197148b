using UnityEngine;

/// <summary>
/// The kill: score, kill count, rage and the floating score number, once. The body goes back to
/// CreatObjManager when the clip ends.
/// </summary>
public class EnemyDie : RoleState
{
    public override void OnEnter()
    {
        EnemyRoleN enemy = Role as EnemyRoleN;
        // The collider goes off at once, so no ray, skill or fart cloud finds the body.
        GetComponent<Collider>().enabled = false;
        Role.PlaySound(E_AniState.Die);
        ScoreManager.Instance.AddScore();
        ScoreManager.Instance.AddKillEnemy();
        UIManager.Instance.AddAngerKill();
        Transform lostHp = Singleton<CreatObjManager>.Instance.CreatEff("Prefabs/Effects/EnemyLostHp");
        lostHp.position = transform.position + new Vector3(0, 2f, 0);
        lostHp.GetComponentInChildren<EnemyLostHp>().ShowNumber(ScoreManager.Instance.GetCurKillEnemyScore());
        PlayerRole.Instance.ClearHitEnemy(enemy);
        GameManager.Instance.RemoveEnemy(enemy.m_Id);
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        PlayAni(E_AniState.Die);
        if (IsPlayAniToComplete(E_AniState.Die))
        {
            Singleton<CreatObjManager>.Instance.DestroyEff(transform);
        }
    }
}
