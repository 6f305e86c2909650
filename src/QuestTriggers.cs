/// <summary>
/// Data for quests
/// </summary>
public class QuestTriggers
{
    /// <summary>
    /// Quest ID
    /// </summary>
    public int id;

    /// <summary>
    /// Quest type (character,book,hub, etc.)
    /// Examle task GivePhoneNumber
    /// In:  0    1     2        3            4         5
    /// type;value;isMain;operation;objective;hasFinished
    /// talk_to;338;False;equal;person;False
    ///first column(talk_to) — type action(talk with a pers, has more or equal then…)
    ///second column (338) — character ID
    ///objective column (person or fun) — action non-conditional or conditional(true or false)
    /// </summary>
    public string type;

    /// <summary>
    /// operation value (in task name 338='Margo')
    /// </summary>
    public int value;

    /// <summary>
    /// The Task Is Main.
    /// True - motherQuest.AddTask(GivePhoneNumber)
    /// False - motherQuest.AddSubTask(GivePhoneNumber)
    /// </summary>
    public bool isMain;

    /// <summary>
    /// Operation is string (for better compearing to objective):
    /// value bigger then a,
    /// value smaller then b
    /// value  equals c
    /// etc.
    /// </summary>
    public string operation;

    /// <summary>
    /// Objective can be person or fun. Objective's value assigned from a *-callback that does something
    /// in - a callback must be linked in method linkCallback1
    /// out - value that callback returns and operation in startTriggerListen(var name, param1…n, **)
    /// also custom operation value can be established 
    /// simple    value >  a, a < value, value == c
    /// //our custom:
    /// operating value --- operating params
    /// person        --- indication or much specific: grade, age, gender etc.
    /// hype             --- party state
    /// fun   --- 
    /// 
    /// formula = operation + objectiveValue + inParam1 + inParam1 + * n
    /// a > person > blue > man(not included yet) > 35
    /// holding >   hype      >  red   bro   <   50
    /// </summary>
    public string objective;
}
