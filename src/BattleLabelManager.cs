using UnityEngine;

/// <summary>
/// The numbers that pop up over a fighter when it is hit or healed: one label each, under the UI
/// camera at the fighter's place on the screen, gone after a second.
/// </summary>
public class BattleLabelManager
{
	public static readonly BattleLabelManager Instance = new BattleLabelManager();

	private const string LabelPath = "force/ui/battlelabel/numlabel";
	private Transform mParent;

	/// <summary>Makes the holder of the labels under the UI camera of the stage.</summary>
	public void Init()
	{
		GameObject parent = new GameObject("battlelabel");
		parent.transform.parent = IHelp.GetUICamera().transform;
		parent.transform.localPosition = Vector3.zero;
		parent.transform.localScale = Vector3.one;
		mParent = parent.transform;
	}

	/// <summary>value is the hp change: negative for a hit, positive for healing.</summary>
	public void GetNumLabel(int type, int value, Vector3 world)
	{
		if (mParent == null)
		{
			return;
		}
		GameObject go = GameObjectTool.Instantiate(IResManager.Instance.GetRes(LabelPath, ComTool.GetABNameByPath(LabelPath)));
		go.transform.parent = mParent;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = IHelp.Pos3Dto2D(world);
		UILabel label = go.GetComponent<UILabel>();
		if (type == LabelType.HP)
		{
			label.text = "+" + value;
			label.color = new Color(0f, 1f, 0f, 1f);
		}
		else
		{
			label.text = value.ToString();
			if (type == LabelType.CRIT)
			{
				label.color = new Color(1f, 0.8f, 0f, 1f);
			}
			else if (type == LabelType.ATTACK)
			{
				label.color = new Color(1f, 0f, 0f, 1f);
			}
		}
		SceneScriptManager.DelayCall(1f, delegate { GameObjectTool.Destroy(go); });
	}
}
