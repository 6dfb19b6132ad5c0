/*
 * Singleton controller for the upgrade reward popup, which keeps a first-in, first-out queue of
 * pending Openmode entries. SetOpentype appends an entry and GetOpenmode removes and returns the
 * oldest one, or null when the queue is empty. CloseRewardUI closes the popup and, while entries
 * remain, reopens it through InitUI after 0.3 seconds so the next entry can be taken.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpGradeRewardController : IController {

	private List<Openmode> mOpenModes;

	private UpGradeRewardController()
	{
		mOpenModes = new List<Openmode>();
		
	}

	private static UpGradeRewardController _self = null;
	public static UpGradeRewardController getInstance()
	{	
		if (_self == null) 
		{
			_self = new UpGradeRewardController ();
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
		return 1;
	}
	
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	
	public override string GetUIPath ()
	{
		return "force/ui/growupui/upgradereward";
	}

	public void InitUI()
	{
		
		if (GetUIInited) {
			return;
		}

		UIUpGradeReward UpgradeReward = new UIUpGradeReward ();
		base.InitUI (UpgradeReward);
	}

	public void SetOpentype(int _type,int _level,int _id)
	{
		Openmode mode = new Openmode ();
		mode.mType = _type;
		mode.mlevel = _level;
		mode.id = _id;
		// Only one type 2 entry may wait in the queue at a time. A new type 2 request is dropped
		// while an earlier one is still queued, and other types are never deduplicated.
		if (mode.mType == 2) {
			for (int i = 0 ;i < mOpenModes.Count ;i ++) {
				if (mOpenModes[i].mType == 2) {
					return;
				}
			}
		}
		Debug.Log("mOpenModes:"+mOpenModes.Count);
		mOpenModes.Add (mode);
	}

	public Openmode GetOpenmode()
	{
		if (mOpenModes.Count > 0) {
			Openmode mode = mOpenModes[0];
			mOpenModes.RemoveAt(0);
			return mode;
		}
		return null;
	}
	public override void DestroyUI()
	{
		base.DestroyUI ();
	}

	public void CloseRewardUI()
	{
		UIManager.CloseUI ("force/ui/growupui/upgradereward");
		if (mOpenModes.Count > 0) {
			SceneScriptManager.DelayCall(0.3f,InitUI);
		}
	}
}

/// <summary>
/// Plain record of type, level and id for one queued reward.
/// </summary>
public class Openmode
{
	public int mType;
	public int mlevel;
	public int id;
}
