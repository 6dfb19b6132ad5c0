using UnityEngine;

/// <summary>
/// The move stick on "InputManager" under the UI camera's parent. While it is held after a drag, the
/// controlled hero is sent a move every frame in the direction from where the press began to the
/// touch (screen x to world x, screen y to world z), so its speed builds up; the release stops it.
/// While paused (the guide's info popups) it sends nothing.
/// </summary>
public class JoyStick : MonoBehaviour
{
	private bool mPause = false;
	private bool mDown = false;
	private Vector3 mStartPos;
	private Vector3 mDir = Vector3.zero;

	void OnPress(bool pressed)
	{
		if (pressed) {
			mDown = true;
			mStartPos = Input.mousePosition;
			mDir = Vector3.zero;
		} else {
			Release();
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (!mDown) {
			return;
		}
		Vector3 offset = Input.mousePosition - mStartPos;
		mDir = new Vector3(offset.x, 0, offset.y).normalized;
		Move();
	}

	void Update()
	{
		if (mDown) {
			Move();
		}
	}

	private void Move()
	{
		if (mPause || mDir == Vector3.zero) {
			return;
		}
		CommandManager.GetInstance().SetJoyStickDown(true);
		CommandManager.GetInstance().SendCommand(Command.CMD_Move, mDir);
	}

	private void Release()
	{
		mDown = false;
		mDir = Vector3.zero;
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
