/// <summary>
/// Quest Data
/// </summary>


public class QuestsData
{
    /// <summary>
    /// Quest ID
    /// </summary>
    public int id;

    /// <summary>
    /// Quest Name
    /// </summary>
    public string name;

    /// <summary>
    /// Array QuestTriggers start from ID 
    /// </summary>
    public int[] triggers;

    /// <summary>
    /// Quest portrait
    /// </summary>
    public string faceName;



}
