namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The fire extinguisher: works as UObjBillboardAi.
	/// </summary>
	public class UObjFireExAi : UObjBillboardAi
	{
	}
}
