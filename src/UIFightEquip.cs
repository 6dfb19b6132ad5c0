/*
 * Reads the equipment id from FightEquipController, looks it up in the items config and fills the
 * name, attack and icon. The button closes the screen through UIManager by its own UIPath, and
 * Destroy then unhooks the click handler.
 */
using UnityEngine;

/// <summary>
/// Shows the equipment of FightEquipController: its name, icon and attack; the button closes it.
/// </summary>
public class UIFightEquip : UIBase
{
	private UILabel mName;
	private UILabel mAttack;
	private AsynTexture mIcon;
	private GameObject mBtn;

	public override void OnInit()
	{
		base.OnInit();
		mName = transform.FindChild("content/CC/name").GetComponent<UILabel>();
		mAttack = transform.FindChild("content/CC/attack").GetComponent<UILabel>();
		mIcon = transform.FindChild("content/CC/icon").GetComponent<AsynTexture>();
		mBtn = transform.FindChild("content/CC/btn").gameObject;

		// GetData's value is cast to int and used as the equipment id.
		EquitmentData data = ConfigManager.Instance.ItemsConfigClass.GetEquitmentData((int)FightEquipController.getInstance().GetData());
		mName.text = data.name;
		// Only the first base property is shown as the attack, so the config entry needs at least
		// one base property.
		mAttack.text = "+" + data.baseprops[0].PropValue;
		mIcon.SetData(data.icon, Vector3.one);
		// The handler is added with +=, so the matching -= in Destroy removes just this one.
		UIEventListener.Get(mBtn).onClick += OnClickBtn;
	}

	private void OnClickBtn(GameObject go)
	{
		UIManager.CloseUI(UIPath);
	}

	public override void Destroy()
	{
		UIEventListener.Get(mBtn).onClick -= OnClickBtn;
		base.Destroy();
	}
}
