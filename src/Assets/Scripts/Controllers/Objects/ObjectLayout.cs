/*
 * Computes the Z of an object so that it sits just off a backing "wall" object, which avoids
 * Z-fighting. The wall is either assigned in OnWall or found lazily by container and object name
 * under "Level". The wall's sprite Z, plus WALL_SHIFT and ZShift, becomes the fixed Z. That value
 * is cached in fixedZIndex once it is nonzero. Init copies the settings from another layout, so a
 * copy repeats the lookup itself.
 */
using System;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.Objects
{
    public class ObjectLayout : MonoBehaviour
    {
        private const float WALL_SHIFT = -0.0001f;
        public float ZShift;
        public string BaseContainerName;
        public string BaseObjName;
        public GameObject OnWall;

        private bool _findBaseComplete;
        private float fixedZIndex;


        /// <summary>
        /// Copies only the configuration. The cached fixedZIndex and the lookup flag are left as
        /// they are on this instance.
        /// </summary>
        internal void Init(ObjectLayout layout)
        {
            ZShift = layout.ZShift;

            BaseContainerName = layout.BaseContainerName;
            BaseObjName = layout.BaseObjName;
            OnWall = layout.OnWall;
        }

        /// <summary>
        /// Returns 0 in two cases: when no wall is set, and when the wall has neither a tk2dSprite
        /// nor a tk2dSlicedSprite. Callers read 0 as "no wall".
        /// </summary>
        internal float GetZWall()
        {
            if (OnWall == null)
            {
                return 0;
            }
            var sprite = OnWall.GetComponent<tk2dSprite>();
            if (sprite == null)
            {
                var slicedSprite = OnWall.GetComponent<tk2dSlicedSprite>();
                if (slicedSprite!=null)
                {
                    var pos = slicedSprite.transform.position;
                    return pos.z;
                }

                Debug.Log("Layout Object is null: " + gameObject.name);
                return 0;
            }

            return sprite.transform.position.z;
        }

        private void FindWallObj()
        {
            // The flag is set before any early return. GetZFixed still calls this method again for
            // as long as OnWall stays null.
            _findBaseComplete = true;

            if (BaseContainerName == string.Empty || BaseObjName == string.Empty)
            {
                return;
            }

            // A name containing "/" is used as a path below "Level" with GameObject.Find. Any
            // other name is looked up as a child of the "Level" object.
            GameObject firstBaseCont = !BaseContainerName.Contains("/") 
                ? GameObject.Find("Level").GetChildByName(BaseContainerName) 
                : GameObject.Find("Level/" + BaseContainerName);
            if (firstBaseCont != null)
            {
                var baseObject = firstBaseCont.GetChildByName(BaseObjName);
                if (baseObject != null)
                {
                    OnWall = baseObject;
                }
                else
                {
                    Debug.Log("ObjectLayout: Can`t find obj " + BaseContainerName + "/" + BaseObjName + " in " +
                              gameObject.name);
                }
            }
            else
            {
                Debug.Log("ObjectLayout: Can`t find obj " + BaseContainerName + " in " + gameObject.name);
            }
        }

        /// <summary>
        /// Обход Z-файтинга. Z объекта зафиксирован на Z подложки и сдвинут на shifZ для подхода в порядке снизу-вверх.
        /// </summary>
        public float GetZFixed()
        {
            // The cache counts as empty while |fixedZIndex| < 0.001. A real result that close to
            // zero is therefore recomputed on every call.
            if (Math.Abs(fixedZIndex) < 0.001f)
            {
                GameObject obj = gameObject;
                float z = obj.transform.FixZIndex();
                var shiftVal = 0f;
                // The ObjectLayout is fetched from this same object, so this branch runs for this
                // component.
                var _layout = obj.GetComponent<ObjectLayout>();
                if (_layout != null)
                {
                    if (!_findBaseComplete || OnWall == null)
                    {
                        FindWallObj();
                    }
                    // A wall Z of exactly 0 cannot be told apart from "no wall" and falls back to
                    // the transform Z. Example: wall z 5 and ZShift 0.01 give 5 - 0.0001 + 0.01 =
                    // 5.0099.
                    z = _layout.GetZWall() != 0 ? _layout.GetZWall() : z;
                    shiftVal = WALL_SHIFT;
                    shiftVal += _layout.ZShift; 
                }
                fixedZIndex = z + shiftVal;
            }
            return fixedZIndex;
        }

        public void FixZIndex()
        {
            gameObject.SetZ(GetZFixed());
        }
        /// <summary>
        /// Writes this layout's own fixed Z onto obj, not a value computed for obj.
        /// </summary>
        public void FixZIndex(GameObject obj)
        {
            obj.SetZ(GetZFixed());
        }

        public override string ToString()
        {
            // Calling this may run the wall lookup and fill the Z cache through GetZFixed.
            return string.Format("Obj {0} z {1} baseZ {2}", gameObject, GetZFixed(), GetZWall());
        }
    }
}
