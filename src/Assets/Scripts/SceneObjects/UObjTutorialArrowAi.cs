namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The tutorial arrow: works as UObjAnimatedObject.
	/// </summary>
	public class UObjTutorialArrowAi : UObjAnimatedObject
	{
	}
}
