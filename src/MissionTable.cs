/// <summary>
/// ConfigManager.MissionConfigClass and SMissionConfigClass: the stages of a mission type, keyed
/// "chapter-section", and its chapters.
/// </summary>
public class MissionTable : ConfigTable<SubMissionData>
{
    private readonly ConfigTable<MissionData> mChapters;

    public MissionTable(string stages, string chapters) : base(stages)
    {
        mChapters = new ConfigTable<MissionData>(chapters);
    }

    public SubMissionData GetSubMissionData(int chapter, int section)
    {
        return Get(chapter + "-" + section);
    }

    public MissionData GetMissionData(int chapter)
    {
        return mChapters.Get(chapter);
    }
}
