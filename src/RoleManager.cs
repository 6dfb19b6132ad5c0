using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fight's role registry: the player's side (heroes and the companion), the hero now under
/// control, and the living enemies, with the distance and cone each role type hits in.
/// </summary>
public class RoleManager
{
	public static readonly RoleManager Instance = new RoleManager();

	private readonly List<RoleController> mMainRoles = new List<RoleController>();
	private readonly List<RoleController> mEnemys = new List<RoleController>();
	private RoleController mMainRole;

	/// <summary>
	/// Roles of an earlier fight are gone with its scene; they are dropped as the new fight adds
	/// its own (the enemies as GetEnemys reads them).
	/// </summary>
	public void AddMainRole(RoleController role)
	{
		mMainRoles.RemoveAll(r => r == null);
		if (!mMainRoles.Contains(role))
		{
			mMainRoles.Add(role);
		}
	}

	public void SetMainRole(RoleController role)
	{
		mMainRole = role;
	}

	public RoleController GetCurrentMainRole()
	{
		return mMainRole;
	}

	public Vector3 GetMainRolePos()
	{
		return mMainRole.transform.position;
	}

	/// <summary>The companion: the one of the player's side whose role type is the companion's.</summary>
	public RoleController GetBaby()
	{
		for (int i = 0; i < mMainRoles.Count; i++)
		{
			if (mMainRoles[i] != null && mMainRoles[i].GetRoleType() == FightModelType.TypeBaby)
			{
				return mMainRoles[i];
			}
		}
		return null;
	}

	public void AddEnemyRole(RoleController role)
	{
		if (!mEnemys.Contains(role))
		{
			mEnemys.Add(role);
		}
	}

	public void DeleteEnemyRole(RoleController role)
	{
		mEnemys.Remove(role);
	}

	public List<RoleController> GetEnemys()
	{
		mEnemys.RemoveAll(r => r == null);
		return mEnemys;
	}

	/// <summary>The living enemy nearest the controlled hero, or null.</summary>
	public Transform GetNeastEnemy()
	{
		if (mMainRole == null)
		{
			return null;
		}
		Transform nearest = null;
		float best = float.MaxValue;
		foreach (RoleController enemy in GetEnemys())
		{
			if (enemy.GetState() == Command.CMD_Die || !enemy.gameObject.activeSelf)
			{
				continue;
			}
			float dis = (enemy.transform.position - mMainRole.transform.position).sqrMagnitude;
			if (dis < best)
			{
				best = dis;
				nearest = enemy.transform;
			}
		}
		return nearest;
	}

	/// <summary>
	/// Whether a living boss stands within 3 units in front of the role (inside 60 degrees of its
	/// facing), so a lunge would run into it.
	/// </summary>
	public bool HasBossForward(Transform role)
	{
		foreach (RoleController enemy in GetEnemys())
		{
			if (enemy.GetRoleType() != FightModelType.TypeBoss || enemy.GetState() == Command.CMD_Die)
			{
				continue;
			}
			Vector3 dir = enemy.transform.position - role.position;
			dir.y = 0f;
			if (dir.magnitude <= 3f && Vector3.Angle(dir, role.forward) <= 60f)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>How far a swing of each role type reaches.</summary>
	public float GetDamageDistance(int roleType)
	{
		if (roleType == FightModelType.TypeRole || roleType == FightModelType.TypeBaby)
		{
			return 3.5f;
		}
		if (roleType == FightModelType.TypeBoss)
		{
			return 4.5f;
		}
		return 3f;
	}

	/// <summary>Half the cone a swing of each role type covers, in degrees from the facing.</summary>
	public float GetDamageAngle(int roleType)
	{
		if (roleType == FightModelType.TypeRole || roleType == FightModelType.TypeBaby)
		{
			return 75f;
		}
		if (roleType == FightModelType.TypeBoss)
		{
			return 90f;
		}
		return 60f;
	}

	/// <summary>Halts every living enemy (its agent too) until ResumeEnemy.</summary>
	public void SetEnemeyStop()
	{
		foreach (RoleController enemy in GetEnemys())
		{
			if (enemy.GetState() != Command.CMD_Die)
			{
				enemy.SetCommandPause();
			}
		}
	}

	public void ResumeEnemy()
	{
		foreach (RoleController enemy in GetEnemys())
		{
			if (enemy.GetState() != Command.CMD_Die)
			{
				enemy.SetCommandResume();
			}
		}
	}
}
