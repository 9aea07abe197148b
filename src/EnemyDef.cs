/// <summary>
/// Enemy locked by the hero's parry: it dies as soon as the hero starts his counter, heavy or fast.
/// </summary>
public class EnemyDef : RoleState
{
    public override void OnEnter()
    {
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        PlayAni(E_AniState.Def);
        E_AniState heroState = PlayerRole.Instance.GetCurState();
        if (heroState == E_AniState.AtkHeavy || heroState == E_AniState.AtkFast)
        {
            Role.ChangeState(E_AniState.Die);
        }
    }
}
