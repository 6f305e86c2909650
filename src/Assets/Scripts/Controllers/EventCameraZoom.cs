/*
 * Looks up the tk2dCamera on the same GameObject in Awake and holds zoom factor values of 1, with
 * a maximum of 2.9.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class EventCameraZoom : MonoBehaviour
    {
        private tk2dCamera mainGameCamera;
        private float zoomFactorSave = 1f;
        private float maxZoomFactor = 2.9f;
        private float defaultZoomFactorSave = 1f;

        private void Awake()
        {
            mainGameCamera = gameObject.GetComponent<tk2dCamera>();
        }
    }
}
