/*
 * Shared top bar for full-screen pages. OnInit finds the close button, the two currency counters
 * and the title area by fixed child paths and wires their clicks. It also subscribes to
 * Event_MainPropertyChange, so both counters are redrawn from the main role whenever that event
 * fires. Destroy removes the click and event wiring, so subclasses that override OnInit or Destroy
 * need to call the base versions.
 */
using UnityEngine;
public class UITop : UIBase
{
	private GameObject mBtnClose;
	private UILabel mLabelGold;
	private GameObject mBtnAddGold;
	private UILabel mLabelDiamond;
	private GameObject mBtnAddDiamond;
	private GameObject mBtnSetting;
	protected UISprite mTitleLabel;
	private GameObject mGoldTrans;
	private GameObject mDiamondTrans;
	private GameObject mTitleTrans;
	/// <summary>
	/// Defaults to true. When SetTopClose sets it false, the close button still raises OnClickClose
	/// but the page stays open.
	/// </summary>
	private bool mTopClose = true;
	public void SetTopClose(bool close)
	{
		this.mTopClose = close;
	}
	public override void OnInit()
	{
		base.OnInit();
		this.mBtnClose = this.transform.FindChild("content/LT/topcommes/close/returnbtn").gameObject;
		this.mLabelGold = this.transform.FindChild("content/RT/coin/Label").GetComponent<UILabel>();
		this.mLabelDiamond = this.transform.FindChild("content/RT/gold/Label").GetComponent<UILabel>();
		this.mBtnAddDiamond = this.transform.FindChild("content/RT/gold/add").gameObject;
		this.mBtnAddGold = this.transform.FindChild("content/RT/coin/add").gameObject;
		this.mGoldTrans = this.transform.FindChild("content/RT/coin").gameObject;
		this.mDiamondTrans = this.transform.FindChild("content/RT/gold").gameObject;
		this.mTitleTrans = this.transform.FindChild("content/LT/topcommes").gameObject;
		// The title child is optional, so on layouts without it mTitleLabel stays null and
		// subclasses that read it must check for null.
		Transform transform = this.transform.FindChild("content/LT/topcommes/title");
		if (transform != null)
		{
			this.mTitleLabel = this.transform.FindChild("content/LT/topcommes/title").GetComponent<UISprite>();
		}
		UIEventListener.Get(this.mBtnClose).onClick = new UIEventListener.VoidDelegate(this.OnClickClose);
		UIEventListener.Get(this.mBtnAddGold).onClick = new UIEventListener.VoidDelegate(this.OnClickAddCoin);
		UIEventListener.Get(this.mBtnAddDiamond).onClick = new UIEventListener.VoidDelegate(this.OnClickAddGold);
		// Destroy removes this with a new delegate over the same instance and method, which
		// compares equal to this one.
		IClientEventManager.ClientDispatcher.AddEventListener("Event_MainPropertyChange", new ObjectDelegate(this.GetCoin));
		this.InitInfo();
	}
	private void InitInfo()
	{
		// The coin value goes to mLabelGold under RT/coin and the gold value goes to mLabelDiamond
		// under RT/gold. The add buttons follow the same pairing: coin opens the gold shop and
		// gold opens the diamond shop.
		int coin = ServiceManager.ServiceScene.GetMainRole().GetCoin();
		int gold = ServiceManager.ServiceScene.GetMainRole().GetGold();
		this.mLabelGold.text = IHelp.GetNumFormat(coin);
		this.mLabelDiamond.text = IHelp.GetNumFormat(gold);
	}
	protected void HideContent()
	{
		this.mGoldTrans.SetActive(false);
		this.mDiamondTrans.SetActive(false);
		this.mTitleTrans.SetActive(false);
	}
	protected void ShowContent()
	{
		this.mGoldTrans.SetActive(true);
		this.mDiamondTrans.SetActive(true);
		this.mTitleTrans.SetActive(true);
	}
	private void OnClickAddCoin(GameObject go)
	{
		GoldShopController.getInstance().InitUi();
	}
	private void OnClickAddGold(GameObject go)
	{
		DiamondShopController.getInstance().InitUi();
	}
	private void GetCoin(object arg)
	{
		this.InitInfo();
	}
	protected virtual void OnClickClose(GameObject go)
	{
		if (this.mTopClose)
		{
			UIManager.CloseUI(this.UIPath);
		}
	}
	public override void Destroy()
	{
		UIEventListener.Get(this.mBtnClose).onClick = null;
		UIEventListener.Get(this.mBtnAddGold).onClick = null;
		UIEventListener.Get(this.mBtnAddDiamond).onClick = null;
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_MainPropertyChange", new ObjectDelegate(this.GetCoin));
		this.mBtnClose = null;
		this.mLabelGold = null;
		this.mBtnAddGold = null;
		this.mLabelDiamond = null;
		this.mBtnAddDiamond = null;
		this.mBtnSetting = null;
		base.Destroy();
	}
}
