namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The hydrant: works as UObjBarrelBearAi.
	/// </summary>
	public class UObjHydrantAi : UObjBarrelBearAi
	{
	}
}
