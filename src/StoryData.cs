/// <summary>
/// One line of a story (config/story.txt); a story is the rows of its id in order.
/// </summary>
public class StoryData
{
    public string name;
    public string text;
    public string icon;
}
