using UnityEngine;

/// <summary>
/// A hero standing on the main city stage: PlayPose strikes its pose, which lasts PoseTime seconds
/// of game time; GetPlayPosing tells whether it still does.
/// </summary>
public class TeamRolePose : MonoBehaviour
{
    private const float PoseTime = 1.5f;
    private float mPoseLeft;

    public bool GetPlayPosing()
    {
        return mPoseLeft > 0;
    }

    public void PlayPose()
    {
        mPoseLeft = PoseTime;
    }

    private void Update()
    {
        if (mPoseLeft > 0)
        {
            mPoseLeft -= Time.deltaTime;
        }
    }
}
