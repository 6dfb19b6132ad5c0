/// <summary>
/// The game-wide event channel: roles, screens and the script entry talk through it.
/// </summary>
public class IClientEventManager
{
    public static readonly ClientEventDispatcher ClientDispatcher = new ClientEventDispatcher();
}
