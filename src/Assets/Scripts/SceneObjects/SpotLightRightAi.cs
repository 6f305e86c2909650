namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The right spotlight: works as UobjLightAi.
	/// </summary>
	public class SpotLightRightAi : UobjLightAi
	{
	}
}
