/*
 * Hitbox relay: when a collider tagged role or npc from the other side enters, its id is pushed
 * into mSelf's DamageController, unless that role is dead. Start caches mSelf's tag,
 * RoleController and DamageController, so mSelf must be assigned before Start runs.
 */
using System;
using UnityEngine;

public class MessageReceiver : MonoBehaviour
{
	public Transform mSelf;
	private RoleController mSelfController;
	private DamageController mSelfDamage;
	private string mTag = "role";

	void Start()
	{
		// mTag starts as "role" and is replaced by mSelf's tag here.
		mTag = mSelf.tag;
		mSelfController = mSelf.GetComponent<RoleController>();
		mSelfDamage = mSelf.GetComponent<DamageController>();
	}



	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "role" || other.gameObject.tag == "npc")
		{
			// A tag equal to mSelf's means the same side, so the contact is ignored.
			if(other.gameObject.tag == mTag)
			{
				return;
			}
			RoleController rc0 = other.gameObject.GetComponent<RoleController>();
			if(rc0 != null)
			{
				if(rc0.GetState() != Command.CMD_Die)
				mSelfDamage.Push(rc0.GetId());
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "role" || other.gameObject.tag == "npc")
		{
			if(other.gameObject.tag == mTag)
			{
				return;
			}
			RoleController rc0 = other.gameObject.GetComponent<RoleController>();
			if(rc0 != null)
			{
			}
		}
	}

	private string GetCamp(string name)
	{
		if(name.Contains("_"))
		{
			return name.Split("_"[0])[0];
		}
		return string.Empty;
	}

	private void OnDestroy()
	{
		mSelfController = null;
		mSelf = null;
		mSelfDamage = null;
	}
}
