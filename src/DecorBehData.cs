/// <summary>
/// Data record holding an id, a name and a maximum count.
/// </summary>
public class DecorBehData
{
    public int id;
    public string name;
    public int maxCount;
}
