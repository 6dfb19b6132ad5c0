using UnityEngine;

/// <summary>
/// A script object ticked by SceneScriptManager instead of living on a GameObject. time grows by
/// the frame's game time in Update; Start marks the script Started.
/// </summary>
public class IMonoBase
{
    public delegate void VoidDelegate();

    public string ClassName = string.Empty;
    public bool DontDestroyOnLoad = false;
    public bool Started = false;
    public float time = 0f;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        Started = true;
    }

    public virtual void Update()
    {
        time += Time.deltaTime;
    }

    public virtual void FixedUpdate()
    {
    }

    public virtual void OnDestroy()
    {
    }
}
