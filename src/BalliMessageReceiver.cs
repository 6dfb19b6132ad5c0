/*
 * Passes trigger contacts of this object to callbacks: a collider tagged role or npc calls the
 * enter or exit callback with an id parsed from that object's name, and touching a wall destroys
 * this object.
 */
using System;
using UnityEngine;

public class BalliMessageReceiver : MonoBehaviour
{
	public IntDelegate mTriggerEnter;
	private IntDelegate mTriggerExit;

	public void SetCallBack(IntDelegate callback1, IntDelegate callback2)
	{
		mTriggerEnter = callback1;
		mTriggerExit = callback2;
	}

	void Start()
	{
		
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "role" || other.gameObject.tag == "npc")
		{
			if(mTriggerEnter != null)
			{
				mTriggerEnter(GetId(other.gameObject.name));
			}
		}
		else if(other.gameObject.tag == "wall")
		{
			Destroy(this.gameObject);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "role" || other.gameObject.tag == "npc")
		{
			if(mTriggerExit != null)
			{
				mTriggerExit(GetId(other.gameObject.name));
			}
		}
	}

	/// <summary>
	/// The id is the text after the first underscore, so a name like "enemy_12" gives 12; a name
	/// with no underscore gives -1, and a non-numeric part makes int.Parse throw.
	/// </summary>
	private int GetId(string name)
	{
		if(name.Contains("_"))
		{
			return int.Parse(name.Split("_"[0])[1]);
		}
		return -1;
	}

	private void OnDestroy()
	{
		mTriggerEnter = null;
		mTriggerExit = null;
	}
}
