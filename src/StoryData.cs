/// <summary>
/// One dialogue line: the tag it is shown for, the speaker (empty hides the name box) and the text.
/// </summary>
public class StoryData
{
    public string tag;
    public string name;
    public string data;
}
