using UnityEngine;

/// <summary>
/// The dialog that offers to raise a hero (type 1) or a piece of equipment (type 2) to its top
/// level; OK closes it and runs the callback the page gave, which charges and levels up.
/// </summary>
public class MaxUpgradeController : IController
{
	private static MaxUpgradeController _self = null;
	private int mType;
	private NpcObject mNpc;
	private ItemObject mItem;
	private VoidDelegate mCallBack;

	private MaxUpgradeController()
	{
	}

	public static MaxUpgradeController getInstance()
	{
		if (_self == null)
		{
			_self = new MaxUpgradeController();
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

	public override string GetUIPath()
	{
		return "force/ui/growupui/maxupgradeui";
	}

	public void SetNpcdata(int type, NpcObject npc, VoidDelegate callBack)
	{
		mType = type;
		mNpc = npc;
		mItem = null;
		mCallBack = callBack;
	}

	public void SetItemdata(int type, ItemObject item, VoidDelegate callBack)
	{
		mType = type;
		mItem = item;
		mNpc = null;
		mCallBack = callBack;
	}

	public int GetOpenType()
	{
		return mType;
	}

	public NpcObject GetNpcdata()
	{
		return mNpc;
	}

	public ItemObject GetItemdata()
	{
		return mItem;
	}

	public void InitUI()
	{
		if (GetUIInited)
		{
			return;
		}
		base.InitUI(new UIMaxUpgrade());
	}

	/// <summary>Closes the dialog, then runs the callback once.</summary>
	public void ClickOK()
	{
		VoidDelegate callBack = mCallBack;
		mCallBack = null;
		UIManager.CloseUI(GetUIPath());
		if (callBack != null)
		{
			callBack();
		}
	}

	public void ClickClose()
	{
		mCallBack = null;
		UIManager.CloseUI(GetUIPath());
	}
}
