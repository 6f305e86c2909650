namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The toppling bookshelf: works as UObjRoofBungalowAi.
	/// </summary>
	public class UObjBookshelfAi : UObjRoofBungalowAi
	{
	}
}
