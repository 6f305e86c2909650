namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The left spotlight: works as UobjLightAi.
	/// </summary>
	public class SpotLightLeftAi : UobjLightAi
	{
	}
}
