/*
 * Shows a timed skill banner: on init it asks FightSkillController for the skill name, a flag and
 * a model path, then shows either the animated title with a 1.5 second lifetime or a plain label
 * with a 0.6 second lifetime. OnUpdate must be called each frame from outside; it scrolls the
 * background and, once the lifetime has passed, closes this UI and calls ReleaseSkill on the
 * controller.
 */
using UnityEngine;

public class UIFightSkill : UIBase
{
    Transform mBG;
    Transform mModel;
    Transform mName;
    GameObject mAnim;
    UILabel mLabelOcc;

    /// <summary>
    /// Seconds added up since init, compared against mTime.
    /// </summary>
    float mIndex = 0;
    float mTime = 1.5f;

    public override void OnInit()
    {
        base.OnInit();
        InitUI();
    }

    void InitUI()
    {
        mBG = transform.FindChild("content/CC/content/SkillBG");
        mModel = transform.FindChild("content/CC/content/Texture");
        mName = transform.FindChild("content/CC/content/yanleibaofa/wenzi/wenzi/Label");
        mAnim = transform.FindChild("content/CC/content/yanleibaofa").gameObject;
        mLabelOcc = transform.FindChild("content/CC/content/Label1").GetComponent<UILabel>();

        string name = FightSkillController.getInstance().GetSkillName();
        bool isOcc = FightSkillController.getInstance().GetIsOcc();
        if (isOcc)
        {
            mTime = 0.6f;
            mAnim.SetActive(false);
            mLabelOcc.gameObject.SetActive(true);
            mLabelOcc.text = name;
        }
        else
        {
            mTime = 1.5f;
            mAnim.SetActive(true);
            mLabelOcc.gameObject.SetActive(false);
            mName.GetComponent<UILabel>().text = name;
        }

        string path = FightSkillController.getInstance().GetModelPath();
        mModel.GetComponent<AsynTexture>().SetData(path, Vector3.one);
    }

    public void OnUpdate()
    {
        // Until OnInit has run, the Transform fields are still unset.
        if (!Inited)
        {
            return;
        }
        // Moves one unit per call, so the scroll speed follows the frame rate.
        mBG.localPosition += new Vector3(-1f, 0f, 0f);

        mIndex += Time.deltaTime;
        // For example, with mTime 0.6 at 60 frames per second this is reached after about 36
        // frames.
        if (mIndex >= mTime)
        {
            UIManager.CloseUI("force/ui/fightherosui/fightskillui");
            FightSkillController.getInstance().ReleaseSkill();
        }
    }

    public override void Destroy() 
    {
        base.Destroy();
        mBG = null;
        mModel = null;
        mName = null;
    }
}
