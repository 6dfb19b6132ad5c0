/// <summary>
/// A piece of equipment or a gem the player owns, a row of the save's item table. addlevel counts
/// from 0 (shown +1); equipheroid is the wearer's NpcObject.id and equipitemid a gem's host
/// equipment id, 0 when free.
/// </summary>
public class ItemObject
{
    public int id;
    public int itemid;
    public int addlevel;
    public int equipheroid;
    public int equipitemid;
}
