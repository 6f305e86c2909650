namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The party billboard: works as UObjBillboardAi.
	/// </summary>
	public class UObjBillboardPartyAi : UObjBillboardAi
	{
	}
}
