using System.Collections;
using UnityEngine;

/// <summary>
/// What the formation list's hero, baby and partner cards share: stars up to the quality, the
/// frame by quality, the model picture, and the "btn" button, which runs FormationEvent and whose
/// answer to the page is "SetHeroPosition" with [slot, what was put there].
/// </summary>
public abstract class FormationCard : UIDragItem
{
	protected GameObject mFormationBtn;

	protected void SetCard(int quality, string modelicon)
	{
		for (int i = 1; i <= 6; i++)
		{
			ds.FindChild("stars/" + i).gameObject.SetActive(quality >= i);
		}
		Transform frame = ds.FindChild("bg");
		frame.FindChild("top/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(quality);
		frame.FindChild("top/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(quality);
		frame.FindChild("btm/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(quality);
		frame.FindChild("btm/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(quality);
		frame.FindChild("centre").GetComponent<UISprite>().spriteName = LHelp.GetQualityCentreSpriteName(quality);
		ds.FindChild("pic").GetComponent<AsynTexture>().SetData(modelicon, Vector3.one);
		mFormationBtn = ds.FindChild("btn").gameObject;
		UIEventListener.Get(mFormationBtn).onClick = FormationEvent;
	}

	protected abstract void FormationEvent(GameObject go);

	/// <summary>Puts the hero or baby in the slot picked and saves it.</summary>
	protected static void SetHeroPosition(NpcObject npc)
	{
		int position = TeamFormationController.getInstance().GetPreItem().Position;
		ServiceManager.ServiceScene.GetMainRole().SetHeroFormation(npc, position);
		DispatchPosition(position, npc);
	}

	protected static void DispatchPosition(int position, object data)
	{
		ArrayList args = new ArrayList();
		args.Add(position);
		args.Add(data);
		TeamFormationController.getInstance().DispatchEvent("SetHeroPosition", args);
	}

	public override void OnDestroy()
	{
		if (isSpawn)
		{
			UIEventListener.Get(mFormationBtn).onClick = null;
			mFormationBtn = null;
		}
		base.OnDestroy();
	}
}
