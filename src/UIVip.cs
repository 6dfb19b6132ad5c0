/*
 * Shows the VIP page: four cards cloned from a template sit 1200 units apart on a grid that iTween
 * slides sideways, one card at a time. Buttons and horizontal drags step one card, clamped at the
 * first and fourth. When Event_ShowGetHeroPanel fires, a hero card reveal plays and ends after a
 * timer or a tap on the hint. Closing a reveal either fires the event again while VipController's
 * id list is non-empty, or grants unclaimed VIP sign rewards and returns to the cards. A VipMono
 * is registered on init and unregistered in Destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class UIVip : UITop
{
	private UIScrollView mScrollView;
	private UIScrollBar mScrollBar;
	private GameObject mLbtn;
	private GameObject mRbtn;
	private Transform mVipItem;
	private GameObject mVipli;
	private Transform mVip;
	private int mCurrentVip;
	/// <summary>
	/// Local x target of the grid: 0 shows card 1, -1200 shows card 2, and so on down to -3600 for
	/// card 4.
	/// </summary>
	private int mXpos;
	private Vector3 mDragStart;
	private Vector3 mDragOver;
	private Transform mGetItemPanel;
	private Transform mNameLabel;
	private GameObject mHint;
	private GameObject mEffect;
	private GameObject mEffect2;
	private Transform mModel;
	private Dictionary<int, DetailShopVip> mShopVips;
	private VipMono mVipMono;
	private ParticleSystem mPs;
	private int mid;
	private List<int> mListid;
	private List<int> isHavaVip;
	private int pos;
	private bool isLeft;
	private bool isRight;
	private bool isShowPanelfalse;
	/// <summary>
	/// Number of reveals closed by a tap whose 3.5 s timer has not fired yet.
	/// </summary>
	private int mHintTaps;
	public override void OnInit()
	{
		base.OnInit();
		this.Init();
	}
	private void Init()
	{
		this.mScrollView = this.transform.FindChild("content/CC/content/scrollview").GetComponent<UIScrollView>();
		// The scroll panel's sorting order is set first, then passed to VipController.
		this.SetSortOrder(this.mScrollView.panel);
		VipController.getInstance().SetSortOeder(this.mScrollView.panel.sortingOrder);
		this.mScrollBar = this.transform.FindChild("content/CC/content/dropdown").GetComponent<UIScrollBar>();
		this.mScrollBar.value = 0f;
		this.mVipItem = this.mScrollView.transform.FindChild("uigrid");
		this.mVipli = this.mVipItem.transform.FindChild("vip").gameObject;
		this.mLbtn = this.transform.FindChild("content/CC/content/btn/Lbtn").gameObject;
		this.mRbtn = this.transform.FindChild("content/CC/content/btn/Rbtn").gameObject;
		this.mGetItemPanel = this.transform.FindChild("content/CC/content/getcomposepanel");
		this.mModel = this.mGetItemPanel.FindChild("model");
		this.mNameLabel = this.mGetItemPanel.FindChild("label");
		this.mHint = this.mGetItemPanel.FindChild("hint").gameObject;
		this.mEffect = this.mGetItemPanel.FindChild("effect").gameObject;
		this.mEffect2 = this.mGetItemPanel.FindChild("Effect").gameObject;
		this.mPs = this.transform.FindChild("content/CC/content/Effect").GetComponent<ParticleSystem>();
		this.isHavaVip = new List<int>();
		this.mListid = VipController.getInstance().GetListid();
		this.mVipMono = new VipMono();
		this.mVipMono.ClassName = "VipMono";
		SceneScriptManager.Reg(this.mVipMono);
		this.mVipMono.Init(this.mPs);
		this.mGetItemPanel.gameObject.SetActive(false);
		this.mLbtn.gameObject.SetActive(true);
		this.mRbtn.gameObject.SetActive(true);
		this.mEffect.SetActive(false);
		this.mEffect2.SetActive(false);
		this.isLeft = false;
		this.isRight = false;
		this.isShowPanelfalse = false;
		this.mShopVips = new Dictionary<int, DetailShopVip>();
		// GrilPos and CreateShopVip run before RisEventListener, because the listener setup finds
		// the cards by the names 1 to 4 that CreateShopVip gives them.
		this.GrilPos();
		this.CreateShopVip();
		this.RisEventListener();
	}
	private void GrilPos()
	{
		this.mCurrentVip = ServiceManager.ServiceScene.GetMainRole().GetVip();
		// Example: VIP 2 gives -2400, which brings card 3 into view, and VIP 4 is held at -3600
		// instead of -4800 since there is no fifth card. At VIP 0, mXpos becomes 0 but the grid is
		// not moved. Time 0 makes each move instant.
		if (this.mCurrentVip == 0)
		{
			this.mXpos = 0;
		}
		else if (this.mCurrentVip == 4)
		{
			this.mXpos = -3600;
			iTween.MoveTo(this.mVipItem.gameObject, iTween.Hash(new object[]
			{
				"x",
				this.mXpos,
				"time",
				0,
				"islocal",
				true
			}));
		}
		else
		{
			this.mXpos = -1200 * this.mCurrentVip;
			iTween.MoveTo(this.mVipItem.gameObject, iTween.Hash(new object[]
			{
				"x",
				this.mXpos,
				"time",
				0,
				"islocal",
				true
			}));
		}
		this.pos = VipController.getInstance().GetVipPos();
		// A nonzero position from VipController overrides the VIP-based one; for example, 1 gives
		// -1200.
		if (this.pos != 0)
		{
			this.mXpos = -1200 * this.pos;
			iTween.MoveTo(this.mVipItem.gameObject, iTween.Hash(new object[]
			{
				"x",
				this.mXpos,
				"time",
				0,
				"islocal",
				true
			}));
		}
	}
	private void RisEventListener()
	{
		UIEventListener.Get(this.mLbtn).onClick = new UIEventListener.VoidDelegate(this.LeftBtn);
		UIEventListener.Get(this.mRbtn).onClick = new UIEventListener.VoidDelegate(this.RightBtn);
		// Covers cards 1 to 4; the template named vip gets no handler.
		for (int i = 1; i < 5; i++)
		{
			UIEventListener.Get(this.mVipItem.transform.FindChild(string.Concat(i)).gameObject).onPress = new UIEventListener.BoolDelegate(this.OnPressCenter);
		}
		IClientEventManager.ClientDispatcher.AddEventListener("Event_ShowGetHeroPanel", new ObjectDelegate(this.ShowGetHeroPanel));
		UIEventListener.Get(this.mHint).onClick = new UIEventListener.VoidDelegate(this.CloseHint);
	}
	private void RemoveListener()
	{
		UIEventListener.Get(this.mLbtn).onClick = null;
		UIEventListener.Get(this.mRbtn).onClick = null;
		for (int i = 1; i < 5; i++)
		{
			UIEventListener.Get(this.mVipItem.transform.FindChild(string.Concat(i)).gameObject).onPress = null;
		}
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_ShowGetHeroPanel", new ObjectDelegate(this.ShowGetHeroPanel));
		UIEventListener.Get(this.mHint).onClick = null;
	}
	private void ShowGetHeroPanel(object obj)
	{
		this.PlayerUpgradeSuccessedSound();
		this.mNameLabel.gameObject.SetActive(false);
		this.mVipItem.gameObject.SetActive(false);
		this.mGetItemPanel.gameObject.SetActive(true);
		Transform transform = this.mGetItemPanel.transform.FindChild("card");
		GameObject gameObject = transform.gameObject;
		// 1800 degrees is five full turns in one second, slowing toward the end.
		iTween.RotateTo(gameObject, iTween.Hash(new object[]
		{
			"y",
			1800,
			"time",
			1f,
			"isLocal",
			true,
			"easeType",
			iTween.EaseType.easeOutCubic
		}));
		this.mEffect.SetActive(true);
		this.mEffect2.SetActive(true);
		// Show runs after 1.2 s and closeHintTime after 3.5 s. Both are timer callbacks, which is
		// why each checks that the page still exists.
		CSharpEnumerator.Instance.YieldReturn(1.2f, new IMonoBase.VoidDelegate(this.Show));
		this.mid = VipController.getInstance().Getid();
		HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(this.mid);
		this.mGetItemPanel.transform.FindChild("card/name").GetComponent<UILabel>().text = heroData.name;
		this.mGetItemPanel.transform.FindChild("card/pic").GetComponent<AsynTexture>().ClearData();
		this.mGetItemPanel.transform.FindChild("card/pic").GetComponent<AsynTexture>().SetData(heroData.modelicon, Vector3.one);
		int power = LHelp.GetHeroPower(heroData.attack, heroData.hp);
		this.mGetItemPanel.transform.FindChild("card/power").GetComponent<UILabel>().text = power.ToString();
		this.mNameLabel.FindChild("name").GetComponent<UILabel>().text = heroData.name;
		List<GameObject> list = new List<GameObject>();
		for (int i = 1; i < 7; i++)
		{
			list.Add(this.mGetItemPanel.transform.FindChild("card/stars/" + i).gameObject);
		}
		int quality = heroData.quality;
		// Star j+1 is shown when j is below quality. Quality 4 lights stars 1 to 4 and hides 5 and
		// 6; any value above six lights all six.
		for (int j = 0; j < list.Count; j++)
		{
			list[j].gameObject.SetActive(j < quality);
		}
		CSharpEnumerator.Instance.YieldReturn(3.5f, new IMonoBase.VoidDelegate(this.closeHintTime));
	}
	public void ShowEffect(AsynTexture texture, string name)
	{
		this.mVipMono.Add(texture, name);
	}
	public void Show()
	{
		if (this.UIRoot != null)
		{
			this.mCurrentVip = ServiceManager.ServiceScene.GetMainRole().GetVip();
			string text = TextItemManager.getInstance().GetText("buy_vip_success");
			string msg = string.Format(text, this.mCurrentVip.ToString());
			this.mNameLabel.gameObject.SetActive(true);
			this.mEffect2.SetActive(false);
			// isHavaVip limits the big hint to once per VIP level for this page instance.
			if (!this.isHavaVip.Contains(this.mCurrentVip))
			{
				MsgHintController.getInstance().BigHint(msg);
				this.isHavaVip.Add(this.mCurrentVip);
			}
		}
	}
	/// <summary>
	/// Runs from a timer, so it returns early once the page's transform is gone.
	/// It also returns for the timer of each reveal that a tap on the hint closed first.
	/// </summary>
	private void closeHintTime()
	{
		if (this.transform == null)
		{
			return;
		}
		if (this.mHintTaps > 0)
		{
			this.mHintTaps--;
			return;
		}
		this.CloseHint(null);
	}
	private void CloseHint(GameObject go)
	{
		if (go != null)
		{
			// Only a tap passes a GameObject; the timer passes null. Example: a tap at 1 s sets
			// the count to 1, so that reveal's 3.5 s timer only decrements it instead of closing
			// the next reveal.
			this.mHintTaps++;
		}
		this.mEffect.SetActive(false);
		this.mEffect2.SetActive(false);
		// While the list has ids, closing a reveal starts the next one by firing the event again
		// with the current VIP level.
		if (this.mListid.Count > 0)
		{
			int obj = ServiceManager.ServiceScene.GetMainRole().GetVip();
			IClientEventManager.ClientDispatcher.DispatchEvent("Event_ShowGetHeroPanel", obj);
		}
		else
		{
			// Reward icons and panels are hidden only on the first pass, and shown again 0.3 s
			// later.
			if (!this.isShowPanelfalse)
			{
				this.isShowPanelfalse = true;
				this.ShowPanelfalse();
				CSharpEnumerator.Instance.YieldReturn(0.3f, new IMonoBase.VoidDelegate(this.ShowPaneltrue));
			}
			foreach (DetailShopVip current in this.mShopVips.Values)
			{
				current.Reuse();
			}
			List<string> sign = ServiceManager.ServiceScene.GetMainRole().GetSign();
			// Sign entries have the form a-b, and int.Parse throws if the a part of the last entry
			// is not numeric. That a part bounds the outer loop. Every pair from 1 up to that
			// bound and 1 up to the VIP level that is missing from the list is marked and
			// rewarded.
			if (sign.Count != 0)
			{
				int vip = ServiceManager.ServiceScene.GetMainRole().GetVip();
				int index = sign.Count - 1;
				string text = sign[index];
				string[] array = text.Split(new char[]
				{
					'-'
				});
				int num2 = int.Parse(array[0]);
				for (int i = 1; i <= num2; i++)
				{
					for (int j = 1; j <= vip; j++)
					{
						if (!sign.Contains(i + "-" + j))
						{
							AsynTexture component = this.mVipItem.transform.FindChild(j + "/info/d/" + i + "/icon").GetComponent<AsynTexture>();
							ServiceManager.ServiceScene.GetMainRole().MarkSign(i + "-" + j);
							// The config key reverses the pair. For a missing sign 2-1, the reward
							// is VipData 1-2 and its icon sits on card 1 under info/d/2.
							string name = j + "-" + i;
							VipData vipData = ConfigManager.Instance.VipConfigClass.GetVipData(name);
							// item1 1 adds gold, labelled with the diamond text; item1 2 adds
							// coin, labelled with the gold text. One listed id goes through
							// AddOcc, and any other id is added as an item with num as the count.
							if (vipData.item1 == 1)
							{
								ServiceManager.ServiceScene.GetMainRole().AddGold(vipData.num);
								string text2 = TextItemManager.getInstance().GetText("diamond");
								VipController.getInstance().ShowVipEffect(component, text2);
							}
							else if (vipData.item1 == 2)
							{
								ServiceManager.ServiceScene.GetMainRole().AddCoin(vipData.num);
								string text3 = TextItemManager.getInstance().GetText("gold");
								VipController.getInstance().ShowVipEffect(component, text3);
							}
							else if (vipData.item1 == 4000007)
							{
								OccData occData = ConfigManager.Instance.OccConfigClass.GetOccData(vipData.item1);
								ServiceManager.AddOcc(vipData.item1);
								VipController.getInstance().ShowVipEffect(component, occData.name);
							}
							else
							{
								ItemsData itemData = ConfigManager.Instance.ItemsConfigClass.GetItemData(vipData.item1);
								ServiceManager.AddItem(vipData.item1, vipData.num);
								VipController.getInstance().ShowVipEffect(component, itemData.name);
							}
						}
					}
				}
			}
			this.mVipItem.gameObject.SetActive(true);
			this.mGetItemPanel.gameObject.SetActive(false);
			// Re-centres the grid after returning to the card view.
			this.GrilPos();
		}
	}
	private void OnPressCenter(GameObject go, bool flag)
	{
		if (flag)
		{
			this.mDragStart = UnityEngine.Input.mousePosition;
		}
		else
		{
			this.mDragOver = UnityEngine.Input.mousePosition;
			Vector3 vector = this.mDragStart - this.mDragOver;
			// The distance is start minus end. A press at x 500 released at 350 gives 150, so
			// RightBtn runs; moves of 100 or less either way do nothing.
			if (vector.x > 100f)
			{
				this.RightBtn(null);
			}
			else if (vector.x < -100f)
			{
				this.LeftBtn(null);
			}
		}
	}
	private void CreateShopVip()
	{
		for (int i = 1; i < 5; i++)
		{
			GameObject gameObject = GameObjectTool.Instantiate(this.mVipli);
			gameObject.SetActive(true);
			gameObject.name = string.Concat(i);
			int num;
			if (i == 1)
			{
				num = 0;
			}
			else
			{
				// Card 1 sits at 0, card 2 at 1200 and card 4 at 3600, matching the grid offsets
				// used by GrilPos and the buttons.
				num = (i - 1) * 1200;
			}
			Vector3 vector = new Vector3((float)num, 0f, 0f);
			gameObject.transform.parent = this.mVipItem;
			gameObject.transform.localPosition = vector;
			gameObject.transform.localScale = Vector3.one;
			DetailShopVip value = DetailShopVip.CreateDetailShopVip(i, gameObject);
			this.mShopVips.Add(i, value);
		}
	}
	/// <summary>
	/// 左按钮，滑动
	/// </summary>
	/// <param name="go"></param>
	private void LeftBtn(GameObject go)
	{
		if (!this.isLeft)
		{
			// Stops at 0 (card 1). Each step slides the grid 1200 units right over one second.
			if (this.mXpos >= 0)
			{
				return;
			}
			this.mXpos += 1200;
			iTween.MoveTo(this.mVipItem.gameObject, iTween.Hash(new object[]
			{
				"x",
				this.mXpos,
				"time",
				1,
				"islocal",
				true
			}));
		}
	}
	/// <summary>
	/// 右按钮，滑动
	/// </summary>
	/// <param name="go"></param>
	private void RightBtn(GameObject go)
	{
		if (!this.isRight)
		{
			// Stops at -3600 (card 4). Each step slides the grid 1200 units left over one second.
			if (this.mXpos <= -3600)
			{
				return;
			}
			this.mXpos -= 1200;
			iTween.MoveTo(this.mVipItem.gameObject, iTween.Hash(new object[]
			{
				"x",
				this.mXpos,
				"time",
				1,
				"islocal",
				true
			}));
		}
	}
	private void ISLeft()
	{
		this.isLeft = false;
	}
	private void ISRight()
	{
		this.isRight = false;
	}
	private void ShowPanelfalse()
	{
		// This can run from a timer after the page is gone, hence the transform check. For each of
		// cards 1 to 4, the reward icon, panel and number are toggled.
		if (this.transform == null)
		{
			return;
		}
		for (int i = 1; i < 5; i++)
		{
			this.mVipItem.transform.FindChild(i + "/reward/icon").gameObject.SetActive(false);
			this.mVipItem.transform.FindChild(i + "/reward/panel").gameObject.SetActive(false);
			this.mVipItem.transform.FindChild(i + "/reward/panel/num").gameObject.SetActive(false);
		}
	}
	private void ShowPaneltrue()
	{
		if (this.transform == null)
		{
			return;
		}
		for (int i = 1; i < 5; i++)
		{
			this.mVipItem.transform.FindChild(i + "/reward/icon").gameObject.SetActive(true);
			this.mVipItem.transform.FindChild(i + "/reward/panel").gameObject.SetActive(true);
			this.mVipItem.transform.FindChild(i + "/reward/panel/num").gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// 播放声音
	/// </summary>
	public void PlayerUpgradeSuccessedSound()
	{
		AudioSource component = this.transform.FindChild("content/CC").GetComponent<AudioSource>();
		if (component != null)
		{
			// Plays only when content/CC has an AudioSource and the sound setting returns 1.
			if (IHelp.GetSound() == 1)
			{
				component.PlayDelayed(0f);
			}
		}
	}
	public override void Destroy()
	{
		if (this.mVipMono != null)
		{
			SceneScriptManager.UnReg(this.mVipMono);
			this.mVipMono = null;
		}
		// Keys 1 to 4 come from CreateShopVip, and the indexer throws if any is missing.
		for (int i = 1; i < 5; i++)
		{
			this.mShopVips[i].Destory();
			this.mShopVips[i] = null;
		}
		this.RemoveListener();
		this.mScrollView = null;
		this.mScrollBar = null;
		this.mLbtn = null;
		this.mRbtn = null;
		this.mVipItem = null;
		this.mVipli = null;
		this.mVip = null;
		base.Destroy();
	}
}
