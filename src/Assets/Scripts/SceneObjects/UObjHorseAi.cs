namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The horse: works as UObjKnightTrapAi.
	/// </summary>
	public class UObjHorseAi : UObjKnightTrapAi
	{
	}
}
