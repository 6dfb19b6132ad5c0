// Temporary: declarations owned by branch i11 (fight HUD: FightHeroController, FightBossController, FightReliveController, FightAwardController, SettleFightController, SettleFightData), i12 (tutorial: StoryController, UserGuideController) and i9 (GiftShoppingController); deleted when those branches are merged.
using System.Collections.Generic;

public class FightHeroController
{
	static FightHeroController _self;
	public static FightHeroController getInstance() { if (_self == null) { _self = new FightHeroController(); } return _self; }
	public void InitUI() { }
	public void InitFirstUI() { }
	public void InitSecondUI() { }
	public void DestroyUI() { }
	public void SetFightTime(int fightTime, Dictionary<int, int> starDic) { }
	public int GetFightStar() { return 0; }
	public int GetUseTime() { return 0; }
	public void SetHeroData() { }
	public void ShowBossHp(int npcId, int hp) { }
	public void ChangeBossHp(int hp) { }
	public void SelectHeroDie(int id) { }
	public void Relive() { }
	public void ShowDanger(bool show) { }
	public void Combo() { }
	public void ChangeHp(int hp, bool isBaby) { }
	public void SetWave(int current, int max) { }
	public void ChangeWave() { }
	public void ShowKO() { }
	public void ShowFirstAttack() { }
	public void ShowFirstSkill() { }
	public void ShowFirstChange() { }
	public void ShowFirstChangeHide() { }
	public void ShowFirstKill() { }
	public void ShowFirstMagic() { }
	public void ShowFirstHp() { }
	public void ShowFirstBaby() { }
}

public class FightBossController
{
	static FightBossController _self;
	public static FightBossController getInstance() { if (_self == null) { _self = new FightBossController(); } return _self; }
	public void InitUI() { }
}

public class FightReliveController
{
	static FightReliveController _self;
	public static FightReliveController getInstance() { if (_self == null) { _self = new FightReliveController(); } return _self; }
	public void InitUI() { }
}

public class FightAwardController
{
	static FightAwardController _self;
	public static FightAwardController getInstance() { if (_self == null) { _self = new FightAwardController(); } return _self; }
	public void SetId(int id) { }
	public void InitUI() { }
}

public class SettleFightData
{
	public int isWin;
	public int UserTime;
	public int Gold;
	public int Star;
}

public class SettleFightController
{
	static SettleFightController _self;
	public static SettleFightController getInstance() { if (_self == null) { _self = new SettleFightController(); } return _self; }
	public void SetFgihtData(SettleFightData data) { }
	public void InitUI() { }
}



public class GiftShoppingController
{
	static GiftShoppingController _self;
	public static GiftShoppingController getInstance() { if (_self == null) { _self = new GiftShoppingController(); } return _self; }
	public void SetGiftShopTab(int tab) { }
	public void InitUI() { }
}
