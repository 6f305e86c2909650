/*
 * A conditional task that sets whether the player may control their character and then reports
 * success.
 */
using BehaviorDesigner.Runtime.Tasks;
using Assets.Scripts.Controllers.Npc;

[TaskCategory("NpcAi")]
public class SwitchPlayerControll : Conditional
{
    public bool CanControll;

    private bool _actIsCompleted = false;
    private bool _isConditionSetted = false;
    private bool _interruptTask = false;

    public override void OnStart()
    {
        _interruptTask = false;
        // _isConditionSetted stops a repeated OnStart from calling CanPlayerControll again until
        // OnUpdate has returned Success and cleared it.
        if (!_isConditionSetted)
        {
            _actIsCompleted = true;
            NpcController.CanPlayerControll(CanControll);
        }
        _isConditionSetted = true;
    }

    public override TaskStatus OnUpdate()
    {
        if (_actIsCompleted && !_interruptTask)
        {
            _isConditionSetted = false;
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
