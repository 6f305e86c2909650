namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The zombie trap: works as UObjTrapAi.
	/// </summary>
	public class UObjTrapZombieAi : UObjTrapAi
	{
	}
}
