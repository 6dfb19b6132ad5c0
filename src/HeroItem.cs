using UnityEngine;

/// <summary>
/// A hero slot of the fight HUD: the hero's icon, an hp bar kept from the changes the fight reports,
/// and the overlay shown while a hero switch cools down. A click on it switches to its hero.
/// </summary>
public class HeroItem
{
	private GameObject mRoot;
	private AsynTexture mIcon;
	private UISprite mHp;
	private GameObject mCD;

	private int mId = -1;
	private int mCurrentHp = 0;
	private int mMaxHp = 1;

	public static HeroItem CreateHero(GameObject go)
	{
		HeroItem item = new HeroItem();
		item.mRoot = go;
		item.mIcon = go.transform.FindChild("icon").GetComponent<AsynTexture>();
		item.mHp = go.transform.FindChild("hp").GetComponent<UISprite>();
		item.mCD = go.transform.FindChild("cd").gameObject;
		UIEventListener.Get(go).onClick = item.OnClick;
		item.Clear();
		return item;
	}

	/// <summary>The slot is emptied and hidden.</summary>
	public void Clear()
	{
		mId = -1;
		mIcon.ClearData();
		mCD.SetActive(false);
		SetActive(false);
	}

	/// <summary>heroId is not kept: nothing asks a slot for it.</summary>
	public void InitData(int id, int heroId, string icon, int currentHp, int maxHp)
	{
		mId = id;
		mCurrentHp = currentHp;
		mMaxHp = maxHp;
		mIcon.SetData(icon, Vector3.one);
		OnUpdate();
	}

	/// <summary>The HUD ignores the hero in control, a dead one and the companion.</summary>
	private void OnClick(GameObject go)
	{
		FightHeroController.getInstance().ChangeHero(mId);
	}

	public void SetActive(bool active)
	{
		mRoot.SetActive(active);
	}

	public bool GetActive()
	{
		return mRoot.activeSelf;
	}

	/// <summary>The bar follows the hp.</summary>
	public void OnUpdate()
	{
		mHp.fillAmount = (float)mCurrentHp / (float)mMaxHp;
	}

	public void SetCD(bool cd)
	{
		mCD.SetActive(cd);
	}

	/// <summary>hp is the change: negative for a hit, positive for a heal; kept within 0 and max.</summary>
	public void ChangeHp(int hp)
	{
		mCurrentHp += hp;
		if (mCurrentHp > mMaxHp) {
			mCurrentHp = mMaxHp;
		} else if (mCurrentHp < 0) {
			mCurrentHp = 0;
		}
	}

	public void Relive()
	{
		mCurrentHp = mMaxHp;
		OnUpdate();
	}
}
