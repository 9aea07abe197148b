/// <summary>
/// Animation states of the hero and the enemies; each name is also the animator's state name. Idle comes
/// first: it is the enum's default, so every role starts in it.
/// </summary>
public enum E_AniState
{
    Idle,
    Run,
    Walk,
    Dash,
    DefReady,
    Def,
    Weak,
    AtkHeavy,
    AtkFast,
    AtkHit,
    Hit,
    HitFly,
    Repel,
    FartDie,
    Die,
    Skill,
    Open
}
