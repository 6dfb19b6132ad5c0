// Temporary: declarations owned by branches i7, i10 and i11; deleted when those branches are merged.
using UnityEngine;

public class JoyStick : MonoBehaviour
{
	public void SetPause() { }
	public void SetResume() { }
}

public class FightSkillController
{
	public static FightSkillController getInstance() { return null; }
	public void SetPause(bool pause) { }
}
