namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The hatchway: works as UObjKillAndHideBodyAfterFallAi.
	/// </summary>
	public class UObjHatchwayAi : UObjKillAndHideBodyAfterFallAi
	{
	}
}
