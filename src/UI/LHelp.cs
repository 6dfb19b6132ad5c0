using UnityEngine;

/// <summary>
/// Sprite names and colours by quality (1 white to 6 red), hero power, and digit sprite rows.
/// </summary>
public class LHelp
{
    private static readonly Color[] mQualityColors =
    {
        new Color(1f, 1f, 1f, 1),
        new Color(0.2f, 0.9f, 0.2f, 1),
        new Color(0.2f, 0.6f, 1f, 1),
        new Color(0.7f, 0.3f, 1f, 1),
        new Color(1f, 0.6f, 0.1f, 1),
        new Color(1f, 0.2f, 0.2f, 1),
    };

    public static string GetFrameSpriteNameByQuality(int quality)
    {
        return "kuang" + quality;
    }

    public static string GetFrameBackSpriteNameByQuality(int quality)
    {
        return "kuangbg" + quality;
    }

    public static string GetQualityTopSpriteName(int quality)
    {
        return "top" + quality;
    }

    public static string GetQualityBtmSpriteName(int quality)
    {
        return "btm" + quality;
    }

    public static string GetQualityCentreSpriteName(int quality)
    {
        return "centre" + quality;
    }

    public static string GetGemSpriteName(int subtype)
    {
        return "gem" + subtype;
    }

    public static string GetNatualSpriteName(int natural)
    {
        return "nature" + natural;
    }

    public static Color GetNameColorByQuality(int quality)
    {
        return mQualityColors[Mathf.Max(1, System.Math.Min(quality, mQualityColors.Length)) - 1];
    }

    public static int GetHeroPower(int attack, int hp)
    {
        return attack * 2 + hp / 5;
    }

    /// <summary>Shows num on the sprite row (ones first) as head + digit, hiding the zeros in front.</summary>
    public static void SetFightPowerNum(string head, NumHelp num, UISprite[] sprites)
    {
        bool leading = true;
        for (int i = sprites.Length - 1; i >= 0; i--)
        {
            string digit = i < num.nums.Count ? num.nums[i] : "0";
            leading = leading && digit == "0" && i > 0;
            sprites[i].gameObject.SetActive(!leading);
            sprites[i].spriteName = head + digit;
        }
    }
}
