using UnityEngine;

/// <summary>
/// One item of a list screen: CreatDragItem copies the template under its parent and runs Init;
/// ds is the copy's transform. OnDestroy removes the copy.
/// </summary>
public class UIDragItem
{
    public GameObject root;
    public Transform ds;
    public bool isSpawn;

    public void CreatDragItem(DragItemData data)
    {
        root = GameObjectTool.Instantiate(data.root);
        root.name = data.index.ToString();
        root.transform.parent = data.parent;
        root.transform.localPosition = data.position;
        root.transform.localScale = data.scale;
        root.SetActive(true);
        ds = root.transform;
        isSpawn = true;
        Init();
    }

    public virtual void Init()
    {
    }

    /// <summary>Shows the item again after its list was hidden.</summary>
    public void GetShowItem()
    {
        if (root != null)
        {
            root.SetActive(true);
        }
    }

    public virtual void OnDestroy()
    {
        GameObjectTool.Destroy(root);
        root = null;
        ds = null;
        isSpawn = false;
    }
}
