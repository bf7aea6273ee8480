/// <summary>
/// Plain field holder for one goods record; prices are strings.
/// </summary>
public class GoodsList
{
    public string price;
    public string original;
    public string imgPath;
    public string name;
    public string description;
    public int id;
    public int categoryId;
}
