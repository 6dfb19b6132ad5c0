/// <summary>
/// ConfigManager.AIConfigClass: config/ai.txt.
/// </summary>
public class AITable : ConfigTable<AIData>
{
    public AITable() : base("ai")
    {
    }

    /// <summary>
    /// Null when no row has this id, as Get answers.
    /// </summary>
    public AIData GetAIData(int id)
    {
        return Get(id);
    }
}
