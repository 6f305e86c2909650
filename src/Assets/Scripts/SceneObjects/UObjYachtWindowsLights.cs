namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The yacht window lights: works as UobjBigLightAi.
	/// </summary>
	public class UObjYachtWindowsLights : UobjBigLightAi
	{
	}
}
