/// <summary>
/// Integer codes 1 to 5 for the kinds of tip that TipsController tells apart.
/// </summary>
public class TipsType {
	public const int Type_Hero = 1;
	public const int Type_Equip = 2;
	public const int Type_Prop = 3;
	public const int Type_Gem = 4;
	public const int Type_Piece = 5;
}
