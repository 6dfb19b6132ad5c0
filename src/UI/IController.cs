/*
 * Base for screen controllers. A subclass overrides the anchor, offset and prefab path, and its
 * own InitUI passes a new UIBase to the protected InitUI. That method loads and places the prefab,
 * gets a depth from UIManager and calls OnInit. DestroyUI undoes this. GetUIInited is true from a
 * completed InitUI until DestroyUI. Each controller also carries an opaque data object and its own
 * event dispatcher.
 */
using UnityEngine;

/// <summary>
/// Opens and closes one screen. Subclasses name the prefab and its place; InitUI builds it under
/// "UI Root" above the screens already open and runs the screen's OnInit before it returns.
/// </summary>
public class IController
{
    private UIBase mUI;
    private object mData;
    private readonly ClientEventDispatcher mDispatcher = new ClientEventDispatcher();

    /// <summary>Where on the screen the prefab sits, as on a keypad: 0 top left, 4 centre, 8 bottom right.</summary>
    public virtual int GetAnchor()
    {
        return 4;
    }

    public virtual bool GetPop()
    {
        return false;
    }

    public virtual int GetPopEffect()
    {
        return 0;
    }

    public virtual Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    public virtual string GetUIPath()
    {
        return string.Empty;
    }

    public bool GetUIInited
    {
        get { return mUI != null; }
    }

    public void SetData(object data)
    {
        mData = data;
    }

    public object GetData()
    {
        return mData;
    }

    public void AddEventListener(string eventName, ObjectDelegate listener)
    {
        mDispatcher.AddEventListener(eventName, listener);
    }

    public void RemoveEventListener(string eventName, ObjectDelegate listener)
    {
        mDispatcher.RemoveEventListener(eventName, listener);
    }

    public void DispatchEvent(string eventName, object args)
    {
        mDispatcher.DispatchEvent(eventName, args);
    }

    protected void InitUI(UIBase ui)
    {
        if (mUI != null)
        {
            return;
        }
        string path = GetUIPath();
        GameObject prefab = IResManager.Instance.GetRes(path, ComTool.GetABNameByPath(path)) as GameObject;
        GameObject uiRoot = GameObject.Find("UI Root");
        if (prefab == null || uiRoot == null)
        {
            Debug.LogError("can not open ui:" + path);
            return;
        }
        GameObject go = GameObjectTool.Instantiate(prefab);
        go.transform.parent = uiRoot.transform;
        int anchor = GetAnchor();
        // anchor % 3 picks the column and anchor / 3 the row. Anchor 4 gives (0, 0), the centre.
        // Anchor 0 gives (-width/2, +height/2). Anchor 8 gives (+width/2, -height/2).
        go.transform.localPosition = new Vector3((anchor % 3 - 1) * Screen.width / 2, (1 - anchor / 3) * Screen.height / 2, 0) + GetOffset();
        go.transform.localScale = Vector3.one;
        ui.UIRoot = go;
        ui.transform = go.transform;
        ui.UIPath = path;
        ui.UIDepth = UIManager.Open(this, ui);
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.depth = ui.UIDepth;
            panel.sortingOrder = ui.UIDepth;
        }
        // mUI is set only after setup, so a failed load leaves GetUIInited false. It is set before
        // OnInit, so the screen already counts as open inside OnInit.
        mUI = ui;
        ui.OnInit();
    }

    public virtual void DestroyUI()
    {
        UIBase ui = mUI;
        if (ui == null)
        {
            return;
        }
        // Cleared first, so a nested DestroyUI during teardown returns early.
        mUI = null;
        UIManager.Close(ui);
        ui.Destroy();
        GameObjectTool.Destroy(ui.UIRoot);
        ui.UIRoot = null;
        ui.transform = null;
    }
}
