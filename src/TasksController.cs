/// <summary>
/// The tasks page; its own screen is not in this code, so it opens as a top-bar page.
/// </summary>
public class TasksController : DefaultScreenController
{
    private static TasksController _self = null;

    private TasksController()
    {
    }

    public static TasksController getInstance()
    {
        if (_self == null)
        {
            _self = new TasksController();
        }
        return _self;
    }

    public override string GetUIPath()
    {
        return "force/ui/tasksui/tasksui";
    }
}
