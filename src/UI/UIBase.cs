using UnityEngine;

/// <summary>
/// A screen's code. Its controller builds the prefab, fills in the fields below and calls OnInit;
/// on close it calls Destroy and clears UIRoot and transform.
/// </summary>
public class UIBase
{
    public Transform transform;
    public GameObject UIRoot;
    public string UIPath;
    public int UIDepth;
    public bool Inited;

    public virtual void OnInit()
    {
        Inited = true;
    }

    public virtual void Destroy()
    {
        Inited = false;
    }

    /// <summary>Called with the argument of each "Event_UIReFresh" while the screen is open.</summary>
    public virtual void UIFresh(object args)
    {
    }

    /// <summary>Draws a nested panel (a scroll view) just above this screen.</summary>
    public void SetSortOrder(UIPanel panel)
    {
        panel.depth = UIDepth + 1;
        panel.sortingOrder = UIDepth + 1;
    }
}
