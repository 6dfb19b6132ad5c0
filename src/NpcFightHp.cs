using UnityEngine;

/// <summary>
/// The hp bar over a fighter (force/model/hp): a bar filled by the share of hp left and the
/// fighter's name. Kind 0 is the player's side, 1 a monster, 2 a boss.
/// </summary>
public class NpcFightHp : MonoBehaviour
{
	private static readonly string[] BarSprites = { "hp_green", "hp_red", "hp_boss" };

	private UISprite mBar;
	private int mMaxHp = 1;
	private int mHp = 1;

	public void Init(int kind, int maxHp, string name)
	{
		mBar = transform.FindChild("bar").GetComponent<UISprite>();
		mBar.spriteName = BarSprites[kind];
		transform.FindChild("name").GetComponent<UILabel>().text = name;
		mMaxHp = Mathf.Max(1, maxHp);
		mHp = maxHp;
		mBar.fillAmount = 1f;
	}

	/// <summary>hp is the change: negative for a hit.</summary>
	public void ChangeHp(int hp)
	{
		mHp = System.Math.Min(System.Math.Max(mHp + hp, 0), mMaxHp);
		mBar.fillAmount = (float)mHp / mMaxHp;
	}

	public void Relive()
	{
		mHp = mMaxHp;
		mBar.fillAmount = 1f;
	}
}
