namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The escalator: works as UObjSwimmingPoolEnterAi.
	/// </summary>
	public class UObjEscalatorAi : UObjSwimmingPoolEnterAi
	{
	}
}
