/*
 * An item type with no behaviour of its own; both constructors pass straight to ItemTemplate.
 */
using Assets.Scripts.Npc;

namespace Assets.Scripts.Item
{
    public class NpcItem : ItemTemplate
    {
        public NpcItem(NpcBase npc)
            : base(npc)
        {
        }

        public NpcItem(ItemTidE tid, ItemFaceE face)
            : base(tid, face)
        {
        }
    }
}
