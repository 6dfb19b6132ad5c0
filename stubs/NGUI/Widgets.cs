// Stand-ins for NGUI's widgets (UIRect, UIWidget, UILabel, UIBasicSprite, UISprite): they keep their state; nothing is drawn.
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
