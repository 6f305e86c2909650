namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The live wire: works as UObjTrapAi.
	/// </summary>
	public class UObjWireAi : UObjTrapAi
	{
	}
}
