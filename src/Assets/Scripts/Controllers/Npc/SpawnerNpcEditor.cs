/*
 * Declares an empty class with no members.
 */
namespace Assets.Scripts.Controllers.Npc
{
    public class SpawnerNpcEditor
    {
    }
}
