/// <summary>
/// The tasks page; its own screen is not in this code, so it opens as a top-bar page.
/// </summary>
public class TasksController : IController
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

    public override int GetAnchor()
    {
        return 4;
    }

    public override bool GetPop()
    {
        return false;
    }

    public override int GetPopEffect()
    {
        return 0;
    }

    public override string GetUIPath()
    {
        return "force/ui/tasksui/tasksui";
    }

    public void InitUi()
    {
        if (GetUIInited)
        {
            return;
        }
        base.InitUI(new UITop());
    }
}
