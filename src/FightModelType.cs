/// <summary>
/// Integer codes for kinds of fight model. IBuffBase compares owner.type against TypeBoss.
/// </summary>
public class FightModelType
{
    public const int TypeRole = 0;
    public const int TypeNpc = 1;
    public const int TypeBoss = 2;
    public const int TypeBaby = 3;
}
