// Temporary: declarations owned by branch i7; deleted when that branch is merged.
using UnityEngine;

public class UITop : UIBase
{
	protected UISprite mTitleLabel;
	public override void OnInit()
	{
		base.OnInit();
		this.mTitleLabel = this.transform.FindChild("content/LT/topcommes/title").GetComponent<UISprite>();
	}
	protected void ShowContent()
	{
	}
	protected virtual void OnClickClose(GameObject go)
	{
	}
}

public class MainCityController : IController
{
	private static MainCityController _self;
	public static MainCityController getInstance()
	{
		if (_self == null) _self = new MainCityController();
		return _self;
	}
	public void UnLoad()
	{
	}
	public void ShowModel()
	{
	}
	public int GetIndex()
	{
		return 0;
	}
}

public class GoldShopController : IController
{
	private static GoldShopController _self;
	public static GoldShopController getInstance()
	{
		if (_self == null) _self = new GoldShopController();
		return _self;
	}
	public void InitUi()
	{
	}
}

public class DiamondShopController : IController
{
	private static DiamondShopController _self;
	public static DiamondShopController getInstance()
	{
		if (_self == null) _self = new DiamondShopController();
		return _self;
	}
	public void InitUi()
	{
	}
}

public class NotDiamondshopController : IController
{
	private static NotDiamondshopController _self;
	public static NotDiamondshopController getInstance()
	{
		if (_self == null) _self = new NotDiamondshopController();
		return _self;
	}
	public void SetType(int type)
	{
	}
	public void InitUI()
	{
	}
}

public class ShopController : IController
{
	private static ShopController _self;
	public static ShopController getInstance()
	{
		if (_self == null) _self = new ShopController();
		return _self;
	}
	public void Setflay(int flag)
	{
	}
	public void InitUI()
	{
	}
}

public class EquitmentDetailController : IController
{
	private static EquitmentDetailController _self;
	public static EquitmentDetailController getInstance()
	{
		if (_self == null) _self = new EquitmentDetailController();
		return _self;
	}
	public void SetType(int type)
	{
	}
	public void InitUi()
	{
	}
}

public class HeroDetailController : IController
{
	private static HeroDetailController _self;
	public static HeroDetailController getInstance()
	{
		if (_self == null) _self = new HeroDetailController();
		return _self;
	}
	public void SetType(int type)
	{
	}
	public void InitUi()
	{
	}
}

public class PartnerDetailController : IController
{
	private static PartnerDetailController _self;
	public static PartnerDetailController getInstance()
	{
		if (_self == null) _self = new PartnerDetailController();
		return _self;
	}
	public void InitUi()
	{
	}
}
