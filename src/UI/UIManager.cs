using System.Collections.Generic;

/// <summary>
/// Knows the open screens and their controllers: closes a screen by its prefab path, and passes
/// "Event_UIReFresh" on to every open screen.
/// </summary>
public class UIManager
{
    private const int DepthStep = 10;

    private static readonly List<UIBase> mOpen = new List<UIBase>();
    private static readonly Dictionary<UIBase, IController> mControllers = new Dictionary<UIBase, IController>();

    static UIManager()
    {
        IClientEventManager.ClientDispatcher.AddEventListener("Event_UIReFresh", OnUIReFresh);
    }

    /// <summary>Closes the open screen built from that path; a path that is not open is ignored.</summary>
    public static void CloseUI(string path)
    {
        foreach (UIBase ui in mOpen.ToArray())
        {
            if (ui.UIPath == path)
            {
                mControllers[ui].DestroyUI();
                return;
            }
        }
    }

    /// <summary>Closes every open screen, as a scene change does.</summary>
    public static void CloseAll()
    {
        foreach (UIBase ui in mOpen.ToArray())
        {
            mControllers[ui].DestroyUI();
        }
    }

    /// <summary>Records a screen being opened; its depth is above every screen already open.</summary>
    public static int Open(IController controller, UIBase ui)
    {
        int depth = DepthStep;
        foreach (UIBase open in mOpen)
        {
            depth = System.Math.Max(depth, open.UIDepth + DepthStep);
        }
        mOpen.Add(ui);
        mControllers[ui] = controller;
        return depth;
    }

    public static void Close(UIBase ui)
    {
        mOpen.Remove(ui);
        mControllers.Remove(ui);
    }

    private static void OnUIReFresh(object args)
    {
        foreach (UIBase ui in mOpen.ToArray())
        {
            if (mOpen.Contains(ui))
            {
                ui.UIFresh(args);
            }
        }
    }
}
