// Temporary: declarations owned by branch i12 (tutorial: StoryController, UserGuideController) and i9 (GiftShoppingController); deleted when those branches are merged.
using System.Collections.Generic;

public class StoryController
{
	static StoryController _self;
	public static StoryController getInstance() { if (_self == null) { _self = new StoryController(); } return _self; }
	public void SetStoryId(int id, VoidDelegate callBack) { }
	public void InitUI() { }
}

public class UserGuideController
{
	static UserGuideController _self;
	public static UserGuideController getInstance() { if (_self == null) { _self = new UserGuideController(); } return _self; }
	public void FirstFightStart() { }
	public void SecondFightStart() { }
	public bool StartCheckFirstFight() { return false; }
	public int GetStep() { return 0; }
	public bool FirstBoss() { return false; }
}

