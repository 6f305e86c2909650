/*
 * Drives the mouse cursor through one persistent CursorController. ChangeCursor chooses a texture
 * set and a hotspot for the requested type, then either sets a single texture or starts a
 * coroutine that cycles through several textures. The Instance getter creates the controller on
 * demand: it first looks for one in the scene, then instantiates the "Gui/Cursor" resource, and
 * keeps it across scene loads.
 */
using Assets.Scripts.Core.GameObjectManager;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class CursorController : MonoBehaviour
    {
        #region Vars

        public enum CursorTypeE
        {
            None,
            Normal,
            Active,
            Zoom,
            Target,
            RedCross
        }

        #region Private

        private GameObject _cursorContainer;
        /// <summary>
        /// Hotspot passed to Cursor.SetCursor, in texture pixels from the top-left corner;
        /// ChangeCursor resets it to zero before setting it for each type.
        /// </summary>
        private Vector2 _offset = new Vector2(0, 0);

        #endregion

        /// <summary>
        /// Texture set for one cursor kind. One texture gives a still cursor; more give an
        /// animation that shows a new frame every speedAnim seconds.
        /// </summary>
        [Serializable]
        public class CursorCustom
        {
            public Texture2D[] textures;
            public float speedAnim;
        }

        public CursorCustom normal;
        public CursorCustom active;
        public CursorCustom zoom;
        public CursorCustom target;
        public CursorCustom redCross;

        private bool _repeatAnim;
        /// <summary>
        /// The running frame-cycling coroutine, kept so the next ChangeCursor can stop it.
        /// </summary>
        private IEnumerator _wait;

        #endregion

        private static CursorController _instance;

        /// <summary>
        /// The first instance to wake becomes the singleton and survives scene loads; a later
        /// duplicate destroys its own object.
        /// </summary>
        public void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(_instance.gameObject);
            }
            else if (this != _instance)
            {
                Destroy(this.gameObject);
            }

            ChangeCursor(CursorTypeE.Normal);
        }

        public static CursorController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof (CursorController)) as CursorController;

                    if (_instance == null)
                    {
                        var cursor = Resources.Load("Gui/Cursor") as GameObject;
                        _instance =
                            (
                                Instantiate(
                                    cursor,
                                    Vector3.zero,
                                    new Quaternion(0, 0, 0, 0)
                                ) as GameObject
                            ).GetComponent<CursorController>();
                    }

                    DontDestroyOnLoad(_instance.gameObject);
                }
                return _instance;
            }
        }
        
        public static void ChangeCursor(CursorTypeE cursorType)
        {
            CursorCustom customCursor = null;

            // Reading Instance here guarantees _instance is set, so the later uses of _instance in
            // this method see a live controller.
            Instance._offset = new Vector2(0, 0);

            switch (cursorType)
            {
                case CursorTypeE.None:
                    customCursor = null;
                    break;
                case CursorTypeE.Normal:
                    customCursor = _instance.normal;
                    break;
                case CursorTypeE.Active:
                    customCursor = _instance.active;
                    break;
                case CursorTypeE.Zoom:
                    // For example, (16.5, 16.5) puts the click point 16.5 pixels right of and 16.5
                    // pixels below the zoom texture's top-left corner; Normal and Active keep (0,
                    // 0).
                    _instance._offset = new Vector2(16.5f, 16.5f);
                    customCursor = _instance.zoom;
                    break;
                case CursorTypeE.Target:
                    _instance._offset = new Vector2(16.5f, 25);
                    customCursor = _instance.target;
                    break;
                case CursorTypeE.RedCross:
                    _instance._offset = new Vector2(15, 16);
                    customCursor = _instance.redCross;
                    break;
            }

            // This stop comes before the null check, so None halts a running animation but leaves
            // the last cursor image on screen.
            if (_instance._wait != null)
            {
                _instance.StopCoroutine(_instance._wait);
            }
            if (customCursor == null)
                return;
            // An empty textures array matches neither branch, so the cursor is not changed.
            if (customCursor.textures.Length == 1)
                Cursor.SetCursor(customCursor.textures[0], _instance._offset, CursorMode.ForceSoftware);
            if (customCursor.textures.Length > 1)
                _instance.Repeat(customCursor.textures, customCursor.speedAnim);
        }

        public void Repeat(Texture2D[] textureArray, float speed)
        {
            // Frame 0 is shown at once, and the delegate also starts with i at 0. With 3 textures
            // and speed 0.1 the frames run 0 at 0 s, 0 again at 0.1 s, then 1, 2, 0 and so on
            // every 0.1 s.
            Cursor.SetCursor(textureArray[0], _instance._offset, CursorMode.ForceSoftware);
            var i = 0;
            Action method = delegate
            {
                Cursor.SetCursor(textureArray[i], _instance._offset, CursorMode.ForceSoftware);
                if (i < textureArray.Length - 1)
                    i++;
                else
                    i = 0;
            };
            // Wait.
            _instance._wait = Wait(speed, method);
            _instance.StartCoroutine(_instance._wait);
        }

        /// <summary>
        /// Loops until the coroutine is stopped, waiting the given seconds before each call; with a
        /// null action it only waits.
        /// </summary>
        public static IEnumerator Wait(float wait, Action action)
        {
            while (true)
            {
                yield return new WaitForSeconds(wait);
                if (action != null)
                {
                    action();
                }
            }
        }

    }
}
