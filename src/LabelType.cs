/// <summary>
/// Kinds of the numbers that float up in a fight: damage taken by the player's side, damage dealt to
/// enemies, critical hits and healing.
/// </summary>
public class LabelType
{
	public const int ATTACK = 0;
	public const int ATTACK1 = 1;
	public const int CRIT = 2;
	public const int HP = 3;
}
