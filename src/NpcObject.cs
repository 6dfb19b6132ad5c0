/// <summary>
/// A hero or baby the player owns, a row of the save's npc table. id is the instance id (worn
/// equipment points to it), npcId the hero row; isFormation is the slot, 1-3 heroes (1 leads),
/// 4 the baby, 0 none.
/// </summary>
public class NpcObject
{
    public int id;
    public int npcId;
    public int level;
    public int isFormation;
    public int isFight;
    public int isBaby;
}
