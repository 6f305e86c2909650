/*
 * Singleton registry of Aligner components, with static entry points for re-running their
 * placement. Aligners add themselves on Start and OnEnable and remove themselves on destroy.
 * UpdatePostionsList re-applies every registered aligner, while UpdateEditorScene ignores the
 * registry and searches the scene instead. Init records the DisplayController size, so it has to
 * come after DisplayController.Init.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Core.AlignManager
{
    public class AlignerController
    {
        private static readonly AlignerController _instance = new AlignerController();

        public static AlignerController Instance
        {
            get
            {
                return _instance;
            }
        }

        private List<Aligner> _list = new List<Aligner>();
        private int _screenWidth;
        private int _screenHeight;
        private bool _overrideAligner = false;

        /// <summary>
        /// Private, so the static _instance is the only instance.
        /// </summary>
        private AlignerController() { }

        public static void Init()
        {
            Instance.UpdateScreenSize();
        }

        public static void UpdateEditorScene()
        {
            // Walks every GameObject in the scene, so aligners that have not registered yet are
            // positioned too. Objects inactive in the hierarchy are skipped.
            object[] obj = Object.FindSceneObjectsOfType(typeof(GameObject));
            foreach (GameObject go in obj)
            {
                Aligner aligner = (Aligner)go.GetComponent<Aligner>();

                if (aligner != null && aligner.gameObject.activeInHierarchy)
                {
                    aligner.UpdatePosition(0, 0);
                }
            }
        }

        public static void UpdatePostionsList()
        {
            _instance._list.ForEach(
                delegate(Aligner al)
                {
                    al.UpdatePosition(DisplayManager.DisplayController.Width, DisplayManager.DisplayController.Height);
                }
            );
        }
     
        /// <summary>
        /// регистрации объекта
        /// </summary>
        public static void Add(Aligner aligner)
        {
            // Removing first keeps an aligner in the list at most once, even though Start and
            // OnEnable both call Add.
            Remove(aligner);
            Instance._list.Add(aligner);
        }

        /// <summary>
        /// снять регистрацию объекта
        /// </summary>
        public static void Remove(Aligner aligner)
        {
            Instance._list.Remove(aligner);
        }

        private void UpdateScreenSize()
        {
            _screenWidth = DisplayManager.DisplayController.Width;
            _screenHeight = DisplayManager.DisplayController.Height;
        }

        private void UpdatePosition()
        {
            if (Screen.width != _screenWidth && Screen.height != _screenHeight)
            {
                var factorX =  DisplayManager.DisplayController.Width / _screenWidth;
                var factorY =  DisplayManager.DisplayController.Height / _screenHeight;

                UpdateScreenSize();

                //Пересчет выровненых объектов
                this._list.ForEach(
                    delegate(Aligner al)
                    {
                        al.UpdatePosition(factorX, factorY);
                    }
                );
            }
        }
    }
}
