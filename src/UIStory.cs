/*
 * Plays the story entries configured for the id held by StoryController. After a 0.8 delay it
 * shows the first entry's name and icon, with its text typed out by one StoryMono that is
 * registered with SceneScriptManager and reused. A Next click while text is still typing shows it
 * in full; once it is all shown, a click advances mIndex. Past the last entry the top and bottom
 * tweens reverse and, after another 0.8 delay, the mono is unregistered and the UI closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIStory : UIBase {

    private GameObject mTop;
    private GameObject mBottom;
    private GameObject mContent;
    private UILabel mText;
    private UILabel mName;
    private AsynTexture mTexture;
    private GameObject mNext;

    private int mId;
    private int mIndex = 0;

    private List<StoryData> mStoryList;
    private StoryMono mStoryMono;
    private bool mAllShowed = false;

    public override void OnInit()
    {
        base.OnInit();
        Init();
    }

    private void Init()
    {
        mTop = transform.FindChild("content/CT/top").gameObject;
        mBottom = transform.FindChild("content/CB/bottom").gameObject;
        mContent = transform.FindChild("content/CB/content").gameObject;

        mText = transform.FindChild("content/CB/content/Label").GetComponent<UILabel>();
        mName = transform.FindChild("content/CB/content/Name").GetComponent<UILabel>();
        mTexture = transform.FindChild("content/CB/content/Texture").GetComponent<AsynTexture>();
        
        mNext = transform.FindChild("content/CB/content/Next").gameObject;

        mId = StoryController.getInstance().GetStoryId();
        mStoryList = ConfigManager.Instance.StoryConfigClass.GetStory(mId);
        CSharpEnumerator.Instance.YieldReturn(0.8f,DelayShowContent);

        RisEventListener();
    }

    private void DelayShowContent()
    {
        // Unity's destroyed-object comparison makes this null check skip the delayed call once the
        // view is gone.
        if (mContent != null)
        {
            mContent.SetActive(true);
            ShowText();
        }
    }

    private void ShowText()
    {
        mAllShowed = false;
        // Reached when every entry has been shown; an empty list ends here on the first call.
        if (mStoryList.Count <= mIndex)
        {
            mContent.SetActive(false);
            mTop.GetComponent<TweenPosition>().PlayReverse();
            mBottom.GetComponent<TweenPosition>().PlayReverse(); 
            
            CSharpEnumerator.Instance.YieldReturn(0.8f,DelayClose);
            return;
        }

        // Reset before SetData clears the previous entry's time and index, so each entry types
        // from its first character.
        if (mStoryMono == null)
        {
            mStoryMono = new StoryMono();
            mStoryMono.ClassName = "StoryMono";
            SceneScriptManager.Reg(mStoryMono);
        }
        else
        {
            mStoryMono.Reset();
        }

        mName.text = mStoryList[mIndex].name;
        mStoryMono.SetData(mText, mStoryList[mIndex].text, AllShowCallBack);
        mTexture.ClearData();
        mTexture.SetData(mStoryList[mIndex].icon,Vector3.one);
    }

    private void DelayClose()
    {
        if (mContent != null)
        {
            mContent.SetActive(true);
            // This is where the mono registered in ShowText is unregistered; Destroy only drops
            // the reference.
            SceneScriptManager.UnReg(mStoryMono);
            UIManager.CloseUI("force/ui/storyui/storyui");
        }
    }

    private void AllShowCallBack()
    {
        mAllShowed = true;
    } 

    private void RisEventListener()
    {
        UIEventListener.Get(mNext).onClick = OnClickNext;
    }

    private void RemoveListener()
    {
        UIEventListener.Get(mNext).onClick = null;
    }

    private void OnClickNext(GameObject go)
    {
        // mAllShowed is set here because ShowComplete stops the typing without invoking
        // AllShowCallBack.
        if (!mAllShowed)
        {
            mStoryMono.ShowComplete();
            mAllShowed = true;
            return;
        }
        mIndex++;
        ShowText();
    }

    public override void Destroy()
    {
        base.Destroy();
        RemoveListener();
        mStoryMono = null;
    }
}
