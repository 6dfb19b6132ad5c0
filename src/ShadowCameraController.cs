using UnityEngine;

/// <summary>
/// The camera that draws the shadows, on the stage scene's "ShadowCamera": it stays at its offset
/// above the target it follows.
/// </summary>
public class ShadowCameraController : MonoBehaviour
{
	public static ShadowCameraController Instance;

	public Vector3 offset = new Vector3(0f, 10f, 0f);

	private Transform mTarget;

	void Awake()
	{
		Instance = this;
	}

	public void SetTarget(Transform target)
	{
		mTarget = target;
	}

	void LateUpdate()
	{
		if (mTarget != null)
		{
			transform.position = mTarget.position + offset;
		}
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
