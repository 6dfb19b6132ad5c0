using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprite names and colours by quality (1 white to 6 red), hero power, digit sprite rows, and the
/// order of hero and equipment cards.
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

    /// <summary>A new list of the heroes, best quality first, then highest level.</summary>
    public static List<NpcObject> mFastHeroCountSort(List<NpcObject> npcs)
    {
        List<NpcObject> sorted = new List<NpcObject>(npcs);
        sorted.Sort((a, b) =>
        {
            int quality = HeroQuality(b).CompareTo(HeroQuality(a));
            return quality != 0 ? quality : b.level.CompareTo(a.level);
        });
        return sorted;
    }

    /// <summary>A new list of the equipment, best quality first, then highest level.</summary>
    public static List<ItemObject> mFastEquipCountSort(List<ItemObject> items)
    {
        List<ItemObject> sorted = new List<ItemObject>(items);
        sorted.Sort((a, b) =>
        {
            int quality = ItemQuality(b).CompareTo(ItemQuality(a));
            return quality != 0 ? quality : b.addlevel.CompareTo(a.addlevel);
        });
        return sorted;
    }

    private static int HeroQuality(NpcObject npc)
    {
        return ConfigManager.Instance.HeroConfigClass.GetHeroData(npc.npcId).quality;
    }

    private static int ItemQuality(ItemObject item)
    {
        return ConfigManager.Instance.ItemsConfigClass.GetItemData(item.itemid).quality;
    }
}
