/*
 * Base class for one formation slot: it holds the slot's root object, its Position and its bound
 * data. Init requires root to be set first. It finds the "add", "pic", "bg" and "back" children,
 * then calls the virtual SetData(null), so every subclass starts in its own empty state.
 */
using UnityEngine;

public class FormationItem   {

    public GameObject root;
    public int Position;
    public object data;
    protected AsynTexture mIcon;
    public bool IsShow = false;
    public GameObject addpic;

    protected UISprite mFrame;
    protected UISprite mFrameBack;


    public virtual void Init()
    {
        addpic = root.transform.FindChild("add").gameObject;
        mIcon = root.transform.FindChild("pic").GetComponent<AsynTexture>();
        mFrame = root.transform.FindChild("bg").GetComponent<UISprite>();
        mFrameBack = root.transform.FindChild("back").GetComponent<UISprite>();
        SetData(null);

    }

    public virtual void SetData(object _data)
    {
        // Only the null case is styled here, with quality-1 frame sprites; subclasses style filled
        // slots.
        data = _data;
        if (data == null)
        {
            mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(1);
            mFrameBack.spriteName = LHelp.GetFrameBackSpriteNameByQuality(1);
        }

    }

    public virtual void OnDestroy()
    {
        // Drops the references the slot holds; it does not touch the scene objects themselves.
        root = null;
        mIcon = null;
        data = null;
        mFrame = null;
        mFrameBack = null;
    }
}
