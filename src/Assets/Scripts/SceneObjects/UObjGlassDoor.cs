namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The glass door: works as UObjDoorsAi.
	/// </summary>
	public class UObjGlassDoor : UObjDoorsAi
	{
	}
}
