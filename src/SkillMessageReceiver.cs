/*
 * Forwards trigger enter and exit events from colliders tagged "role" or "npc" to two int
 * callbacks, passing an id parsed from the other object's name. OnDestroy clears both callbacks.
 */
using UnityEngine;

public class SkillMessageReceiver : MonoBehaviour {

    public IntDelegate mTriggerEnter;
    IntDelegate mTriggerExit;

	public void SetCallBack(IntDelegate callback1, IntDelegate callback2) {
		mTriggerEnter = callback1; 
		mTriggerExit = callback2;
	}

	void Start () {

	}

	private void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "role" || other.gameObject.tag == "npc") {
			if (mTriggerEnter != null) {
				mTriggerEnter(GetId(other.gameObject.name));
			}
		}
	}

	private void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "role" || other.gameObject.tag == "npc") {
			if (mTriggerExit != null) {
				mTriggerExit(GetId(other.gameObject.name));
			}
		}
	}

	/// <summary>
	/// "npc_12" gives 12, and so does "npc_12_a". A name with no underscore gives -1, and "npc_a"
	/// makes int.Parse throw.
	/// </summary>
	int GetId(string name) {
		if (name.Contains("_")) {
			return int.Parse(name.Split('_')[1]);
		}
		return -1; 
	}

	void OnDestroy() {
		mTriggerEnter = null;
		mTriggerExit = null;
	}
}
