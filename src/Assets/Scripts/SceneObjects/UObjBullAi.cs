namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The bull: works as UObjPandaAi.
	/// </summary>
	public class UObjBullAi : UObjPandaAi
	{
	}
}
