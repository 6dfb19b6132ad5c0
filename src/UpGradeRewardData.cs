using System.Collections.Generic;

/// <summary>
/// A level-up reward (config/upgradereward.txt), named by the id in a level's gift tag.
/// </summary>
public class UpGradeRewardData
{
	public List<CarbonReward> items;
}
