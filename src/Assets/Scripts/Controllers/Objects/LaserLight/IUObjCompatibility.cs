namespace Assets.Scripts.Controllers.Objects.LaserLight
{
    /// <summary>
    /// A light effect on an object's "Light" child that follows the object's state: lit while
    /// in use, shown for placing in the editor, or switched off.
    /// </summary>
    public interface IUObjCompatibility
    {
        void ChangeState(LaserLightStates state);
    }

    public enum LaserLightStates
    {
        Enable,
        Edit,
        Disable
    }
}
