/*
 * Shows short-lived hint labels. Hint and BigHint call Show with a font size and a lifetime, and
 * DelayHint schedules a plain Hint after a delay. Show builds a new hint prefab at the origin of
 * "UI Root", sets its label and schedules its destruction. No reference is kept, so several hints
 * can be on screen together.
 */
using UnityEngine;

/// <summary>
/// Short hint lines over the screen: each shows for a while under "UI Root" and then goes away.
/// </summary>
public class MsgHintController
{
    private const string HintPath = "force/ui/msghintui/msghintui";
    private static MsgHintController _self = null;

    public static MsgHintController getInstance()
    {
        if (_self == null)
        {
            _self = new MsgHintController();
        }
        return _self;
    }

    public void Hint(string text)
    {
        Show(text, 24, 1.5f);
    }

    /// <summary>A larger line that stays longer.</summary>
    public void BigHint(string text)
    {
        Show(text, 36, 3f);
    }

    public void DelayHint(string text, float delay)
    {
        CSharpEnumerator.Instance.YieldReturn(delay, new VoidDelegate(() => Hint(text)));
    }

    private void Show(string text, int fontSize, float seconds)
    {
        GameObject uiRoot = GameObject.Find("UI Root");
        Object prefab = IResManager.Instance.GetRes(HintPath, ComTool.GetABNameByPath(HintPath));
        if (uiRoot == null || prefab == null)
        {
            Debug.LogError("can not show hint:" + text);
            return;
        }
        GameObject go = GameObjectTool.Instantiate(prefab);
        go.transform.parent = uiRoot.transform;
        go.transform.localPosition = Vector3.zero;
        UILabel label = go.transform.FindChild("content/txt").GetComponent<UILabel>();
        label.text = text;
        label.fontSize = fontSize;
        // The closure captures this go, so each hint removes only its own copy once its seconds
        // have passed.
        CSharpEnumerator.Instance.YieldReturn(seconds, new VoidDelegate(() => GameObjectTool.Destroy(go)));
    }
}
