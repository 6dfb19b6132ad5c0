/*
 * Builds one gift-pack entry for a charge shop from config data. CreateItem stores the shop id and
 * root, and Init then finds the three layout children, loads the price text formats, fills the
 * view and subscribes to payment results. SetData reads the shop and charge records, parses the
 * charge record's item string into mGifts, and fills the layout that chargeshopdata.chargetype
 * selects. The root stays hidden until Activetrue is called. The buy button starts payment with
 * the record's payid, and a pay callback carrying the same payid records the purchase, re-checks
 * the purchase limit and grants and announces the rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GiftInfoItem 
{
	/// <summary>
	/// Root object of this entry; every layout lookup is relative to it, and Activetrue and
	/// Activefalse toggle it.
	/// </summary>
	private GameObject mRoot = null;
	/// <summary>
	/// Shop config id passed to CreateItem; SetData and Confirm look up the shop record by it.
	/// </summary>
	public int mData;

	/// <summary>
	/// One of three alternative layouts under the root; SetData shows exactly one of them, chosen
	/// by chargetype 1, 2 or 3, and hides the other two.
	/// </summary>
	private Transform mType1;
	/// <summary>
	/// For three specific shop ids this texture gets a fixed picture, and clicking it opens the
	/// suit carousel.
	/// </summary>
	private AsynTexture mType1Icon;

	private Transform mType2;

	private Transform mType3;

	/// <summary>
	/// Shop record supplying name, chargetype, purchase limit Ipurchnum and payid.
	/// </summary>
	private ChargeShopData chargeshopdata;
	/// <summary>
	/// Charge record supplying the prices and the items string; it is looked up by the shop
	/// record's id.
	/// </summary>
	private ChargeData chargedata;
	/// <summary>
	/// Scratch slot reused while filling each layout slot; it holds the last reward taken from
	/// mGifts.
	/// </summary>
	private CarbonReward mReward;
	/// <summary>
	/// Rewards parsed from chargedata.items in string order; layout slot i shows mGifts[i], and
	/// ClickIconEvent indexes it by the clicked slot's name, so order and slot naming must stay in
	/// step.
	/// </summary>
	private List<CarbonReward> mGifts;
	/// <summary>
	/// Raw items string and its ';'-separated entries, kept between SetData and Confirm.
	/// </summary>
	private string mStr = null;
	private string[] mArr = null;
	/// <summary>
	/// Text-table formats; the price is passed as the single format argument, so these texts place
	/// it with {0}.
	/// </summary>
	private string mbeforTxt;
	private string mnowTxt;
	List<int> mIdList;
	/// <summary>
	/// Purchase list read from the main role; BtnOnOff counts how often this entry's id occurs in
	/// it.
	/// </summary>
	private List<string> mAstrictshopsList = null;

	/// <summary>
	/// The root and id are set before Init because Init and SetData read both; the root must
	/// contain children named type1, type2 and type3.
	/// </summary>
	public static GiftInfoItem CreateItem(int _data,GameObject _root)
	{
		GiftInfoItem v = new GiftInfoItem();
		v.mRoot = _root;
		v.mData = _data;
		v.Init();
		return v;
	}

	public void Init()
	{
		mType1 = mRoot.transform.FindChild("type1");
		mType1Icon = mType1.FindChild("head/icon").GetComponent<AsynTexture>();

		mType2 = mRoot.transform.FindChild("type2");

		mType3 = mRoot.transform.FindChild("type3");

		mReward = new CarbonReward ();
		mGifts = new List<CarbonReward> ();
		mAstrictshopsList = new List<string> ();
		// These are loaded before SetData, which formats the original and current price with them.
		mbeforTxt = TextItemManager.getInstance ().GetText ("beforeprice");
		mnowTxt = TextItemManager.getInstance ().GetText ("nowprice");

		// SetData must run before RisEventListener, because OnPayCallBack reads chargeshopdata,
		// which SetData assigns.
		SetData ();
		RisEventListener();
	}

	private void SetData()
	{
		mIdList = ConfigManager.Instance.ChargeShopConfigClass.GetAllGiftShopId ();
		chargeshopdata = ConfigManager.Instance.ChargeShopConfigClass.GetChargeShopData (mData);
		// The charge record is keyed by the shop record's id field rather than by mData directly.
		chargedata = ConfigManager.Instance.ChargeConfigClass.GetChargeData (chargeshopdata.id);
		// The purchase list must be loaded before BtnOnOff, which counts this entry's id in it.
		mAstrictshopsList = ServiceManager.ServiceScene.GetMainRole().GetAstrictshops ();
		// The entry starts hidden; its owner shows it with Activetrue.
		mRoot.SetActive (false);
		BtnOnOff ();
		// chargetype 1 shows a name label, the two prices, the suit picture and three slots that
		// render only reward types 3 and 4.
		if (chargeshopdata.chargetype == 1) {
			mType1.gameObject.SetActive (true);
			mType2.gameObject.SetActive (false);
			mType3.gameObject.SetActive (false);
			UILabel nametxt = mType1.transform.FindChild ("kuangbg/name").GetComponent<UILabel> ();
			nametxt.text = chargeshopdata.name;
			UILabel before = mType1.transform.FindChild ("sprite/before").GetComponent<UILabel> ();
			UILabel now = mType1.transform.FindChild ("sprite/now").GetComponent<UILabel> ();
			before.text = string.Format (mbeforTxt, chargedata.saleorig);
			now.text = string.Format (mnowTxt, chargedata.sale);
			UISprite astrict = mType1.transform.FindChild ("astrict").GetComponent<UISprite> ();
			astrict.gameObject.SetActive (false);
			// The limit badge shows only when the purchase limit is exactly 1.
			if (chargeshopdata.Ipurchnum == 1) {
				astrict.gameObject.SetActive (true);
			}
			mStr = null;
			if (mArr != null) {
				mArr = new string[0];
			}
			// Clearing first keeps mGifts from piling up rewards if the layout is filled again.
			if (mGifts != null) {
				mGifts.Clear ();
			}
			mStr = chargedata.items;
			// The items format is entries separated by ';', each written 'type,id,num'; for
			// example '3,101,1;4,7,0' yields an item 101 with count 1 and a hero 7 with count 0.
			// An empty entry, such as one after a trailing ';', or an entry with fewer than three
			// fields makes the indexing or int.Parse throw.
			mArr = mStr.Split (new char[]{ ';' });
			for (int i = 0; i < mArr.Length; i++) {
				CarbonReward reward = new CarbonReward ();
				string[] temparr = mArr [i].Split (new char[]{ ',' });
				reward.type = int.Parse (temparr [0]);
				reward.id = int.Parse (temparr [1]);
				reward.num = int.Parse (temparr [2]);
				mGifts.Add (reward);
			}

			mType1Icon.ClearData ();
			// Three specific shop ids get fixed texture paths; any other id leaves the icon
			// cleared.
			if (chargeshopdata.id == 1024) {
				string iconpath2 = "force/modelicons/suit/suit3";
				mType1Icon.SetData (iconpath2, Vector3.one);
			} else if (chargeshopdata.id == 1025) {
				string iconpath2 = "force/modelicons/suit/suit1";
				mType1Icon.SetData (iconpath2, Vector3.one);
			} else if (chargeshopdata.id == 1026) {
				string iconpath2 = "force/modelicons/suit/suit2";
				mType1Icon.SetData (iconpath2, Vector3.one);
			}
			// Every chargetype-1 entry gets the suit click handler, whether or not a picture was
			// set.
			UIEventListener.Get (mType1Icon.gameObject).onClick = ClickSuitEvent;
			// This reads mGifts[0] to mGifts[2], so a type-1 items string needs at least three
			// entries, and the slot children must be named '0', '1' and '2'.
			for (int i = 0; i < 3; i++) {
				Transform heroitem = mType1.transform.FindChild (i.ToString());
				AsynTexture heroicon = heroitem.transform.FindChild ("headpic").GetComponent<AsynTexture> ();
				UISprite heroframe = heroitem.transform.FindChild ("kuang").GetComponent<UISprite> ();
				UISprite heroback = heroitem.transform.FindChild ("back").GetComponent<UISprite> ();
				// The button handler is reassigned on each pass; assignment replaces the previous
				// one, so the button ends with a single handler.
				GameObject btnGo = mType1.transform.FindChild ("btn").gameObject;
				mReward = mGifts [i];
				// Reward types 1 and 2 match neither branch here, so their frame, back and icon
				// keep whatever the prefab had.
				if (mReward.type == 3) {
					ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData (mReward.id);
					heroframe.spriteName = LHelp.GetFrameSpriteNameByQuality (itemdata.quality);
					heroback.spriteName = LHelp.GetFrameBackSpriteNameByQuality (itemdata.quality);
					heroicon.SetData (itemdata.icon, Vector3.one);
				} else if (mReward.type == 4) {
					HeroData cardata = ConfigManager.Instance.HeroConfigClass.GetHeroData (mReward.id);
					heroframe.spriteName = LHelp.GetFrameSpriteNameByQuality (cardata.quality);
					heroback.spriteName = LHelp.GetFrameBackSpriteNameByQuality (cardata.quality);
					heroicon.SetData (cardata.icon, Vector3.one);
				}
				// ClickIconEvent takes the slot index from the clicked object's parent name, which
				// is why slot children are named by index.
				UIEventListener.Get (heroicon.gameObject).onClick = ClickIconEvent;
				UIEventListener.Get (btnGo).onClick = ShopBtn;
			}
		} else if (chargeshopdata.chargetype == 2) {
			mType1.gameObject.SetActive (false);
			mType2.gameObject.SetActive (true);
			mType3.gameObject.SetActive (false);
			UILabel before = mType2.transform.FindChild ("sprite/before").GetComponent<UILabel> ();
			UILabel now = mType2.transform.FindChild ("sprite/now").GetComponent<UILabel> ();
			before.text = string.Format (mbeforTxt, chargedata.saleorig);
			now.text = string.Format (mnowTxt, chargedata.sale);
			UISprite astrict = mType2.transform.FindChild ("astrict").GetComponent<UISprite> ();
			astrict.gameObject.SetActive (false);
			if (chargeshopdata.Ipurchnum == 1) {
				astrict.gameObject.SetActive (true);
			}
			mStr = null;
			if (mArr != null) {
				mArr = new string[0];
			}
			if (mGifts != null) {
				mGifts.Clear ();
			}
			mStr = chargedata.items;
			mArr = mStr.Split (new char[]{ ';' });
			for (int i = 0; i < mArr.Length; i++) {
				CarbonReward reward = new CarbonReward ();
				string[] temparr = mArr [i].Split (new char[]{ ',' });
				reward.type = int.Parse (temparr [0]);
				reward.id = int.Parse (temparr [1]);
				reward.num = int.Parse (temparr [2]);
				mGifts.Add (reward);
			}
			for (int i = 0; i < 2; i++) {
				Transform heroitem = mType2.transform.FindChild (i.ToString());
				AsynTexture heroicon = heroitem.transform.FindChild ("icon").GetComponent<AsynTexture> ();
				UISprite heroframe = heroitem.transform.FindChild (i.ToString()).GetComponent<UISprite> ();
				UISprite heroback = heroitem.transform.FindChild ("kuangbg").GetComponent<UISprite> ();
				Transform starMan = heroitem.transform.FindChild ("star");
				GameObject heroEffect = heroitem.transform.FindChild ("effect").gameObject;
				UILabel heroName = heroitem.transform.FindChild ("num").GetComponent<UILabel> ();
				GameObject btnGo = mType2.transform.FindChild ("btn").gameObject;
				mReward = mGifts [i];
				// Types 2 and 1 use fixed icons and the fixed qualities 3 and 6 for frame, back
				// and name colour; the label is a text-table prefix followed by the amount.
				if (mReward.type == 2) {
					heroicon.SetData ("force/icons/item/coin", Vector3.one);
					heroframe.spriteName = LHelp.GetFrameSpriteNameByQuality (3);
					heroback.spriteName = LHelp.GetFrameBackSpriteNameByQuality (3);
					starMan.gameObject.SetActive (false);
					heroName.color = LHelp.GetNameColorByQuality(3);
					heroName.text = TextItemManager.getInstance().GetText("gold") +
						mReward.num;

				} else if (mReward.type == 1) {
					heroicon.SetData ("force/icons/item/gold", Vector3.one);
					heroframe.spriteName = LHelp.GetFrameSpriteNameByQuality (6);
					heroback.spriteName = LHelp.GetFrameBackSpriteNameByQuality (6);
					starMan.gameObject.SetActive (false);
					heroName.color = LHelp.GetNameColorByQuality(6);
					heroName.text = TextItemManager.getInstance().GetText("diamond") +
						mReward.num;

				}else if( mReward.type == 3)
				{
					ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData (mReward.id);
					heroicon.SetData (itemdata.icon, Vector3.one);
					heroframe.spriteName = LHelp.GetFrameSpriteNameByQuality (itemdata.quality);
					heroback.spriteName = LHelp.GetFrameBackSpriteNameByQuality (itemdata.quality);
					heroName.color = LHelp.GetNameColorByQuality(itemdata.quality);
					// A zero count shows the bare name; otherwise the label is 'namexN', so a name
					// 'Ring' with num 5 shows 'Ringx5'.
					if (mReward.num != 0) {
						heroName.text = itemdata.name+ "x" +mReward.num;
					} else {
						heroName.text = itemdata.name;
					}
					// Only items whose config type is 2 show stars.
					if (itemdata.type == 2) {
						int tempnum = itemdata.quality;
						// Stars 0 to quality-1 are switched on and the rest are left as they were;
						// a quality above 5 still turns on only five.
						for (int j = 0; j < 5; j++) {
							if (tempnum > j) {
								starMan.FindChild (j.ToString ()).gameObject.SetActive (true);
							}
						}
						Vector3 temppos = starMan.localPosition;
						// The row moves left by 10 for each missing star; quality 3 moves it 20
						// units left.
						temppos.x = temppos.x - (5 - tempnum) * 10;
						starMan.localPosition = temppos;
						starMan.gameObject.SetActive (true);
					} else {
						starMan.gameObject.SetActive (false);
					}
				}else if(mReward.type == 4)
				{
					HeroData cardata = ConfigManager.Instance.HeroConfigClass.GetHeroData (mReward.id);
					heroicon.SetData (cardata.icon, Vector3.one);
					heroframe.spriteName = LHelp.GetFrameSpriteNameByQuality (cardata.quality);
					heroback.spriteName = LHelp.GetFrameBackSpriteNameByQuality (cardata.quality);
					heroName.color = LHelp.GetNameColorByQuality(cardata.quality);
					heroName.text = cardata.name;
					// Heroes always show stars, counted and shifted by quality in the same way as
					// items.
					int tempnum = cardata.quality;
					for (int j = 0; j < 5; j++) {
						if (tempnum > j) {
							starMan.FindChild (j.ToString ()).gameObject.SetActive (true);
						}
					}
					Vector3 temppos = starMan.localPosition;
					temppos.x = temppos.x - (5 - tempnum) * 10;
					starMan.localPosition = temppos;
					starMan.gameObject.SetActive (true);
				}
				UIEventListener.Get (heroitem.transform.FindChild (i.ToString()).gameObject).onClick = ClickIconEvent;
				UIEventListener.Get (btnGo).onClick = ShopBtn;
			}
		} else if (chargeshopdata.chargetype == 3) {
			mType1.gameObject.SetActive (false);
			mType2.gameObject.SetActive (false);
			mType3.gameObject.SetActive (true);
			UILabel before = mType3.transform.FindChild ("sprite/before").GetComponent<UILabel> ();
			UILabel now = mType3.transform.FindChild ("sprite/now").GetComponent<UILabel> ();
			before.text = string.Format (mbeforTxt, chargedata.saleorig);
			now.text = string.Format (mnowTxt, chargedata.sale);
			UISprite astrict = mType3.transform.FindChild ("astrict").GetComponent<UISprite> ();
			astrict.gameObject.SetActive (false);
			if (chargeshopdata.Ipurchnum == 1) {
				astrict.gameObject.SetActive (true);
			}
			mStr = null;
			if (mArr != null) {
				mArr = new string[0];
			}
			if (mGifts != null) {
				mGifts.Clear ();
			}
			mStr = chargedata.items;
			mArr = mStr.Split (new char[]{ ';' });
			for (int i = 0; i < mArr.Length; i++) {
				CarbonReward reward = new CarbonReward ();
				string[] temparr = mArr [i].Split (new char[]{ ',' });
				reward.type = int.Parse (temparr [0]);
				reward.id = int.Parse (temparr [1]);
				reward.num = int.Parse (temparr [2]);
				mGifts.Add (reward);
			}
			for (int i = 0; i < 3; i++) {
				Transform heroitem = mType3.transform.FindChild (i.ToString());
				AsynTexture heroicon = heroitem.transform.FindChild ("icon").GetComponent<AsynTexture> ();
				UISprite heroframe = heroitem.transform.FindChild (i.ToString()).GetComponent<UISprite> ();
				UISprite heroback = heroitem.transform.FindChild ("kuangbg").GetComponent<UISprite> ();
				Transform starMan = heroitem.transform.FindChild ("star");
				GameObject heroEffect = heroitem.transform.FindChild ("effect").gameObject;
				UILabel heroName = heroitem.transform.FindChild ("num").GetComponent<UILabel> ();
				GameObject btnGo = mType3.transform.FindChild ("btn").gameObject;
				mReward = mGifts [i];
				if (mReward.type == 2) {
					heroicon.SetData ("force/icons/item/coin", Vector3.one);
					heroframe.spriteName = LHelp.GetFrameSpriteNameByQuality (3);
					heroback.spriteName = LHelp.GetFrameBackSpriteNameByQuality (3);
					starMan.gameObject.SetActive (false);
					heroName.color = LHelp.GetNameColorByQuality(3);
					heroName.text = TextItemManager.getInstance().GetText("gold") +
						mReward.num;
				} else if (mReward.type == 1) {
					heroicon.SetData ("force/icons/item/gold", Vector3.one);
					heroframe.spriteName = LHelp.GetFrameSpriteNameByQuality (6);
					heroback.spriteName = LHelp.GetFrameBackSpriteNameByQuality (6);
					starMan.gameObject.SetActive (false);
					heroName.color = LHelp.GetNameColorByQuality(6);
					heroName.text = TextItemManager.getInstance().GetText("diamond") +
						mReward.num;
				}else if( mReward.type == 3)
				{
					ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData (mReward.id);
					heroicon.SetData (itemdata.icon, Vector3.one);
					heroframe.spriteName = LHelp.GetFrameSpriteNameByQuality (itemdata.quality);
					heroback.spriteName = LHelp.GetFrameBackSpriteNameByQuality (itemdata.quality);
					heroName.color = LHelp.GetNameColorByQuality(itemdata.quality);
					if (mReward.num != 0) {
						heroName.text = itemdata.name+ "x" +mReward.num;
					} else {
						heroName.text = itemdata.name;
					}
					if (itemdata.type == 2) {
						int tempnum = itemdata.quality;
						for (int j = 0; j < 5; j++) {
							if (tempnum > j) {
								starMan.FindChild (j.ToString ()).gameObject.SetActive (true);
							}
						}
						Vector3 temppos = starMan.localPosition;
						temppos.x = temppos.x - (5 - tempnum) * 10;
						starMan.localPosition = temppos;
						starMan.gameObject.SetActive (true);
					} else {
						starMan.gameObject.SetActive (false);
					}
				}else if(mReward.type == 4)
				{
					HeroData cardata = ConfigManager.Instance.HeroConfigClass.GetHeroData (mReward.id);
					heroicon.SetData (cardata.icon, Vector3.one);
					heroframe.spriteName = LHelp.GetFrameSpriteNameByQuality (cardata.quality);
					heroback.spriteName = LHelp.GetFrameBackSpriteNameByQuality (cardata.quality);
					heroName.color = LHelp.GetNameColorByQuality(cardata.quality);
					heroName.text = cardata.name;
					int tempnum = cardata.quality;
					for (int j = 0; j < 5; j++) {
						if (tempnum > j) {
							starMan.FindChild (j.ToString ()).gameObject.SetActive (true);
						}
					}
					Vector3 temppos = starMan.localPosition;
					temppos.x = temppos.x - (5 - tempnum) * 10;
					starMan.localPosition = temppos;
					starMan.gameObject.SetActive (true);
				}
				UIEventListener.Get (heroitem.transform.FindChild (i.ToString()).gameObject).onClick = ClickIconEvent;
				UIEventListener.Get (btnGo).onClick = ShopBtn;
			}
		}
	}

	/// <summary>
	/// Disables the active layout's buy button once this entry's id appears in the purchase list at
	/// least Ipurchnum times; a limit of 0 skips the check. For example, with a limit of 2 and the
	/// id listed twice, the second match makes Icount 2, which is at least 2, so the button and its
	/// sprite turn black, its collider is disabled to stop clicks, and the limit badge sprite is
	/// hidden. Nothing here turns the button back on.
	/// </summary>
	private void BtnOnOff()
	{
		if (chargeshopdata.chargetype == 1) {
			int Ipurchnum = chargeshopdata.Ipurchnum;
			if (Ipurchnum != 0) {
				int Icount = 0;
				foreach (string item in mAstrictshopsList) {
					if (item == chargeshopdata.id.ToString ()) {
						Icount++;
						if (Icount >= Ipurchnum) {
							mType1.transform.FindChild ("btn").GetComponent<UISprite> ().color = new Color (0, 0, 0);
							mType1.transform.FindChild ("btn/Sprite").GetComponent<UISprite> ().color = new Color (0, 0, 0);
							mType1.transform.FindChild ("btn").GetComponent<BoxCollider> ().enabled = false;
							mType1.transform.FindChild ("astrict").GetComponent<UISprite> ().enabled = false;
						}
					}
				}
			}
		} else if (chargeshopdata.chargetype == 2) {
			int Ipurchnum = chargeshopdata.Ipurchnum;
			if (Ipurchnum != 0) {
				int Icount = 0;
				foreach (string item in mAstrictshopsList) {
					if (item == chargeshopdata.id.ToString ()) {
						Icount++;
						if (Icount >= Ipurchnum) {
							mType2.transform.FindChild ("btn").GetComponent<UISprite> ().color = new Color (0, 0, 0);
							mType2.transform.FindChild ("btn/Sprite").GetComponent<UISprite> ().color = new Color (0, 0, 0);
							mType2.transform.FindChild ("btn").GetComponent<BoxCollider> ().enabled = false;
							mType2.transform.FindChild ("astrict").GetComponent<UISprite> ().enabled = false;
						}
					}
				}
			}
		} else if (chargeshopdata.chargetype == 3) {
			int Ipurchnum = chargeshopdata.Ipurchnum;
			if (Ipurchnum != 0) {
				int Icount = 0;
				foreach (string item in mAstrictshopsList) {
					if (item == chargeshopdata.id.ToString ()) {
						Icount++;
						if (Icount >= Ipurchnum) {
							mType3.transform.FindChild ("btn").GetComponent<UISprite> ().color = new Color (0, 0, 0);
							mType3.transform.FindChild ("btn/Sprite").GetComponent<UISprite> ().color = new Color (0, 0, 0);
							mType3.transform.FindChild ("btn").GetComponent<BoxCollider> ().enabled = false;
							mType3.transform.FindChild ("astrict").GetComponent<UISprite> ().enabled = false;
						}
					}
				}
			}
		}
	}

	public void Activetrue()
	{
		mRoot.SetActive(true);
	}

	public void Activefalse()
	{
		mRoot.SetActive(false);
	}

	/// <summary>
	/// The suit picture opens the suit gift bag carousel, which nothing else opens.
	/// </summary>
	private void ClickSuitEvent(GameObject go)
	{
		SuitgiftbagController.getInstance ().InitUI ();
	}

	/// <summary>
	/// Opens a detail popup for the clicked slot: the parent's name gives the index into mGifts.
	/// Types 2 and 1 open the prop popup in modes 2 and 3 with the amount as data. Type-3 items
	/// whose config type is 2 open the equipment popup, other items open the prop popup in mode 1,
	/// and heroes open the hero popup. Each popup is driven as SetType, then SetData, then InitUi.
	/// </summary>
	private void ClickIconEvent(GameObject go)
	{
		int index = int.Parse (go.transform.parent.name);
		CarbonReward reward=mGifts [index];
		if (reward.type == 2) {
			PropDetailController.getInstance ().SetType (2);
			PropDetailController.getInstance ().SetData (reward.num);
			PropDetailController.getInstance ().InitUi ();
		} else if (reward.type == 1) {
			PropDetailController.getInstance ().SetType (3);
			PropDetailController.getInstance ().SetData (reward.num);
			PropDetailController.getInstance ().InitUi ();
		} else if (reward.type == 3) {
			ItemsData data=ConfigManager.Instance.ItemsConfigClass.GetItemData (reward.id);
			if (data.type == 2) {
				EquitmentDetailController.getInstance ().SetType (4);
				EquitmentDetailController.getInstance ().SetData (data.id);
				EquitmentDetailController.getInstance ().InitUi ();
			} else {
				PropDetailController.getInstance ().SetType (1);
				PropDetailController.getInstance ().SetData (data.id);
				PropDetailController.getInstance ().InitUi ();
			}
		}else if (reward.type == 4) {
			HeroData data=ConfigManager.Instance.HeroConfigClass.GetHeroData (reward.id);
			HeroDetailController.getInstance ().SetType (4);
			HeroDetailController.getInstance ().SetData (data.id);
			HeroDetailController.getInstance ().InitUi ();
		}
	}

	#region RisEventListener

	/// <summary>
	/// Tells the shop controller about this entry by its root name and subscribes to payment
	/// results; Destroy must remove the subscription.
	/// </summary>
	private void RisEventListener()
	{
		GiftShoppingController.getInstance ().DispatchEvent ("GiftShopChangeTab", mRoot.name);
		IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
	}

	private void RemoveListener()
	{
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
	}


	/// <summary>
	/// Every entry receives every payment result, so only the callback whose payid matches this
	/// entry is handled. The purchase is recorded before BtnOnOff so that the new count can disable
	/// the button, and the rewards are granted afterwards.
	/// </summary>
	private void OnPayCallBack(object obj)
	{
		// The payload must be a string; any other type makes the cast throw InvalidCastException.
		string str = (string)obj;
		if(str == chargeshopdata.payid)
		{

			ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(chargeshopdata.id.ToString());
			BtnOnOff();
			Confirm ();
		}
	}

	/// <summary>
	/// 充值进入
	/// </summary> 
	private void ShopBtn(GameObject go)
	{
		RENBENEXGame.Pay(chargeshopdata.payid);
	}

	/// <summary>
	/// Grants the pack locally and queues one hint per reward. It reloads the shop record and
	/// re-parses the items string of the charge record loaded in SetData.
	/// </summary>
	private void Confirm()
	{
		chargeshopdata = ConfigManager.Instance.ChargeShopConfigClass.GetChargeShopData (mData);
		mStr = null;
		if (mArr != null) {
			mArr = new string[0];
		}
		if (mGifts != null) {
			mGifts.Clear ();
		}
		mStr = chargedata.items;
		mArr = mStr.Split (new char[]{ ';' });
		for (int i = 0; i < mArr.Length; i++) {
			CarbonReward reward = new CarbonReward ();
			string[] temparr = mArr [i].Split (new char[]{ ',' });
			reward.type = int.Parse (temparr [0]);
			reward.id = int.Parse (temparr [1]);
			reward.num = int.Parse (temparr [2]);
			mGifts.Add (reward);
		}
		// If a reward type matches none of the four branches, temp keeps the previous reward's
		// text.
		string temp = string.Empty;
		for (int i = 0; i < mArr.Length; i++) {
			CarbonReward reward = mGifts [i];
			if (reward.type == 2) {
				ServiceManager.AddCoin (reward.num);
				temp = string.Format (TextItemManager.getInstance ().GetText ("coin_formation"), reward.num);
			} else if (reward.type == 1) {
				ServiceManager.AddGold (reward.num);
				temp = string.Format (TextItemManager.getInstance ().GetText ("gold_formation"), reward.num);
			} else if (reward.type == 3) {
				ServiceManager.AddItem (reward.id, reward.num);
				var data = ConfigManager.Instance.ItemsConfigClass.GetItemData (reward.id);
				temp = data.name;
			} else if (reward.type == 4) {
				ServiceManager.AddNPC (reward.id);
				var data = ConfigManager.Instance.HeroConfigClass.GetHeroData (reward.id);
				temp = data.name;
			}
			string str = TextItemManager.getInstance ().GetText ("lottery_hint_get_hint");
			str = string.Format (str, temp);
			// Hints are staggered 0.4 seconds apart, so the third reward (i = 2) shows after 0.8
			// seconds.
			MsgHintController.getInstance ().DelayHint (str,0.4f*i);
		}
	}

	#endregion

	/// <summary>
	/// Unsubscribes from payment results and releases the lists; mGifts and mIdList are null
	/// afterwards, so a second call would throw.
	/// </summary>
	public void Destroy()
	{
		RemoveListener();
		mGifts.Clear ();
		mGifts = null;
		mStr = null;
		mArr = new string[0];
		mArr = null;
		mIdList.Clear ();
		mIdList = null;
	}
}
