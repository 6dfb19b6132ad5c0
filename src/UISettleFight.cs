using UnityEngine;

/// <summary>
/// The settlement popup: "win" or "lose", and for a win the time taken, the gold and one sprite a
/// star. Its button leaves the fight.
/// </summary>
public class UISettleFight : UIBase
{
	private GameObject mWin;
	private GameObject mLose;
	private UILabel mTimeLabel;
	private UILabel mGoldLabel;
	private GameObject mBtnClose;

	public override void OnInit()
	{
		base.OnInit();
		mWin = transform.FindChild("content/CC/win").gameObject;
		mLose = transform.FindChild("content/CC/lose").gameObject;
		mTimeLabel = transform.FindChild("content/CC/win/time").GetComponent<UILabel>();
		mGoldLabel = transform.FindChild("content/CC/win/gold").GetComponent<UILabel>();
		mBtnClose = transform.FindChild("content/CC/btnclose").gameObject;

		SettleFightData data = SettleFightController.getInstance().GetFightData();
		bool win = data.isWin == 1;
		mWin.SetActive(win);
		mLose.SetActive(!win);
		if (win) {
			mTimeLabel.text = IHelp.GetTimeFormal(data.UserTime);
			mGoldLabel.text = data.Gold.ToString();
			for (int i = 1; i <= 3; i++) {
				transform.FindChild("content/CC/win/star" + i).gameObject.SetActive(i <= data.Star);
			}
		}
		UIEventListener.Get(mBtnClose).onClick = OnClickClose;
	}

	private void OnClickClose(GameObject go)
	{
		SettleFightController.getInstance().LeaveFight();
	}

	public override void Destroy()
	{
		UIEventListener.Get(mBtnClose).onClick = null;
		base.Destroy();
	}
}
