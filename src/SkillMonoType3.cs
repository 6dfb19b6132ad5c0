using UnityEngine;

/// <summary>
/// A skill of type 3: the effect goes with the caster (a child of its model) and hits every foe
/// around it at its frames, while FightSkillManager keeps the hero invulnerable.
/// </summary>
public class SkillMonoType3 : SkillMonoType0
{
	protected override void PlaceEffect(Transform effect)
	{
		effect.parent = mAttackModel.GetModel().transform;
		effect.localPosition = Vector3.zero;
		effect.localRotation = Quaternion.identity;
	}
}
