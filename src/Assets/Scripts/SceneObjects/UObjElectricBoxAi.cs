namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The electric box: works as UObjTrapAi.
	/// </summary>
	public class UObjElectricBoxAi : UObjTrapAi
	{
	}
}
