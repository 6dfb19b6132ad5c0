using UnityEngine;

/// <summary>
/// The fight camera, on the stage scene's "Main Camera": it keeps its offset from the target it
/// follows, shakes on heavy hits and moves in closer for a moment when a skill is shown.
/// </summary>
public class CameraController : MonoBehaviour
{
	public static CameraController Instance;

	public Vector3 offset = new Vector3(0f, 9f, -7f);

	private Transform mTarget;
	private float mShakeTime;
	private float mShakeAmount;
	private float mPreviewTime;

	void Awake()
	{
		Instance = this;
	}

	public void SetTarget(Transform target)
	{
		mTarget = target;
	}

	/// <summary>Shakes for time seconds, up to a tenth of amount units off its place.</summary>
	public void Shake(string name, float time, float amount)
	{
		mShakeTime = time;
		mShakeAmount = amount * 0.1f;
	}

	/// <summary>Halves the distance to the target for a second.</summary>
	public void PreviewSkillCamera(int type)
	{
		mPreviewTime = 1f;
	}

	void LateUpdate()
	{
		if (mTarget == null)
		{
			return;
		}
		Vector3 pos = mTarget.position + (mPreviewTime > 0f ? offset * 0.5f : offset);
		if (mPreviewTime > 0f)
		{
			mPreviewTime -= Time.deltaTime;
		}
		if (mShakeTime > 0f)
		{
			mShakeTime -= Time.deltaTime;
			pos += new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * mShakeAmount;
		}
		transform.position = pos;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
