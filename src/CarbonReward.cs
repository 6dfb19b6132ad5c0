/// <summary>
/// A reward: type 1 diamond, 2 coin, 3 item (id, num), 4 hero (id); -1 none. In a table cell it
/// is "type,id,num".
/// </summary>
public class CarbonReward
{
    public int type;
    public int id;
    public int num;
}
