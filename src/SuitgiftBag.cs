/*
 * Fills one carousel card from the config tables. CreateSuitgiftBag stores the card root and the
 * charge id, then Init reads the charge row and the shop row for that id. It writes the name, the
 * price and three reward slots into the card's children, so the same id must exist in both tables.
 */
using UnityEngine;

/// <summary>
/// One suit gift bag of the carousel: its name, price and the three rewards (a hero or an item
/// each) of ChargeData id, shown in the slots 0 to 2 of its copy of the "case" template.
/// </summary>
public class SuitgiftBag
{
    GameObject root;
    int data;

    public static SuitgiftBag CreateSuitgiftBag(int _data, GameObject _root)
    {
        var temp = new SuitgiftBag();
        temp.root = _root;
        temp.data = _data;
        temp.Init();
        return temp;
    }

    void Init()
    {
        ChargeData chargedata = ConfigManager.Instance.ChargeConfigClass.GetChargeData(data);
        ChargeShopData shopdata = ConfigManager.Instance.ChargeShopConfigClass.GetChargeShopData(data);
        root.transform.FindChild("name").GetComponent<UILabel>().text = shopdata.name;
        root.transform.FindChild("price").GetComponent<UILabel>().text = string.Format(TextItemManager.getInstance().GetText("nowprice"), chargedata.sale);
        // Each reward in items is "type,id,count" and rewards are separated by ';'. The loop reads
        // exactly the first three, so items must hold at least three entries.
        string[] arr = chargedata.items.Split(';');
        for (int i = 0; i < 3; i++)
        {
            string[] reward = arr[i].Split(',');
            int type = int.Parse(reward[0]);
            int id = int.Parse(reward[1]);
            AsynTexture icon = root.transform.FindChild(i + "/icon").GetComponent<AsynTexture>();
            UISprite frame = root.transform.FindChild(i + "/kuang").GetComponent<UISprite>();
            UILabel name = root.transform.FindChild(i + "/name").GetComponent<UILabel>();
            // The count in the third field is shown only for items, as "namexcount". A hero entry
            // uses just its type and id. Any other type leaves the slot as the template has it.
            if (type == (int)EReward.ITEM)
            {
                ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(id);
                icon.SetData(itemdata.icon, Vector3.one);
                frame.spriteName = LHelp.GetFrameSpriteNameByQuality(itemdata.quality);
                name.text = itemdata.name + "x" + reward[2];
            }
            else if (type == (int)EReward.NPC)
            {
                HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(id);
                icon.SetData(herodata.icon, Vector3.one);
                frame.spriteName = LHelp.GetFrameSpriteNameByQuality(herodata.quality);
                name.text = herodata.name;
            }
        }
    }
}
