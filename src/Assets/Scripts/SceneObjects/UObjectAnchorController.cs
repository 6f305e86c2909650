/*
 * Holds per-object anchor points and returns UI positions offset from them. NeedUseAltCoord picks
 * between the normal and alt anchor pairs for every getter that reads an anchor. The sign, supply
 * and activate positions are fixed and ignore the anchors.
 */
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjectAnchorController : MonoBehaviour
    {
        public bool Rotatable;

        public Vector3 TopAnchor;
        public Vector3 BottomAnchor;

        public bool UseAltCoord;

        public Vector3 TopAltAnchor;
        public Vector3 BottomAltAnchor;

        /// <summary>
        /// Only this flag, set through NeedUseAltCoord, is read by the getters.
        /// </summary>
        private bool _needUseAltCoord = false;

        public bool Sellable = true;

        public void NeedUseAltCoord(bool alt)
        {
            _needUseAltCoord = alt;
        }

        public Vector3 TypeSignAnimationPos()
        {
            return new Vector3(0, 14, 0);
        }
        public Vector3 SupplyButtonPos()
        {
            return new Vector3(0, -30, 0);
        }
        public Vector3 ActivateButtonPos()
        {
            return new Vector3(0, -45, 0);
        }

        public Vector3 GetIconPos()
        {
            // Example: BottomAnchor (0, -20, 0) gives icon (0, -22, 0), health points (0, 5, 0)
            // and sell buttons (0, -30, 0).
            return (!_needUseAltCoord ? BottomAnchor : BottomAltAnchor) - new Vector3(0, 2, 0);
        }

        public Vector3 InventoryHealthPointsPos()
        {
            return (!_needUseAltCoord ? BottomAnchor : BottomAltAnchor) + new Vector3(0, 25, 0);
        }

        public Vector3 ProgressBarPos()
        {
            return (!_needUseAltCoord ? TopAnchor : TopAltAnchor) + new Vector3(0, 7, 0);
        }

        public Vector3 RotateButtonsPos()
        {
            return (!_needUseAltCoord ? TopAnchor : TopAltAnchor) - new Vector3(0, 5, 0);
        }

        public Vector3 SellButtonsPos()
        {
            return (!_needUseAltCoord ? BottomAnchor : BottomAltAnchor) - new Vector3(0, 10, 0);
        }


    }
}
