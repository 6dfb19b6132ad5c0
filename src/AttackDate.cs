/// <summary>
/// Attack data handed to AIAgent.Init; the agents only keep it.
/// </summary>
public class AttackDate
{
}
