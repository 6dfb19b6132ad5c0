using UnityEngine;

/// <summary>
/// A skill of type 2, a hero's special skill: FightSkillManager has already turned the hero to the
/// nearest enemy, and the effect strikes in front of the hero, 1.5 units ahead, at its frames.
/// </summary>
public class SkillMonoType2 : SkillMonoType0
{
	protected override void PlaceEffect(Transform effect)
	{
		base.PlaceEffect(effect);
		effect.position += effect.forward * 1.5f;
	}
}
