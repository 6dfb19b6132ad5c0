/*
 * Singleton controller that opens the tips popup. InitUI stores the caller's value and the tip
 * type, then hands a new UIHeroTips view to the base controller. GetUIPath chooses the prefab from
 * that stored type, so the type is set before base.InitUI runs.
 */
using UnityEngine;

public class TipsController : IController {
	public int mType;
	private TipsController()
	{
	}


	private static TipsController _self = null;
	public static TipsController getInstance()
	{	
		if (_self == null) 
		{
			_self = new TipsController ();
		} 
		return _self;
		
	}

	public override int GetAnchor()
	{
		return 4;
	}
	
	public override bool GetPop()
	{
		return true;
	}
	
	public override int GetPopEffect()
	{
		return 1;
	}
	
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	
	public override string GetUIPath ()
	{
		// All five TipsType codes map to the same prefab path. Any other code, such as 0, falls
		// through to null.
		if (mType == TipsType.Type_Hero) {
			return "force/ui/tipsui/herotipsui";
		} else if (mType == TipsType.Type_Equip) {
			return "force/ui/tipsui/herotipsui";
		} else if (mType == TipsType.Type_Prop) {
			return "force/ui/tipsui/herotipsui";
		} else if (mType == TipsType.Type_Gem) {
			return "force/ui/tipsui/herotipsui";
		} else if (mType == TipsType.Type_Piece) {
			return "force/ui/tipsui/herotipsui";
		}
		
		return null;
	}
	
	public void InitUI(int type,object value)
	{
		// A second call while the view is already up is ignored, so the earlier type and data stay
		// in place.
		if (GetUIInited) {
			return;
		}
		SetData(value);
		mType = type;
		UIHeroTips _UIHeroTips = new UIHeroTips();
		base.InitUI(_UIHeroTips);
	}
	public override void DestroyUI()
	{
		base.DestroyUI ();
	}
	public void ShowTips(int type,object value)
	{
		
	}
}
