using UnityEngine;

/// <summary>
/// The story dialogue: SetStoryId names the story and what runs after it, InitUI opens it. The
/// screen closes itself after its last line; the callback runs once the screen is destroyed.
/// </summary>
public class StoryController : IController
{
	private static StoryController _self = null;
	private int mStoryId;
	private VoidDelegate mCallBack;

	private StoryController()
	{
	}

	public static StoryController getInstance()
	{
		if (_self == null)
		{
			_self = new StoryController();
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
		return 0;
	}

	public override string GetUIPath()
	{
		return "force/ui/storyui/storyui";
	}

	public void SetStoryId(int id, VoidDelegate callBack)
	{
		mStoryId = id;
		mCallBack = callBack;
	}

	public int GetStoryId()
	{
		return mStoryId;
	}

	public void InitUI()
	{
		if (GetUIInited)
		{
			return;
		}
		base.InitUI(new UIStory());
	}

	/// <summary>Forgets the callback before running it, so that it may start the next story.</summary>
	public override void DestroyUI()
	{
		if (!GetUIInited)
		{
			return;
		}
		base.DestroyUI();
		VoidDelegate callBack = mCallBack;
		mCallBack = null;
		if (callBack != null)
		{
			callBack();
		}
	}
}
