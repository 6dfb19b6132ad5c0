using UnityEngine;

/// <summary>
/// The stage list of the fight button. The stages of chapter 1 on are listed in order up to the
/// first one not yet won (chapter 0 is the guide's); each shows its name and the stars it was won
/// with, and its click starts it.
/// </summary>
public class UICarbon : UITop
{
	private Transform mGrid;
	private GameObject mItem;

	public override void OnInit()
	{
		base.OnInit();
		mGrid = transform.FindChild("content/CC/grid");
		mItem = transform.FindChild("content/CC/item").gameObject;
		RoleObject role = ServiceManager.ServiceScene.GetMainRole();
		MissionTable table = ConfigManager.Instance.MissionConfigClass;
		int index = 0;
		for (int chapter = 1; table.GetMissionData(chapter) != null; chapter++) {
			for (int section = 1; table.GetSubMissionData(chapter, section) != null; section++) {
				int star = role.GetMissionStar(0, chapter, section);
				AddStage(index++, chapter, section, star);
				if (star < 0) {
					return;
				}
			}
		}
	}

	private void AddStage(int index, int chapter, int section, int star)
	{
		SubMissionData data = ConfigManager.Instance.MissionConfigClass.GetSubMissionData(chapter, section);
		GameObject go = GameObjectTool.Instantiate(mItem);
		go.name = chapter + "-" + section;
		go.transform.parent = mGrid;
		go.transform.localPosition = new Vector3(0, -100 * index, 0);
		go.SetActive(true);
		go.transform.FindChild("Label").GetComponent<UILabel>().text = chapter + "-" + section + " " + data.name;
		go.transform.FindChild("star").GetComponent<UILabel>().text = star < 0 ? string.Empty : star.ToString();
		UIEventListener.Get(go).onClick = OnClickStage;
	}

	private void OnClickStage(GameObject go)
	{
		string[] keys = go.name.Split('-');
		CarbonController.getInstance().StartFight(int.Parse(keys[0]), int.Parse(keys[1]));
	}
}
