using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Item;
using Assets.Scripts.SceneObjects;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SceneObjectTests : EngineTest
    {
        // The test2 level scene holds the object containers; UObjectsController.CreateUObj makes an
        // object of a prefab and attaches the component its AI type names.
        [Fact]
        public void ObjectIsCreatedByTypeWithItsComponent()
        {
            StartScene("test2", 30);
            UObjectBase table = UObjectsController.CreateUObj(new Vector2(10, 20), "Table", UObjectBase.ObjectAiTypeE.Table,
                ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.no, false, 0f, null);
            Assert.IsType<UObjTable>(table);
            Assert.Same(table, table.Clip.GetComponent<UObjTable>());
            Assert.Equal(UObjectBase.ObjectAiTypeE.Table, table.aiType);
            Assert.Equal(new Vector2(10, 20), (Vector2)table.Clip.transform.position);

            UObjectBase trap = UObjectsController.CreateUObj(Vector2.zero, "Trap", UObjectBase.ObjectAiTypeE.Trap,
                ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.no, false, 0f, null);
            Assert.IsType<UObjTrapAi>(trap);
        }
    }
}
