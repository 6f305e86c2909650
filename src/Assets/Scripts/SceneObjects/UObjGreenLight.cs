namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The green light: works as UobjBigLightAi.
	/// </summary>
	public class UObjGreenLight : UobjBigLightAi
	{
	}
}
