/*
 * Hero version of IFightModel. After the base Init, it sets the controller's attack and hit sounds
 * from hero config.
 */
using UnityEngine;

public class RoleFightModel : IFightModel {

	public RoleFightModel():base(){

	}

	public override void Init(){

		base.Init();

        HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(heroId);
        mController.SetSound(heroData.attacksound1, heroData.attacksound2, heroData.attacksound3, heroData.beattacksound);
    }

}
