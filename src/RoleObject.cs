using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Data.Sqlite;

/// <summary>
/// The player, loaded from the save's role, npc, item and prop tables; every change is written
/// at once. Balance changes dispatch Event_MainPropertyChange, VIP changes Event_VipChange, a new
/// partner class Event_OccChange, and each written hero or item Event_PowerChange. Heroes and
/// items are the same objects on every call, so a level-up changes the object the caller holds;
/// the lists of heroes and items are new on each call, the sign and purchase lists the live ones.
/// </summary>
public class RoleObject
{
    private int mCoin;
    private int mGold;
    private int mVip;
    private int mOcc;
    private int mGuideStep;
    private int mCombo;
    private int mHeroAwardLevel;
    private int mEquipAwardLevel;
    private int mBabyNum;
    private string mFirstSign;
    private readonly string mLastSign = DateTime.Now.DayOfWeek.ToString();
    private readonly List<int> mOccs = new List<int>();
    private readonly List<string> mSign = new List<string>();
    private readonly List<string> mAstrictshops = new List<string>();
    private readonly List<NpcObject> mNpcs = Load<NpcObject>("npc");
    private readonly List<ItemObject> mItems = Load<ItemObject>("item");
    private readonly Dictionary<int, int> mProps = new Dictionary<int, int>();
    private int mLastItemId;

    /// <summary>Reads the player; the first day played is kept as the first sign-in day.</summary>
    public RoleObject()
    {
        using (SqliteCommand command = DBVersionManager.Command("SELECT coin, gold, vip, occ, guidestep, combo, heroaward, equipaward, babynum, firstsign, occs, sign, astrict FROM role"))
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            reader.Read();
            mCoin = reader.GetInt32(0);
            mGold = reader.GetInt32(1);
            mVip = reader.GetInt32(2);
            mOcc = reader.GetInt32(3);
            mGuideStep = reader.GetInt32(4);
            mCombo = reader.GetInt32(5);
            mHeroAwardLevel = reader.GetInt32(6);
            mEquipAwardLevel = reader.GetInt32(7);
            mBabyNum = reader.GetInt32(8);
            mFirstSign = reader.GetString(9);
            foreach (string occ in reader.GetString(10).Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                mOccs.Add(int.Parse(occ));
            }
            mSign.AddRange(reader.GetString(11).Split(',', StringSplitOptions.RemoveEmptyEntries));
            mAstrictshops.AddRange(reader.GetString(12).Split(',', StringSplitOptions.RemoveEmptyEntries));
        }
        using (SqliteCommand command = DBVersionManager.Command("SELECT itemid, num FROM prop"))
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                mProps[reader.GetInt32(0)] = reader.GetInt32(1);
            }
        }
        foreach (ItemObject item in mItems)
        {
            mLastItemId = Math.Max(mLastItemId, item.id);
        }
        if (mFirstSign == string.Empty)
        {
            mFirstSign = mLastSign;
            SaveRole("firstsign", mFirstSign);
        }
    }

    public int GetCoin()
    {
        return mCoin;
    }

    /// <summary>Diamonds.</summary>
    public int GetGold()
    {
        return mGold;
    }

    /// <summary>Adds coin, or spends it with a negative number.</summary>
    public void AddCoin(int num)
    {
        mCoin += num;
        SaveRole("coin", mCoin);
        Dispatch("Event_MainPropertyChange");
    }

    public void AddGold(int num)
    {
        mGold += num;
        SaveRole("gold", mGold);
        Dispatch("Event_MainPropertyChange");
    }

    public int GetVip()
    {
        return mVip;
    }

    public void SetVip(int vip)
    {
        mVip = vip;
        SaveRole("vip", mVip);
        Dispatch("Event_VipChange");
    }

    /// <summary>The partner class in use.</summary>
    public int GetOcc()
    {
        return mOcc;
    }

    /// <summary>The partner classes owned, the one in use among them.</summary>
    public List<int> GetOccs()
    {
        return mOccs;
    }

    internal void AddOcc(int occ)
    {
        if (!mOccs.Contains(occ))
        {
            mOccs.Add(occ);
            SaveRole("occs", string.Join(",", mOccs));
            Dispatch("Event_OccChange");
        }
    }

    /// <summary>The attack and hp of the formation's heroes together.</summary>
    public int GetUserPower()
    {
        int power = 0;
        foreach (NpcObject npc in GetFormationNpc())
        {
            power += LHelp.GetHeroPower(GetHeroAttack(npc), GetHeroHp(npc));
        }
        return power;
    }

    /// <summary>The leading hero's icon.</summary>
    public string GetIconPath()
    {
        return ConfigManager.Instance.HeroConfigClass.GetHeroData(GetMainHeroNpc().npcId).icon;
    }

    /// <summary>The hero in slot 1, or null.</summary>
    public NpcObject GetMainHeroNpc()
    {
        return mNpcs.Find(npc => npc.isFormation == 1);
    }

    /// <summary>The heroes in slots 1-3.</summary>
    public List<NpcObject> GetFormationNpc()
    {
        return mNpcs.FindAll(npc => npc.isFormation >= 1 && npc.isFormation <= 3);
    }

    /// <summary>The baby in slot 4, or null.</summary>
    public NpcObject GetFormationBabyNpc()
    {
        return mNpcs.Find(npc => npc.isFormation == 4);
    }

    /// <summary>The heroes, not babies, in no slot.</summary>
    public List<NpcObject> GetUnFormationNpc()
    {
        return mNpcs.FindAll(npc => npc.isFormation == 0 && npc.isBaby == 0);
    }

    /// <summary>The hero or baby of this instance id, or null.</summary>
    public NpcObject GetNpcById(int id)
    {
        return mNpcs.Find(npc => npc.id == id);
    }

    /// <summary>Adds to the player's heroes without writing them (the tutorial's are not kept); ServiceManager.InsertNpcInfo writes one.</summary>
    public void AddNpcs(NpcObject npc)
    {
        mNpcs.Add(npc);
    }

    /// <summary>Forgets the heroes held, as the tutorial fights end; the save keeps its rows.</summary>
    public void ClearNpc()
    {
        mNpcs.Clear();
    }

    internal void SaveNpc(NpcObject npc)
    {
        Save("npc", npc);
    }

    /// <summary>The hero's hp at its level, with its armour and the gems on its equipment.</summary>
    public int GetHeroHp(NpcObject npc)
    {
        HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(npc.npcId);
        return data.hp + (npc.level - 1) * data.hp_inc + GetGearValue(npc, true);
    }

    /// <summary>The hero's attack at its level, with its weapon and the gems on its equipment.</summary>
    public int GetHeroAttack(NpcObject npc)
    {
        HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(npc.npcId);
        return data.attack + (npc.level - 1) * data.attack_inc + GetGearValue(npc, false);
    }

    /// <summary>What the equipment worn adds to hp (armour, gems of subtypes 1-3) or to attack.</summary>
    private int GetGearValue(NpcObject npc, bool hp)
    {
        int value = 0;
        foreach (ItemObject item in mItems)
        {
            if (item.equipheroid == 0 || item.equipheroid != npc.id)
            {
                continue;
            }
            EquitmentData data = (EquitmentData)GetItemData(item.itemid);
            if ((data.subtype == 2) == hp)
            {
                value += data.baseprops[0].PropValue + item.addlevel * data.inc_props[0].PropValue;
            }
            foreach (ItemObject gem in GetDiamonodsByEquipmentId(item.id))
            {
                PropData prop = (PropData)GetItemData(gem.itemid);
                if ((prop.subtype <= 3) == hp)
                {
                    value += prop.value;
                }
            }
        }
        return value;
    }

    public void SetHeroLevelUp(NpcObject npc)
    {
        npc.level++;
        SaveNpc(npc);
    }

    /// <summary>Raises the hero to its top level.</summary>
    public void SetHeroSuperLevelUp(NpcObject npc)
    {
        npc.level = ConfigManager.Instance.HeroConfigClass.GetHeroData(npc.npcId).levelmax;
        SaveNpc(npc);
    }

    /// <summary>Takes the hero or baby out of its slot.</summary>
    public void SetHeroFormationOff(NpcObject npc)
    {
        npc.isFormation = 0;
        SaveNpc(npc);
    }

    /// <summary>The highest hero level whose level gift was opened.</summary>
    public int GetHeroAwardLevel()
    {
        return mHeroAwardLevel;
    }

    public void UpdateHeroAwardLevel(int level)
    {
        mHeroAwardLevel = level;
        SaveRole("heroaward", level);
    }

    public int GetEquipAwardLevel()
    {
        return mEquipAwardLevel;
    }

    public void UpdateEquipAwardLevel(int level)
    {
        mEquipAwardLevel = level;
        SaveRole("equipaward", level);
    }

    /// <summary>How many of a consumable the player has.</summary>
    public int GetItemNum(int itemId)
    {
        int num;
        mProps.TryGetValue(itemId, out num);
        return num;
    }

    public void DelItem(int itemId, int num)
    {
        SaveProp(itemId, GetItemNum(itemId) - num);
    }

    /// <summary>Adds consumables to their count, and equipment and gems as num new free pieces.</summary>
    internal void AddItem(int itemId, int num)
    {
        int type = GetItemData(itemId).type;
        if (type != 2 && type != 5)
        {
            SaveProp(itemId, GetItemNum(itemId) + num);
            return;
        }
        for (int i = 0; i < num; i++)
        {
            ItemObject item = new ItemObject();
            item.id = ++mLastItemId;
            item.itemid = itemId;
            mItems.Add(item);
            Save("item", item);
        }
    }

    /// <summary>The pieces of an item type (5 gems).</summary>
    public List<ItemObject> GetItemsByType(int type)
    {
        return mItems.FindAll(item => GetItemData(item.itemid).type == type);
    }

    /// <summary>The equipment of a subtype, 1 weapons, 2 armour.</summary>
    public List<ItemObject> GetEquipsByType(int subtype)
    {
        return mItems.FindAll(item =>
        {
            ItemsData data = GetItemData(item.itemid);
            return data.type == 2 && data.subtype == subtype;
        });
    }

    public List<ItemObject> GetWeapons()
    {
        return GetEquipsByType(1);
    }

    public List<ItemObject> GetEquipment()
    {
        return GetEquipsByType(2);
    }

    /// <summary>The weapon the hero of this instance id wears, or null.</summary>
    public ItemObject GetWeaponByEquitHeroId(int heroId)
    {
        return GetWeapons().Find(item => item.equipheroid == heroId);
    }

    public ItemObject GetEquipmentByEquitHeroId(int heroId)
    {
        return GetEquipment().Find(item => item.equipheroid == heroId);
    }

    /// <summary>The gems set in the equipment of this instance id.</summary>
    public List<ItemObject> GetDiamonodsByEquipmentId(int equipId)
    {
        return mItems.FindAll(item => item.equipitemid == equipId);
    }

    /// <summary>Puts the weapon on the hero; a weapon the hero wore is freed.</summary>
    public void SetHeroWeapon(NpcObject npc, ItemObject item)
    {
        Wear(npc, item, GetWeaponByEquitHeroId(npc.id));
    }

    public void SetHeroEquitment(NpcObject npc, ItemObject item)
    {
        Wear(npc, item, GetEquipmentByEquitHeroId(npc.id));
    }

    private void Wear(NpcObject npc, ItemObject item, ItemObject worn)
    {
        if (worn != null)
        {
            worn.equipheroid = 0;
            Save("item", worn);
        }
        item.equipheroid = npc.id;
        Save("item", item);
    }

    public void SetEquipLevelUp(ItemObject item)
    {
        SetSuperEquipLevelUp(item, 1);
    }

    public void SetSuperEquipLevelUp(ItemObject item, int levels)
    {
        item.addlevel += levels;
        Save("item", item);
    }

    public void UnLoadGem(ItemObject gem)
    {
        gem.equipitemid = 0;
        Save("item", gem);
    }

    /// <summary>The baby revives left.</summary>
    public int GetBabyNum()
    {
        return mBabyNum;
    }

    public void DelBabyNum()
    {
        mBabyNum--;
        SaveRole("babynum", mBabyNum);
    }

    /// <summary>The gift shop ids bought, one entry a purchase.</summary>
    public List<string> GetAstrictshops()
    {
        return mAstrictshops;
    }

    public void SetAstrictshop(string id)
    {
        mAstrictshops.Add(id);
        SaveRole("astrict", string.Join(",", mAstrictshops));
    }

    /// <summary>The "day-slot" sign-in and VIP rewards claimed.</summary>
    public List<string> GetSign()
    {
        return mSign;
    }

    public void MarkSign(string key)
    {
        mSign.Add(key);
        SaveRole("sign", string.Join(",", mSign));
    }

    /// <summary>The weekday ("Monday") the player first played.</summary>
    public string GetFirstSign()
    {
        return mFirstSign;
    }

    /// <summary>Today's weekday.</summary>
    public string GetLastSign()
    {
        return mLastSign;
    }

    /// <summary>The guide step to go on with; 0, the first tutorial fight, for a new player.</summary>
    public int GetUserGuideStep()
    {
        return mGuideStep;
    }

    /// <summary>Keeps that the guide finished this step's key entry, so it goes on from the next step.</summary>
    public void UpdateGuideStepInfo(int step, int index)
    {
        mGuideStep = step + 1;
        SaveRole("guidestep", mGuideStep);
    }

    /// <summary>Keeps a won stage with the best stars it was won with.</summary>
    public void UpdateMission(int type, int chapter, int section, int star)
    {
        Execute("INSERT INTO mission VALUES ($type, $chapter, $section, $star) ON CONFLICT (type, chapter, section) DO UPDATE SET star = MAX(star, excluded.star)",
            "$type", type, "$chapter", chapter, "$section", section, "$star", star);
    }

    /// <summary>The best stars a stage was won with, or -1 when it was never won.</summary>
    public int GetMissionStar(int type, int chapter, int section)
    {
        using (SqliteCommand command = DBVersionManager.Command("SELECT star FROM mission WHERE type = $type AND chapter = $chapter AND section = $section",
            "$type", type, "$chapter", chapter, "$section", section))
        {
            object star = command.ExecuteScalar();
            return star == null ? -1 : Convert.ToInt32(star);
        }
    }

    /// <summary>Keeps the best combo.</summary>
    public void SetCombo(int combo)
    {
        if (combo > mCombo)
        {
            mCombo = combo;
            SaveRole("combo", mCombo);
        }
    }

    private void SaveProp(int itemId, int num)
    {
        mProps[itemId] = num;
        Execute("INSERT OR REPLACE INTO prop (itemid, num) VALUES ($itemid, $num)", "$itemid", itemId, "$num", num);
    }

    private static ItemsData GetItemData(int itemId)
    {
        return ConfigManager.Instance.ItemsConfigClass.GetItemData(itemId);
    }

    private static void Dispatch(string name)
    {
        IClientEventManager.ClientDispatcher.DispatchEvent(name, null);
    }

    private static void Execute(string sql, params object[] namesAndValues)
    {
        using (SqliteCommand command = DBVersionManager.Command(sql, namesAndValues))
        {
            command.ExecuteNonQuery();
        }
    }

    private static void SaveRole(string column, object value)
    {
        Execute("UPDATE role SET " + column + " = $value", "$value", value);
    }

    /// <summary>Writes a hero or item row, a column a field.</summary>
    private static void Save(string table, object row)
    {
        FieldInfo[] fields = row.GetType().GetFields();
        string[] names = new string[fields.Length];
        object[] namesAndValues = new object[fields.Length * 2];
        for (int i = 0; i < fields.Length; i++)
        {
            names[i] = fields[i].Name;
            namesAndValues[i * 2] = "$" + names[i];
            namesAndValues[i * 2 + 1] = fields[i].GetValue(row);
        }
        Execute("INSERT OR REPLACE INTO " + table + " (" + string.Join(", ", names) + ") VALUES ($" + string.Join(", $", names) + ")", namesAndValues);
        Dispatch("Event_PowerChange");
    }

    private static List<T> Load<T>(string table) where T : new()
    {
        List<T> rows = new List<T>();
        using (SqliteCommand command = DBVersionManager.Command("SELECT * FROM " + table))
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                T row = new T();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    typeof(T).GetField(reader.GetName(i)).SetValue(row, reader.GetInt32(i));
                }
                rows.Add(row);
            }
        }
        return rows;
    }
}
