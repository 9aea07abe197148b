/// <summary>
/// The values of a Role.
/// </summary>
public class RoleValue
{
    public int Hp = 3;
}
