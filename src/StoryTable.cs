using System.Collections.Generic;

/// <summary>
/// ConfigManager.StoryConfigClass: config/story.txt, the lines of each story in order.
/// </summary>
public class StoryTable : ConfigTable<StoryData>
{
    public StoryTable() : base("story")
    {
    }

    public List<StoryData> GetStory(int id)
    {
        return Find(id);
    }
}
