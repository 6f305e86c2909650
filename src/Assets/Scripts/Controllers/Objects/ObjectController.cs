/*
 * On start, finds every sprite-bearing object under this object's "DynamicZ" child and writes a
 * corrected Z to each one. It checks each child of that container, and for children without a
 * tk2dSprite it also checks their children. An object that has an ObjectLayout takes its Z from
 * that layout instead of from the transform. The static Instance property returns a single
 * UObjectsController, created when this type is first used.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.Objects
{
    public class ObjectController : MonoBehaviour
    {
        private static readonly UObjectsController _instance = new UObjectsController();

        private GameObject clip;

        private GameObject dynamicZ;

        /// <summary>
        /// Start replaces this with the collected list, so the initial empty list only matters
        /// before Start runs.
        /// </summary>
        private List<GameObject> DynamicObjs = new List<GameObject>();

        private GameObject staticZ;

        public static UObjectsController Instance
        {
            get { return _instance; }
        }

        private void Start()
        {
            clip = gameObject;
            dynamicZ = GOManager.GetChildByName(clip, "DynamicZ");
            staticZ = GOManager.GetChildByName(clip, "StaticZ");
            DynamicObjs = GetAllObjects(dynamicZ);
            FixZindex(DynamicObjs);
        }

        /// <summary>
        /// A child with a tk2dSprite is added on its own and its children are not scanned.
        /// Otherwise, only those of its children (as returned by GetAllChilds) that carry a
        /// tk2dSprite are added.
        /// </summary>
        private List<GameObject> GetAllObjects(GameObject container)
        {
            var result = new List<GameObject>();

            List<GameObject> services = container.GetAllChilds();
            foreach (GameObject gameObject in services)
            {
                if (gameObject.GetComponent<tk2dSprite>() != null)
                {
                    result.Add(gameObject);
                }
                else
                {
                    List<GameObject> childs = gameObject.GetAllChilds();
                    result.AddRange(childs.Where(it => it.GetComponent<tk2dSprite>() != null));
                }
            }
            return result;
        }

        /// <summary>
        /// The Z from the transform is always computed first. When an ObjectLayout is present, that
        /// value is overwritten, so layout objects end up at GetZFixed's result.
        /// </summary>
        private void FixZindex(List<GameObject> objects)
        {
            foreach (GameObject gameObject in objects)
            {
                float z = gameObject.transform.FixZIndex();
                var layout = gameObject.GetComponent<ObjectLayout>();
                if (layout != null)
                {
                    z = layout.GetZFixed();
                }
                gameObject.SetZ(z);
            }
        }

    }
}
