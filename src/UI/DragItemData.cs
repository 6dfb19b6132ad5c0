using UnityEngine;

/// <summary>
/// Where a list item is built: a copy of root under parent, at position and scale; index is the
/// item's id and names the copy.
/// </summary>
public class DragItemData
{
    public Vector3 position;
    public Vector3 scale;
    public Transform parent;
    public GameObject root;
    public int index;
}
