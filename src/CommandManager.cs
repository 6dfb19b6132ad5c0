/*
 * Lazily created single instance that holds the main player's RoleController and the joystick and
 * attack-button flags, and passes commands on to that role. Sends are dropped while no role is
 * set, and UnLoad clears the role and both flags.
 */
using UnityEngine;

public class CommandManager
{
    private RoleController mRoleController;
    private bool mJoyStickDown = false;
    private bool mAttackPressed = false;

    private static CommandManager _self = null;

    /// <summary>
    /// The instance is created on the first call and reused after that.
    /// </summary>
    public static CommandManager GetInstance()
    {
        if(_self != null)
        {
            return _self;
        }
        _self = new CommandManager();
        return _self;
    }

    public void SetJoyStickDown(bool down)
    {
        mJoyStickDown = down;
    }

    public bool GetJoyStickDown()
    {
        return mJoyStickDown;
    }

    public void SetAttackPressed(bool press)
    {
        mAttackPressed = press;
    }

    public bool GetAttackPressed()
    {
        return mAttackPressed;
    }

    public void SetRole(GameObject role)
    {
        // Stores whatever RoleController the object carries; if it has none, the field is null and
        // every send is dropped.
        mRoleController = role.GetComponent<RoleController>();
    }

    public RoleController GetMainRoleController()
    {
        return mRoleController;
    }

    public void SendCommand(int cmd)
    {
        if(mRoleController!=null)
        mRoleController.SendCommand(cmd);
    }

    public void SendCommand(int cmd,int param)
    {
        if(mRoleController!=null)
        mRoleController.SendCommand(cmd, param);
    }
    public void SendCommand(int cmd,Vector3 vec)
    {
        if(mRoleController!=null)
        mRoleController.SendCommand(cmd, vec);
    }
    public void ResetCommand()
    {
        if(mRoleController != null)
        mRoleController.SetCommandNone();
    }

    public void UnLoad()
    {
        mRoleController=null;
        mJoyStickDown = false;
        mAttackPressed = false;
    }
}
