// Temporary: declarations owned by branch i9 (GiftShoppingController); deleted when that branch is merged.
using System.Collections.Generic;

public class GiftShoppingController
{
	static GiftShoppingController _self;
	public static GiftShoppingController getInstance() { if (_self == null) { _self = new GiftShoppingController(); } return _self; }
	public void SetGiftShopTab(int tab) { }
	public void InitUI() { }
}
