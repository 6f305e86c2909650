/*
 * Declares an empty class with no members or behavior.
 */
namespace Assets.Scripts.Controllers.Npc
{
	public class SpawnerJointEditor
	{
	}
}
