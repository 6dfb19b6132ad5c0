using UnityEngine;

/// <summary>
/// Opens the hero grow-up page. In type 1 it shows the hero given with SetData; in type 2 (from
/// the main city) it pages through the formation's heroes.
/// </summary>
public class HeroInfoController : IController
{
	private static HeroInfoController _self = null;
	private int mInType;
	private UIHeroinfo mUI;

	private HeroInfoController()
	{
	}

	public static HeroInfoController getInstance()
	{
		if (_self == null)
		{
			_self = new HeroInfoController();
		}
		return _self;
	}

	public override int GetAnchor()
	{
		return 4;
	}

	public override string GetUIPath()
	{
		return "force/ui/growupui/heroinfoui";
	}

	public void SetGetInType(int type)
	{
		mInType = type;
	}

	public int GetInType()
	{
		return mInType;
	}

	public HerobackData getHerodata()
	{
		return new HerobackData();
	}

	public void InitUI()
	{
		if (GetUIInited)
		{
			return;
		}
		mUI = new UIHeroinfo();
		base.InitUI(mUI);
	}

	public void PlayBuySuccessedSound()
	{
		if (GetUIInited)
		{
			mUI.PlayBuySuccessedSound();
		}
	}
}
