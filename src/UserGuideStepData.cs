using UnityEngine;

/// <summary>
/// One guide entry (config/userguide.txt, keyed "step-index"): the object to click, the text
/// pages split by '|', where the arrow goes, and what follows the click.
/// </summary>
public class UserGuideStepData
{
    public string clickPath;
    public string lightPath;
    public string clickAnchor;
    public Vector3 clickOffset;
    public string text;
    public Vector3 textPos;
    public Vector3 arrowPos;
    public Vector3 arrowRotation;
    public bool sendOver;
    public float clickDelay;
    public int indexadd;
    public bool findNext;
    public CarbonReward reward;
}
