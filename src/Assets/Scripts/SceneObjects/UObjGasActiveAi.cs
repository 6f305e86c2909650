namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The gas leak: works as UObjBillboardActiveAi.
	/// </summary>
	public class UObjGasActiveAi : UObjBillboardActiveAi
	{
	}
}
