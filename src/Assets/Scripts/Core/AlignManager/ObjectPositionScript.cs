/*
 * Applies a list of ObjectPositionData rules to this object's position for the current display
 * size. ExecuteInEditMode lets Start apply them in the editor too, and AddItem and RemoveItem
 * reapply them after changing the list. Rules run in ascending OrderNum, and each one reads the
 * position afresh. When several rules match, the last one to set an axis wins.
 */
using System.Linq;
using Assets.Scripts.Core.DisplayManager;
using UnityEngine;

namespace Assets.Scripts.Core.AlignManager
{
    [ExecuteInEditMode]
    public class ObjectPositionScript : MonoBehaviour
    {
        public void Start()
        {
            UpdateView();
        }

        public System.Collections.Generic.List<ObjectPositionData> Data = new System.Collections.Generic.List<ObjectPositionData>();
    
        public void AddItem()
        {
            // A new rule starts with the object's current local X and Y, so turning on IsNewX or
            // IsNewY does not move the object until those values are edited.
            var localPosition = this.gameObject.transform.localPosition;
            var data = new ObjectPositionData();
            data.NewX = localPosition.x;
            data.NewY = localPosition.y;
            Data.Add(data);
            UpdateView();
        }

        public void RemoveItem(ObjectPositionData item)
        {
            Data.Remove(item);
            UpdateView();
        }

        public System.Collections.Generic.List<ObjectPositionData> GetData()
        {
            // Returns the live list, so changes made through it affect this component directly.
            return Data;
        }

        public void UpdateView()
        {
            // OrderBy is a stable sort, so rules with equal OrderNum keep their list order.
            var disArray = Data.OrderBy(e => e.OrderNum);

            foreach (var data in disArray)
            {
                if (!data.IsActive)
                {
                    continue;
                }
                var localPosition = data.IsGlobal
                    ? this.gameObject.transform.position
                    : this.gameObject.transform.localPosition;
                var newPositionX = localPosition.x;
                var newPositionY = localPosition.y;
                var newPositionZ = localPosition.z;

                // A rule matches only through its chosen dimension, because the other check
                // returns false.
                bool checkOverride = data.IsEqualsWidth(DisplayController.Width) || data.IsEqualsHeight(DisplayController.Height);

                if (checkOverride)
                {
                    if (data.IsNewX)
                    {
                        newPositionX = data.NewX;
                        if (data.IsGlobal)
                        {
                            // Global values are offsets from the display's minimum corner. For
                            // example, NewX 50 with MinX -400 puts the object at world X -350.
                            newPositionX += DisplayController.MinX;
                        }
                    }
                    if (data.IsNewY)
                    {
                        newPositionY = data.NewY;
                        if (data.IsGlobal)
                        {
                            newPositionY += DisplayController.MinY;
                        }
                    }
                }

                // The position is written back even when the rule did not match; in that case it
                // is rewritten with the values just read.
                if (data.IsGlobal)
                {
                    this.gameObject.transform.position = new Vector3(newPositionX, newPositionY, newPositionZ);
                }
                else
                {
                    this.gameObject.transform.localPosition = new Vector3(newPositionX, newPositionY,newPositionZ);
                }

            }
        }
    }
}
