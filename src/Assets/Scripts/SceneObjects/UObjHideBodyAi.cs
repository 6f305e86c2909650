namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The body hiding place: works as UObjKillAndHideBodyAi.
	/// </summary>
	public class UObjHideBodyAi : UObjKillAndHideBodyAi
	{
	}
}
