using UnityEngine;

/// <summary>
/// The move stick on "InputManager" under the UI camera's parent. A drag moves the controlled hero
/// in the direction from where the press began to the touch (screen x to world x, screen y to world
/// z); the release stops it. While paused (the guide's info popups) it sends nothing.
/// </summary>
public class JoyStick : MonoBehaviour
{
	private bool mPause = false;
	private bool mDown = false;
	private Vector3 mStartPos;

	void OnPress(bool pressed)
	{
		if (pressed) {
			mDown = true;
			mStartPos = Input.mousePosition;
		} else {
			Release();
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (!mDown || mPause) {
			return;
		}
		Vector3 offset = Input.mousePosition - mStartPos;
		Vector3 dir = new Vector3(offset.x, 0, offset.y);
		if (dir.sqrMagnitude <= 0) {
			return;
		}
		CommandManager.GetInstance().SetJoyStickDown(true);
		CommandManager.GetInstance().SendCommand(Command.CMD_Move, dir.normalized);
	}

	private void Release()
	{
		mDown = false;
		CommandManager.GetInstance().SetJoyStickDown(false);
		CommandManager.GetInstance().SendCommand(Command.CMD_StopMove);
	}

	/// <summary>A held stick is let go, and drags are ignored until SetResume.</summary>
	public void SetPause()
	{
		mPause = true;
		Release();
	}

	public void SetResume()
	{
		mPause = false;
	}
}
