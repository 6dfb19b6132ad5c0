/*
 * Reads the controller's open mode, finds its reward list by the mode id, fills up to three fixed
 * rows and shows either the get button or the buy button by the mode type. Rewards are added only
 * by Grant, which runs on a get click or on a pay answer equal to Update_Charge. The pay listener
 * sits on the shared dispatcher from OnInit until Destroy, so Destroy must run for a closed popup
 * to stop reacting to payments.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level-up reward popup for the next queued reward: type 1 is given with "get", type 2 is
/// offered for payment (Update_Charge) and given only when the payment goes through. Each way out
/// closes through CloseRewardUI, so the next queued reward shows.
/// </summary>
public class UIUpGradeReward : UIBase
{
	private GameObject mGet;
	private GameObject mBuy;
	private GameObject mClose;
	private Openmode mMode;
	private List<CarbonReward> mRewards;

	public override void OnInit()
	{
		base.OnInit();
		mGet = transform.FindChild("content/CC/btnget").gameObject;
		mBuy = transform.FindChild("content/CC/btnbuy").gameObject;
		mClose = transform.FindChild("content/CC/btnclose").gameObject;
		UIEventListener.Get(mGet).onClick = OnClickGet;
		UIEventListener.Get(mBuy).onClick = OnClickBuy;
		UIEventListener.Get(mClose).onClick = OnClickClose;
		// Every Event_PayCallBack goes to this handler while the popup is open, including answers
		// to other purchases. Only Update_Charge or "-1" act on it.
		IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
		mMode = UpGradeRewardController.getInstance().GetOpenmode();
		mRewards = ConfigManager.Instance.UpGradeRewardConfigClass.GetRewardData(mMode.id).items;
		transform.FindChild("content/CC/level").GetComponent<UILabel>().text = string.Format(TextItemManager.getInstance().GetText("levelformal1"), mMode.mlevel);
		// Only rows 0 to 2 exist. With 4 rewards, three are shown but Grant still adds all four.
		for (int i = 0; i < 3; i++)
		{
			Transform row = transform.FindChild("content/CC/items/" + i);
			// With 2 rewards, row 2 is hidden and rows 0 and 1 are filled.
			row.gameObject.SetActive(i < mRewards.Count);
			if (i < mRewards.Count)
			{
				row.FindChild("name").GetComponent<UILabel>().text = GetRewardName(mRewards[i]);
				row.FindChild("num").GetComponent<UILabel>().text = mRewards[i].num.ToString();
			}
		}
		// A type other than 1 or 2 shows neither button, which leaves only close.
		mGet.SetActive(mMode.mType == 1);
		mBuy.SetActive(mMode.mType == 2);
	}

	private static string GetRewardName(CarbonReward reward)
	{
		// The GOLD type is labelled with the "diamond" text and COIN with "gold". Any type that is
		// not listed is looked up as a hero id.
		switch (reward.type)
		{
			case (int)EReward.GOLD:
				return TextItemManager.getInstance().GetText("diamond");
			case (int)EReward.COIN:
				return TextItemManager.getInstance().GetText("gold");
			case (int)EReward.ITEM:
				return ConfigManager.Instance.ItemsConfigClass.GetItemData(reward.id).name;
			default:
				return ConfigManager.Instance.HeroConfigClass.GetHeroData(reward.id).name;
		}
	}

	private void Grant()
	{
		foreach (CarbonReward reward in mRewards)
		{
			// A type outside these four cases grants nothing, although GetRewardName names it as a
			// hero.
			switch (reward.type)
			{
				case (int)EReward.GOLD:
					ServiceManager.AddGold(reward.num);
					break;
				case (int)EReward.COIN:
					ServiceManager.AddCoin(reward.num);
					break;
				case (int)EReward.ITEM:
					ServiceManager.AddItem(reward.id, reward.num);
					break;
				case (int)EReward.NPC:
					ServiceManager.AddNPC(reward.id);
					break;
			}
		}
	}

	private void OnClickGet(GameObject go)
	{
		// Grant runs before CloseRewardUI, while mRewards still holds this popup's rewards.
		Grant();
		UpGradeRewardController.getInstance().CloseRewardUI();
	}

	private void OnClickBuy(GameObject go)
	{
		// Pay only starts the payment; the grant waits for OnPayCallBack.
		DXIGame.Pay(IAPPropID.Update_Charge);
	}

	/// <summary>A paid answer gives the reward; an unpaid one ("-1") closes with nothing.</summary>
	private void OnPayCallBack(object args)
	{
		// The event argument must be a string, or this cast throws.
		string id = (string)args;
		if (id == IAPPropID.Update_Charge)
		{
			Grant();
			UpGradeRewardController.getInstance().CloseRewardUI();
		}
		else if (id == "-1")
		{
			// A "-1" from any payment also closes the popup without a reward.
			UpGradeRewardController.getInstance().CloseRewardUI();
		}
	}

	private void OnClickClose(GameObject go)
	{
		UpGradeRewardController.getInstance().CloseRewardUI();
	}

	public override void Destroy()
	{
		UIEventListener.Get(mGet).onClick = null;
		UIEventListener.Get(mBuy).onClick = null;
		UIEventListener.Get(mClose).onClick = null;
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
		base.Destroy();
	}
}
