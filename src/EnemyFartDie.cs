/// <summary>
/// Enemy caught in the hero's fart cloud: it dies when the clip ends.
/// </summary>
public class EnemyFartDie : RoleState
{
    public override void OnEnter()
    {
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        PlayAni(E_AniState.FartDie);
        if (IsPlayAniToComplete(E_AniState.FartDie))
        {
            Role.ChangeState(E_AniState.Die);
        }
    }
}
