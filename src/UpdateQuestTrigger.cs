/*
 * A conditional task that reports its configured value to the quest controller and always
 * succeeds.
 */
using Assets.Scripts.Controllers.Quest;
using BehaviorDesigner.Runtime.Tasks;

public class UpdateQuestTrigger : Conditional
{
    public QuestTrigger.TriggerType type;

    public int value;

    public bool isMax;

    public bool isChange;

    public override TaskStatus OnUpdate()
    {
        // A zero value sends nothing.
        if (value != 0)
            QuestContoller.Instance.ProcessValueForQuest(type, value, isMax, isChange);
        return TaskStatus.Success;
    }
}
