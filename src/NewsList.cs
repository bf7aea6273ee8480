/// <summary>
/// Plain field holder for one news record; read state is an int.
/// </summary>
public class NewsList
{
    public int id;
    public string createTime;
    public int isRead;
    public string title;
    public string type;
    public string content;
}
