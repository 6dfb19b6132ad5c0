/*
 * Resolves melee hits for one role and plays its hit reactions. ReleaseDamageList finds victims
 * inside a distance-and-angle cone in front of this role (enemies when the role type is 0 or 3,
 * otherwise the current main role and the baby) and reports each one by id to the damage callback.
 * SetDamageAction maps an incoming hit type to a reaction command and an iTween knockback. A
 * separate id list is filled by Push and Pull. Awake builds that list and caches the
 * RoleController, which the other members use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DamageController : MonoBehaviour
{
	private IntIntDelegate mDamageCallBack;
	private VoidDelegate mDamageDieCallBack;
	private List<int> mDamageList;
	private RoleController mRoleController;
	/// <summary>
	/// Role kind: 0 and 3 hit enemies and any other value hits the main role and baby; 1 gets a
	/// slightly longer, quicker knockback, and 2 is never moved by a hit.
	/// </summary>
	private int mRoleType = 1;

	public void SetRoleType(int type)
	{
		mRoleType = type;
	}

	public void SetDamageCallBack(IntIntDelegate callBack, VoidDelegate callBack1)
	{
		mDamageCallBack = callBack;
		mDamageDieCallBack = callBack1;
	}

	public void ReleaseDamageList(int type)
	{
		// The cone limits come from RoleManager for this role type.
		float dDisMax = RoleManager.Instance.GetDamageDistance(mRoleType);
		float dAngMax = RoleManager.Instance.GetDamageAngle(mRoleType);
		if(mRoleType == 0 || mRoleType == 3)
		{
			List<RoleController> enemy = RoleManager.Instance.GetEnemys();
			int index = 0;
			for(int i = 0; i < enemy.Count; i++)
			{
				if(enemy[i].GetState() != Command.CMD_Die && enemy[i].gameObject.activeSelf)
				{
					// The direction is flattened to the ground plane before the angle check, but
					// the distance uses full 3D positions. Vector3.Angle is unsigned, so a dAngMax
					// of 60 accepts targets up to 60 degrees on either side of facing.
					Vector3 v0 = enemy[i].transform.localPosition - transform.localPosition;
					v0.y = 0;
					v0.Normalize();
					float dDis = Vector3.Distance(enemy[i].transform.localPosition, transform.localPosition);
					float dAng = Vector3.Angle(v0, transform.forward);
					if(dDis <= dDisMax && dAng <= dAngMax)
					{
						index ++;
						// Every enemy inside the cone is reported, so one release can hit several.
						mDamageCallBack(enemy[i].GetComponent<RoleController>().GetId(), type);
					}
				}
			}
		}
		else
		{
			RoleController main = RoleManager.Instance.GetCurrentMainRole();
			RoleController baby = RoleManager.Instance.GetBaby();
			if(main.GetState() != Command.CMD_Die && main.gameObject.activeSelf)
			{
				Vector3 v0 = main.transform.localPosition - transform.localPosition;
				v0.y = 0;
				v0.Normalize();
				float dDis = Vector3.Distance(main.transform.localPosition, transform.localPosition);
				float dAng = Vector3.Angle(v0, transform.forward);
				if(dDis <= dDisMax && dAng <= dAngMax)
				{
					mDamageCallBack(main.GetComponent<RoleController>().GetId(), type);
				}
			}
			if(baby != null && baby.GetState() != Command.CMD_Die && baby.gameObject.activeSelf)
			{
				Vector3 v0 = baby.transform.localPosition - transform.localPosition;
				v0.y = 0;
				v0.Normalize();
				float dDis = Vector3.Distance(baby.transform.localPosition, transform.localPosition);
				float dAng = Vector3.Angle(v0, transform.forward);
				if(dDis <= dDisMax && dAng <= dAngMax)
				{
					mDamageCallBack(baby.GetComponent<RoleController>().GetId(), type);
				}
			}
		}
	}

	public void Clear()
	{
		mDamageList.Clear();
	}

	public List<int> GetDamageList()
	{
		return mDamageList;
	}

	public void Push(int id)
	{
		// Ids stay unique: a repeated Push is ignored, and Pull of an absent id does nothing.
		if(!mDamageList.Contains(id))
		{
			mDamageList.Add(id);
		}
	}

	public void Pull(int id)
	{
		if(mDamageList.Contains(id))
		{
			mDamageList.Remove(id);
		}
	}

	public void SetDamageDie()
	{
		if(mDamageDieCallBack != null)
		{
			mDamageDieCallBack();
		}
	}

	public void SetDamageAction(int type, Vector3 attVec)
	{
		// Type 1 is a plain hit, 2 a knock-back and 3 a knock-up; role type 2 takes a plain hit
		// for all three, and any other type does nothing.
		switch(type)
		{
		case 1:
			mRoleController.SendCommand(Command.CMD_BeAttack);
			PlayBeAttack(attVec);
			break;
		case 2:
			if(mRoleType == 2)
			{
				mRoleController.SendCommand(Command.CMD_BeAttack);
				PlayBeAttack(attVec);
			}
			else
			{
				PlayBeAttackBack(attVec);
				mRoleController.SendCommand(Command.CMD_BeAttackBack);
			}
			break;
		case 3:
			if(mRoleType == 2)
			{
				mRoleController.SendCommand(Command.CMD_BeAttack);
				PlayBeAttack(attVec);
			}
			else
			{
				PlayBeAttackFly(attVec);
				mRoleController.SendCommand(Command.CMD_BeAttackFly);
			}
			break;
		}
	}

	private void PlayBeAttack(Vector3 attVec)
	{
		// The role turns to face against attVec, so moving back along its forward pushes it along
		// attVec. Role type 1 moves 0.5 units in 0.2 s, other types 0.4 units, and role type 2
		// only turns.
		transform.forward = -attVec;
		float dis = 0.4f;
		float time = 0.2f;
		if(mRoleType == 1)
		{
			dis = 0.5f;
			time = 0.2f;
		}
		Vector3 target = transform.position - dis*transform.forward;
		if(mRoleType != 2)
		{
			iTween.MoveTo(gameObject, iTween.Hash("time", time, "position", target, "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInSine));
		}
	}

	private void PlayBeAttackBack(Vector3 attVec)
	{
		// Knock-back moves 0.9 units over 0.3 s, or 1.0 unit over 0.2 s for role type 1.
		transform.forward = -attVec;
		float dis = 0.9f;
		float time = 0.3f;
		if(mRoleType == 1)
		{
			dis = 1.0f;
			time = 0.2f;
		}
		Vector3 target = transform.position - dis*transform.forward;
		iTween.MoveTo(gameObject, iTween.Hash("time", time, "position", target, "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInSine));
	}

	private void PlayBeAttackFly(Vector3 attVec)
	{
		// Knock-up moves furthest: 2.5 units over 0.4 s, or 2.6 units over 0.2 s for role type 1.
		transform.forward = -attVec;
		float dis = 2.5f;
		float time = 0.4f;
		if(mRoleType == 1)
		{
			dis = 2.6f;
			time = 0.2f;
		}
		Vector3 target = transform.position - dis*transform.forward;
		iTween.MoveTo(gameObject, iTween.Hash("time", time, "position", target, "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInSine));
	}

	private void Awake()
	{
		mDamageList = new List<int>();
		mRoleController = GetComponent<RoleController>();
	}

	private void Update()
	{
		
	}

	private void OnDestroy()
	{
		mDamageCallBack = null;
		mDamageDieCallBack = null;
		mRoleController = null;
	}
}
