namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The exploding bus: works as UObjBillboardActiveAi.
	/// </summary>
	public class UObjBusExplosionAi : UObjBillboardActiveAi
	{
	}
}
