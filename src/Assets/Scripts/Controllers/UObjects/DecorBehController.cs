namespace Assets.Scripts.Controllers.UObjects
{
	/// <summary>
	/// The kinds of decor behaviour; each member's value is the id of its row in the DecorBeh
	/// table, and the name is the row's name.
	/// </summary>
	public class DecorBehController
	{
		public enum DecorBehTypeE
		{
			Default = 1,
			Light = 2,
			Sound = 3
		}
	}
}
