/// <summary>
/// An item (config/items.txt). type 1 is a consumable, 2 equipment (subtype 1 weapon, 2 armour)
/// and 5 a gem (subtypes 1-3 add hp, the others attack).
/// </summary>
public class ItemsData
{
    public int id;
    public string name;
    public string icon;
    public string cardmode;
    public int quality;
    public int type;
    public int subtype;
}
