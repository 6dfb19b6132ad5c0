/// <summary>
/// ConfigManager.UpGradeRewardConfigClass: the level-up rewards, config/upgradereward.txt.
/// </summary>
public class UpGradeRewardTable : ConfigTable<UpGradeRewardData>
{
	public UpGradeRewardTable() : base("upgradereward")
	{
	}

	public UpGradeRewardData GetRewardData(int id)
	{
		return Get(id);
	}
}
