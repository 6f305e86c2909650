namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The gas trap: works as UObjBillboardAi.
	/// </summary>
	public class UObjGasAi : UObjBillboardAi
	{
	}
}
