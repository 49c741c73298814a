/// <summary>
/// Holds one news entry as strings: the creation time as Unix seconds text, the id, the cover image
/// path and the title. NewsWWW fills it from the news response, and NewsPanel turns each one into a
/// row.
/// </summary>
public class NewsPre
{
    private string createTime;
    private string id;
    private string coverPath;
    private string title;

    public string CreateTime
    {
        get
        {
            return createTime;
        }

        set
        {
            createTime = value;
        }
    }

    public string Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    public string CoverPath
    {
        get
        {
            return coverPath;
        }

        set
        {
            coverPath = value;
        }
    }

    public string Title
    {
        get
        {
            return title;
        }

        set
        {
            title = value;
        }
    }
}
