// Stand-ins for NGUI's widgets (UIRect, UIWidget, UILabel, UIBasicSprite, UISprite, UIPanel,
// AnimatedAlpha, UIPlaySound): they keep their state; nothing is drawn or heard.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIWidget : UIRect
{
    public Color color = new Color(1, 1, 1, 1);
    public int depth;
    public int width = 100;
    public int height = 100;
    public int minWidth = 2;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public int fontSize = 20;
    public int spacingX;
}

public class UIBasicSprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName = string.Empty;
}

public class UIPanel : UIRect
{
    public int depth;
    public int sortingOrder;
}

public class AnimatedAlpha : MonoBehaviour
{
    public float alpha = 1f;
}

/// <summary>Plays its clip on click while enabled; no sound is heard here.</summary>
public class UIPlaySound : MonoBehaviour
{
}
