using UnityEngine;

/// <summary>
/// The gem chooser of the equipment info page: lists the free gems; choosing one sets it in the
/// equipment given with SetData and sends "Event_ChooseGem".
/// </summary>
public class ChooseGemController : IController
{
	private static ChooseGemController _self = null;
	private ItemObject mEquipment;

	private ChooseGemController()
	{
	}

	public static ChooseGemController getInstance()
	{
		if (_self == null)
		{
			_self = new ChooseGemController();
		}
		return _self;
	}

	public override int GetAnchor()
	{
		return 4;
	}

	public override bool GetPop()
	{
		return true;
	}

	public override int GetPopEffect()
	{
		return 1;
	}

	public override string GetUIPath()
	{
		return "force/ui/growupui/choosegemui";
	}

	public void SetData(ItemObject equipment)
	{
		mEquipment = equipment;
	}

	public ItemObject GetEquipment()
	{
		return mEquipment;
	}

	public void Init()
	{
		if (GetUIInited)
		{
			return;
		}
		base.InitUI(new UIChooseGem());
	}

	/// <summary>Sets the gem, closes the chooser and tells the equipment page.</summary>
	public void ChooseGem(ItemObject gem)
	{
		ServiceManager.ServiceScene.GetMainRole().InlayGem(mEquipment, gem);
		UIManager.CloseUI(GetUIPath());
		IClientEventManager.ClientDispatcher.DispatchEvent("Event_ChooseGem", gem.id);
	}
}
