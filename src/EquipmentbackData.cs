/// <summary>
/// The equipment the equipment info page shows, and its first tab (1 level-up, 2 gems).
/// </summary>
public class EquipmentbackData
{
	public ItemObject itemdata;
	public int tab;
}
