namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The frightening fire: works as UObjRoomFireAi.
	/// </summary>
	public class UObjFrightenFireAi : UObjRoomFireAi
	{
	}
}
