/*
 * Prepares a target object's light display for preview, and also runs in the editor. InitLight
 * puts the target's "Normal" child in a disabled look, either through a sprite animation clip or,
 * failing an animator, a state change on its "Light" child. It then builds a polygon drawer under
 * "PolygonContainer" at the raycast origin. Play switches that same path to enabled. Update
 * recasts and rebuilds the zone each frame, but only after InitLight has created the polygon
 * runtime.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Objects.LaserLight;
using Assets.Scripts.SceneObjects;
using UnityEngine;

namespace Assets.Tools
{
    [ExecuteInEditMode]
    public class EquipShowStartTest : MonoBehaviour
    {
        
        public GameObject Target;
        private GameObject Normal;
        protected tk2dSpriteAnimator _animationNormal;
        protected IUObjCompatibility _uobjCompatibility;
        private UObjectRayConstructor _objConstructor;
        private PolygonRuntime _polygonRuntime;
        private GameObject _instAnchor;
        private bool _movedPrevFrame;
        private Vector3 _transformCache;
        
        public void InitLight()
        {
            // The manager is initialised before any child lookups below rely on it.
            GOManager.Init();
            if (Target == null)
            {
                return;
            }
            Normal = GOManager.GetChildByName(Target, "Normal");
            if (Normal != null)
            {
                _animationNormal = Normal.GetComponent<tk2dSpriteAnimator>();
                if (_animationNormal != null)
                {
                    // The clip is checked first because not every animator has a "Disable" clip.
                    if (_animationNormal.GetClipByName("Disable") != null)
                    {
                        _animationNormal.Play("Disable");
                    }
                }
                else
                {
                    // The laser light state is used only when the "Normal" child has no sprite
                    // animator.
                    GameObject _light = GOManager.GetChildByName(Normal, "Light");
                    if (_light != null)
                    {
                        _uobjCompatibility = _light.GetComponent<IUObjCompatibility>();
                        if (_uobjCompatibility != null)
                        {
                            _uobjCompatibility.ChangeState(LaserLightStates.Disable);
                        }
                    }
                }
            }
            _transformCache = transform.position;
            _instAnchor = GOManager.GetChildByName(Target, "InstAnchor");
            _objConstructor = Target.GetComponent<UObjectRayConstructor>();
            GameObject polygonContainer = GOManager.GetChildByName(Target, "PolygonContainer");
            if (polygonContainer != null)
            {
                GameObject go = GOManager.Instantiate(_objConstructor.PolygonDrawer);
                GOManager.SetParent(polygonContainer, go, true);
                _polygonRuntime = go.GetComponent<PolygonRuntime>();
                // The drawer is placed at the raycast origin before Init receives the constructor.
                _polygonRuntime.transform.position = GetRaycastPosition();
                _polygonRuntime.Init(_objConstructor);
            }
        }

        /// <summary>
        /// Uses the "InstAnchor" child's position when InitLight found one, otherwise the target's
        /// own position.
        /// </summary>
        public Vector3 GetRaycastPosition()
        {
            Vector3 raycastStartPosition = Target.transform.position;
            if (_instAnchor != null)
            {
                raycastStartPosition = _instAnchor.transform.position;
            }
            return raycastStartPosition;
        }

        public void Play()
        {
            // Mirrors InitLight's choice: the animator takes priority over the laser light state.
            if (_animationNormal != null)
            {
                _animationNormal.Play("Enable");
            }
            else if (_uobjCompatibility != null)
            {
                _uobjCompatibility.ChangeState(LaserLightStates.Enable);
            }
        }

        private void Update()
        {
            // This skips every frame until InitLight has found a polygon container and created the
            // runtime.
            if (Target == null || _polygonRuntime == null)
            {
                return;
            }
            _polygonRuntime.CastNodes(true, 0);
            _polygonRuntime.RebuildZone(_objConstructor);
        }

    }

}
