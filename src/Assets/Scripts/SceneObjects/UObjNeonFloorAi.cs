namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The neon floor: works as UObjAnimatedObject.
	/// </summary>
	public class UObjNeonFloorAi : UObjAnimatedObject
	{
	}
}
