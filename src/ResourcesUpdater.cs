public delegate void CheckUpdateDelegate(bool isNeedUpdate);
public delegate void UpdateStateDelegate();

/// <summary>
/// Compares the local assets with the asset server's and fetches what changed. No asset list is
/// served for this build, so a check finds nothing to fetch.
/// </summary>
public class ResourcesUpdater
{
    public event CheckUpdateDelegate CheckUpdateEvent;
    public event UpdateStateDelegate OnUpdatingEvent;

    public int UpdateTotalSize;
    public int UpdateTotalNumber;
    public int UpdatedSize;
    public int UpdatedNumber;

    private string mServerUrl = string.Empty;

    public void SetResServerUrl(string url)
    {
        mServerUrl = url;
    }

    public void CheckUpdater()
    {
        if (CheckUpdateEvent != null)
        {
            CheckUpdateEvent(UpdatedNumber < UpdateTotalNumber);
        }
    }

    public void StartUpdate()
    {
        UpdatedSize = UpdateTotalSize;
        UpdatedNumber = UpdateTotalNumber;
        if (OnUpdatingEvent != null)
        {
            OnUpdatingEvent();
        }
        CheckUpdater();
    }
}
