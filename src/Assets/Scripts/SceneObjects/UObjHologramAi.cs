namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The hologram: works as UObjAnimatedObject.
	/// </summary>
	public class UObjHologramAi : UObjAnimatedObject
	{
	}
}
