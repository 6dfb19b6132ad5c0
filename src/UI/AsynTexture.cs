using UnityEngine;

/// <summary>
/// A texture widget that shows the picture at a resource path, loaded through IResManager.
/// </summary>
public class AsynTexture : MonoBehaviour
{
    private string mPath = string.Empty;
    private Texture mTexture;

    public void SetData(string path, Vector3 scale)
    {
        mPath = path;
        mTexture = IResManager.Instance.GetRes(path, ComTool.GetABNameByPath(path)) as Texture;
        transform.localScale = scale;
    }

    public void ClearData()
    {
        mPath = string.Empty;
        mTexture = null;
    }

    public Texture GetTexture()
    {
        return mTexture;
    }
}
