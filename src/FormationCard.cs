using UnityEngine;

/// <summary>
/// What the formation list's hero, baby and partner cards share: stars up to the quality, the
/// frame by quality and the model picture.
/// </summary>
public static class FormationCard
{
	public static void SetCard(Transform card, int quality, string modelicon)
	{
		for (int i = 1; i <= 6; i++)
		{
			card.FindChild("stars/" + i).gameObject.SetActive(quality >= i);
		}
		Transform frame = card.FindChild("bg");
		frame.FindChild("top/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(quality);
		frame.FindChild("top/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(quality);
		frame.FindChild("btm/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(quality);
		frame.FindChild("btm/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(quality);
		frame.FindChild("centre").GetComponent<UISprite>().spriteName = LHelp.GetQualityCentreSpriteName(quality);
		card.FindChild("pic").GetComponent<AsynTexture>().SetData(modelicon, Vector3.one);
	}
}
