// Stand-ins for NGUI's scroll view, progress bar and scroll bar: they keep their values.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public OnDragNotification onMomentumMove;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }
}

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIProgressBar : UIWidgetContainer
{
    public float value;
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}
