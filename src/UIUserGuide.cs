/*
 * Runs a step-by-step tutorial overlay. ShowUserGuide reads the step data for the controller's
 * current step and index and lifts the target object into an anchor node of this overlay on the
 * UserGuide layer. It then raises the widget to be clicked above the overlay, freezes any
 * enclosing scroll view and places the markers. A click on that widget runs OnClickNext, which
 * puts everything back from the saved values and asks the controller for the next step. Because a
 * second show overwrites those saved values, each show must end with that click first.
 */
using System;
using UnityEngine;
public class UIUserGuide : UIBase
{
	private int mIndex = 1;
	private Transform mOldParent;
	private Vector3 mClickOldPos;
	private Transform mContent;
	private GameObject mBtnPre;
	private GameObject mBtnNext;
	private GameObject mParent;
	private GameObject mMask;
	private GameObject mCicle;
	private GameObject mClick;
	private GameObject mArrow;
	private UILabel mTextLabel;
	private int mStep;
	private int mMaxStep;
	private GameObject mClickUI;
	private UIScrollView mScrollView;
	private int mScrollViewOrder;
	private string mClickPath;
	private string mLightPath;
	private UserGuideStepData mData;
	/// <summary>
	/// Page of mTextArr shown in the label. ShowUserGuide resets it to 0.
	/// </summary>
	private int mTextIndex;
	private string[] mTextArr;
	private bool mInited;
	public override void OnInit()
	{
		base.OnInit();
		this.InitUI();
	}
	private void InitUI()
	{
		this.mContent = this.transform.FindChild("content/CC");
		this.mMask = this.transform.FindChild("mask").gameObject;
		this.mParent = this.mContent.FindChild("content").gameObject;
		this.mCicle = this.mContent.FindChild("quan").gameObject;
		this.mArrow = this.mContent.FindChild("shou").gameObject;
		this.mClick = this.mContent.FindChild("click").gameObject;
		this.mTextLabel = this.mParent.transform.FindChild("Label").GetComponent<UILabel>();
		this.mBtnNext = this.mParent.transform.FindChild("NextBtn").gameObject;
		this.mBtnPre = this.mParent.transform.FindChild("PreBtn").gameObject;
		this.mMaxStep = ConfigManager.Instance.UserGuideClasee.GetTotalStepCount();
		this.transform.GetComponent<UIPanel>().sortingOrder = -1;
		this.mBtnNext.SetActive(false);
		this.UIRoot.SetActive(false);
		this.mMask.SetActive(false);
		this.RisEventListener();
	}
	private void RisEventListener()
	{
		UIEventListener.Get(this.mBtnNext).onClick += new UIEventListener.VoidDelegate(this.OnClickNextText);
		UIEventListener.Get(this.mBtnPre).onClick += new UIEventListener.VoidDelegate(this.OnClickPreText);
	}
	private void RemoveListener()
	{
		UIEventListener.Get(this.mBtnNext).onClick -= new UIEventListener.VoidDelegate(this.OnClickNextText);
		UIEventListener.Get(this.mBtnPre).onClick -= new UIEventListener.VoidDelegate(this.OnClickPreText);
	}
	private void OnClickPreText(GameObject go)
	{
		// Example with three pages at index 2: the press moves to page 1, leaves Pre visible and
		// shows Next again. A further press reaches 0 and hides Pre.
		if (this.mTextIndex <= 0)
		{
			return;
		}
		this.mTextIndex--;
		string text = this.mTextArr[this.mTextIndex];
		this.mTextLabel.text = text;
		if (this.mTextIndex <= 0)
		{
			this.mBtnPre.SetActive(false);
		}
		if (this.mTextArr.Length > 1)
		{
			this.mBtnNext.SetActive(true);
		}
	}
	private void OnClickNextText(GameObject go)
	{
		if (this.mTextIndex >= this.mTextArr.Length)
		{
			return;
		}
		this.mTextIndex++;
		string text = this.mTextArr[this.mTextIndex];
		this.mTextLabel.text = text;
		// With three pages, pressing Next from 0 shows page 1 and keeps Next visible. Pressing
		// again from 1 shows page 2 and hides Next, so the button disappears on the last page.
		if (this.mTextIndex >= this.mTextArr.Length - 1)
		{
			this.mBtnNext.SetActive(false);
		}
		if (this.mTextArr.Length > 1)
		{
			this.mBtnPre.SetActive(true);
		}
	}
	public void ShowUserGuide(GameObject clickui)
	{
		this.mStep = UserGuideController.getInstance().GetStep();
		this.mIndex = UserGuideController.getInstance().GetCurIndex();
		this.mData = ConfigManager.Instance.UserGuideClasee.GetIndexData(this.mStep, this.mIndex);
		this.mClickPath = this.mData.clickPath;
		this.mLightPath = this.mData.lightPath;
		this.mClickUI = clickui;
		// Without a target object nothing is shown, and the controller's StartUserGuide is called
		// instead.
		if (this.mClickUI == null)
		{
			UserGuideController.getInstance().StartUserGuide();
		}
		else
		{
			this.UIRoot.SetActive(true);
			this.mMask.SetActive(true);
			// The parent and local position are saved before the object is moved under the anchor
			// node and shifted by clickOffset. OnClickNext restores both.
			this.mOldParent = this.mClickUI.transform.parent;
			this.mClickOldPos = this.mClickUI.transform.localPosition;
			this.mClickUI.transform.parent = this.GetParentByAnchor(this.mData.clickAnchor);
			this.SetLayer(this.mClickUI, "UserGuide");
			this.mClickUI.transform.localPosition += this.mData.clickOffset;
			if (this.mData.text == string.Empty)
			{
				this.mParent.SetActive(false);
			}
			else
			{
				this.mParent.SetActive(true);
				this.mParent.transform.localPosition = this.mData.textPos;
				// Pages are separated by '|'. For example, "A|B" gives two pages: A is shown, Next
				// is visible and Pre is hidden.
				this.mTextArr = this.mData.text.Split(new char[]
				{
					'|'
				});
				if (this.mTextArr.Length > 1)
				{
					this.mBtnNext.SetActive(true);
					this.mBtnPre.SetActive(false);
				}
				else
				{
					this.mBtnNext.SetActive(false);
					this.mBtnPre.SetActive(false);
				}
				this.mTextIndex = 0;
				this.mTextLabel.text = this.mTextArr[this.mTextIndex];
			}
			this.mScrollView = this.FindParentScrollViewView(this.mOldParent.gameObject);
			// The scroll view is disabled, and its panel's sorting order is saved and then set to
			// 0. OnClickNext restores both.
			if (this.mScrollView != null)
			{
				this.mScrollView.enabled = false;
				this.mScrollViewOrder = this.mScrollView.GetComponent<UIPanel>().sortingOrder;
				this.mScrollView.GetComponent<UIPanel>().sortingOrder = 0;
			}
			GameObject gameObject = null;
			// A non-empty lightPath names a child of the target to highlight and listen on;
			// otherwise the target itself is used. That object is what OnClickNext later receives
			// as go.
			if (this.mLightPath != string.Empty)
			{
				Debug.Log(this.mLightPath);
				gameObject = this.mClickUI.transform.FindChild(this.mLightPath).gameObject;
			}
			else
			{
				gameObject = this.mClickUI;
			}
			// The widget is drawn one above this UI's depth. haveUIWidget records whether the
			// object already had a UIWidget, so OnClickNext either restores the saved depth or
			// destroys the widget added here.
			if (gameObject.GetComponent<UIWidget>() != null)
			{
				this.UIWidgetOld = gameObject.GetComponent<UIWidget>().depth;
				gameObject.GetComponent<UIWidget>().depth = this.UIDepth + 1;
				this.haveUIWidget = true;
			}
			else
			{
				gameObject.AddComponent<UIWidget>().depth = this.UIDepth + 1;
				this.haveUIWidget = false;
			}
			this.mCicle.SetActive(true);
			this.mClick.SetActive(false);
			this.mArrow.SetActive(true);
			// The arrow, circle and click markers all move under the target's anchor at arrowPos.
			// Only the arrow is rotated; the arrow and circle are shown and the click marker stays
			// hidden.
			this.mArrow.transform.parent = this.GetParentByAnchor(this.mData.clickAnchor);
			this.mClick.transform.parent = this.GetParentByAnchor(this.mData.clickAnchor);
			this.mCicle.transform.parent = this.GetParentByAnchor(this.mData.clickAnchor);
			this.mArrow.transform.localPosition = this.mData.arrowPos;
			this.mCicle.transform.localPosition = this.mData.arrowPos;
			this.mClick.transform.localPosition = this.mData.arrowPos;
			this.mArrow.transform.localRotation = Quaternion.Euler(this.mData.arrowRotation);
			this.mArrow.transform.localScale = Vector3.one;
			// OnClickNext removes this handler again, so it fires once per shown step.
			UIEventListener.Get(gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickNext);
		}
	}
	public void HideUserGuide()
	{
		this.UIRoot.SetActive(false);
		if (this.mParent != null)
		{
			this.mParent.SetActive(false);
		}
		if (this.mMask != null)
		{
			this.mMask.SetActive(false);
		}
		if (this.mArrow != null)
		{
			this.mArrow.SetActive(false);
			this.mClick.SetActive(false);
			this.mCicle.SetActive(false);
			// ShowUserGuide moved the markers under anchor nodes, and here they return under
			// mContent.
			this.mArrow.transform.parent = this.mContent;
			this.mClick.transform.parent = this.mContent;
			this.mCicle.transform.parent = this.mContent;
		}
	}
	/// <summary>
	/// Both are set in ShowUserGuide for the highlighted object and read in OnClickNext.
	/// </summary>
	private bool haveUIWidget = false;
	private int UIWidgetOld = 0;
	private void OnClickNext(GameObject go)
	{
		this.mArrow.SetActive(false);
		this.mCicle.SetActive(false);
		this.mParent.SetActive(false);
		if (go.GetComponent<UIWidget>() != null)
		{
			if (this.haveUIWidget)
			{
				go.GetComponent<UIWidget>().depth = this.UIWidgetOld;
			}
			else
			{
				UnityEngine.Object.Destroy(go.GetComponent<UIWidget>());
			}
		}
		// The handler is removed, and the target goes back to its saved parent, its position and
		// the UI layer, only when both references exist.
		if (this.mOldParent != null && this.mClickUI != null)
		{
			UIEventListener.Get(go).onClick -= new UIEventListener.VoidDelegate(this.OnClickNext);
			this.mClickUI.transform.parent = this.mOldParent;
			this.mClickUI.transform.localPosition = this.mClickOldPos;
			this.SetLayer(this.mClickUI, "UI");
			Debug.LogError("resume parent");
		}
		if (this.mScrollView != null)
		{
			this.mScrollView.GetComponent<UIPanel>().sortingOrder = this.mScrollViewOrder;
			this.mScrollView.enabled = true;
			this.mScrollView = null;
		}
		this.mClickUI = null;
		// For sendOver steps the current key is reported finished before the controller is asked
		// to move on after clickDelay.
		if (this.mData.sendOver)
		{
			UserGuideController.getInstance().CurrentKeyOver();
		}
		UserGuideController.getInstance().TakeNextStep(this.mData.clickDelay);
	}
	/// <summary>
	/// The scroll view that holds obj or one of its parents; ShowUserGuide passes the target's old
	/// parent, as the target itself has already moved under the guide.
	/// </summary>
	private UIScrollView FindParentScrollViewView(GameObject obj)
	{
		for (Transform parent = obj.transform; parent != null; parent = parent.parent)
		{
			if (parent.GetComponent<UIScrollView>() != null)
			{
				return parent.GetComponent<UIScrollView>();
			}
		}
		return null;
	}
	private void SetLayer(GameObject go, string layerName)
	{
		// The object is deactivated while its layer changes and reactivated only if it was active,
		// so inactive objects stay inactive. Each child goes through the same recursive call.
		bool flag = false;
		if (go.activeSelf)
		{
			go.SetActive(false);
			flag = true;
		}
		int layer = LayerMask.NameToLayer(layerName);
		Transform transform = go.transform;
		go.layer = layer;
		if (transform.childCount > 0)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				this.SetLayer(transform.GetChild(i).gameObject, layerName);
			}
		}
		if (flag)
		{
			go.SetActive(true);
		}
	}
	private Transform GetParentByAnchor(string anchor)
	{
		// Returns null when no such child exists; for example, anchor "LT" looks up content/LT.
		return this.transform.FindChild("content/" + anchor);
	}
	public override void Destroy()
	{
		this.RemoveListener();
		base.Destroy();
	}
}
public class UserGuideMono : IMonoBase
{
	/// <summary>
	/// Multicast delegate: each SetDelegate adds one call per frame. A callback added twice runs
	/// twice and needs two DelDelegate calls to remove.
	/// </summary>
	public IMonoBase.VoidDelegate mUpdateDelegate;
	public void SetDelegate(IMonoBase.VoidDelegate callback)
	{
		this.mUpdateDelegate += callback;
	}
	public void DelDelegate(IMonoBase.VoidDelegate callback)
	{
		this.mUpdateDelegate -= callback;
	}
	public override void Update()
	{
		if (this.mUpdateDelegate != null)
		{
			// Callbacks run before the base Update.
			this.mUpdateDelegate();
		}
		base.Update();
	}
}
