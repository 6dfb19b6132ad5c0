// Temporary: declarations owned by branches i7, i10 and i11; deleted when those branches are merged.
using UnityEngine;

public class JoyStick : MonoBehaviour
{
	public void SetPause() { }
	public void SetResume() { }
}

public class FightManager
{
	static FightManager _self = new FightManager();
	public static FightManager GetInstance() { return _self; }
	public void SetCarbon(int type, int chapter, int section) { }
	public IFightModel GetMainHero() { return null; }
	public IFightModel GetMainBoss() { return null; }
	public IFightModel GetBaby() { return null; }
	public void SetFightStart(bool start) { }
	public bool GetFightStart() { return false; }
	public void SetPve(bool pve) { }
	public void UserGuideShowBaby() { }
}

public class IFightModel
{
	public int maxHp;
	public int attack;
	public int currentHp;
	public RoleController mController;
	public virtual GameObject GetModel() { return null; }
	public void AddHp(int hp, bool flag) { }
}

public class RoleController : MonoBehaviour
{
	public int GetState() { return 0; }
	public void SetCommandNone() { }
}

public class RoleManager
{
	public static RoleManager Instance;
	public void SetEnemeyStop() { }
	public void ResumeEnemy() { }
}

public class CameraController
{
	public static CameraController Instance;
	public void SetTarget(Transform target) { }
}

public class ShadowCameraController
{
	public static ShadowCameraController Instance;
	public void SetTarget(Transform target) { }
}

public class EnemyWaveManager
{
	public static EnemyWaveManager GetInstance() { return null; }
	public int GetCurrentWave() { return 0; }
	public void NextWave() { }
}

public class FightSkillManager
{
	public static FightSkillManager GetInstance() { return null; }
	public void PlayEffect(Vector3 pos, Transform parent, string path) { }
}

public class FightHeroController
{
	public static FightHeroController getInstance() { return null; }
	public void ShowFirstAttack() { }
	public void ShowFirstSkill() { }
	public void ShowFirstChange() { }
	public void ShowFirstChangeHide() { }
	public void ShowFirstKill() { }
	public void ShowFirstMagic() { }
	public void ShowFirstHp() { }
	public void ShowFirstBaby() { }
}

public class FightSkillController
{
	public static FightSkillController getInstance() { return null; }
	public void SetPause(bool pause) { }
}

public class FightBossController
{
	public static FightBossController getInstance() { return null; }
	public void InitUI() { }
}

public class NovicePackageController
{
	public static NovicePackageController getInstance() { return null; }
	public void InitUI() { }
}
