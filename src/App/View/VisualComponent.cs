/*
 * Base for screen and window views that load a prefab, instantiate it hidden, and toggle it with
 * Show and Hide. Subclasses choose the prefab in PreInit, usually via SetBundlPrefab. Once the
 * clip exists they find their child objects in InitChilds, and they react to visibility changes
 * through OnShow and OnHide. _isInit and _isShow guard every transition, so repeated Show, Hide or
 * Destruct calls do nothing. Destruct hides the view, lets the subclass clean up, destroys the
 * instance and resets state so that Init can load it again.
 */
using System;
using UnityEngine;
using static Assets.Scripts.Core.BrisaZoMainMenu;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Utilites;
namespace App.View
{    
    public class VisualComponent : IVisualComponent
    {
        protected GameObject _clip = null;
        protected GameObject _parent = null;
        protected bool _isInit = false;
        private bool _isShow = false;
        protected int _zIndex = 0;
        protected string _pathPrefab = string.Empty;
        private UnityEngine.Object _prefab = null;
        protected bool _isLoadFromBundl = false;

        private string _bundl = string.Empty;
        private string _bundlPrefab = string.Empty;
        public VisualComponent()
        {
        }
        
        public VisualComponent(string pathPrefab)
        {
            _pathPrefab = pathPrefab;
        }

        protected void SetPathPrefab(string pathPrefab)
        {
            _pathPrefab = pathPrefab;
        }

        /// <summary>
        /// Maps a bundle name to a subfolder of GOManager.GetPrefabPath(). For example, "windows"
        /// with "PopUpWindow" gives that path plus "Gui/Windows/PopUpWindow". Any other bundle name
        /// leaves _pathPrefab as it was.
        /// </summary>
        protected void SetBundlPrefab(string bundl, string prefab)
        {
            _isLoadFromBundl = true;
            _bundl = bundl;
            _bundlPrefab = prefab;

            if (bundl == "gui")
            {
                _pathPrefab = GOManager.GetPrefabPath() + "Gui/" + _bundlPrefab;
            }

            if (bundl == "windows")
            {
                _pathPrefab = GOManager.GetPrefabPath() + "Gui/Windows/" + _bundlPrefab;
            }
            if (bundl == "menu")
            {
                _pathPrefab = GOManager.GetPrefabPath() + "Gui/Menu/" + _bundlPrefab;
            }

            if (bundl == "screen")
            {
                _pathPrefab = GOManager.GetPrefabPath() + "Gui/Screen/" + _bundlPrefab;
            }
        }

        public virtual void PreInit()
        {
        }

        public virtual void Init(int zIndex = 0)
        {
            // Runs before the _isInit check, so a subclass's PreInit repeats on every Init call,
            // even when the component is already initialized.
            PreInit();

            if (_isInit)
                return;

            _prefab = GOManager.Load(_pathPrefab);

            if (_prefab != null)
                _clip = GOManager.Instantiate(_prefab as GameObject);

            if (_clip != null)
            {
                _isInit = true;

                // A z index of zero means the prefab's own z is kept.
                if (zIndex != 0)
                    SetZIndex(zIndex);

                // New instances start inactive, and Show activates them.
                _clip.SetActive(false);
            }

            // Reached on every attempt made while not yet initialized, including when loading
            // failed and _clip is still null.
            InitChilds();
        }

        public void SetZIndex(int zIndex)
        {
            if(!_isInit)
                return;
            _zIndex = zIndex;
            // Only the local z changes; x and y are kept.
            _clip.transform.localPosition = new Vector3(_clip.transform.localPosition.x, _clip.transform.localPosition.y, _zIndex);
        }

        public virtual void Show()
        {
            if(!_isInit || _isShow)
                return ;

            _isShow = true;
            if(_clip != null)
                _clip.SetActive(true);

            OnShow();
        }
        public virtual void Hide()
        {
            if(!_isInit || !_isShow)
                return ;

            // OnHide runs while the clip is still active and _isShow is still true.
            OnHide();
            _isShow = false;
            if(_clip != null)
                _clip.SetActive(false);
            
            // This hide also hides Gui.GestureBlock; the WithOutExit variants skip this step and
            // call their own hooks.
            Gui.GestureBlock.Hide();
        }

        public void ShowWithOutExit()
        {
            if (!_isInit || _isShow)
                return;

            _isShow = true;
            _clip.SetActive(true);

            OnShowWithOutExit();
        }

        public void HideWithOutExit()
        {
            if (!_isInit || !_isShow)
                return;

            _isShow = false;
            _clip.SetActive(false);
            // Unlike Hide, this hook runs after deactivation.
            OnHideWithOutExit();
        }

        protected virtual void OnHideWithOutExit()
        {
        }

        protected virtual void OnShowWithOutExit()
        {
        }
        
        public virtual void Destruct()
        {
            if(!_isInit)
                return ;

            // Goes through Hide so that OnHide and the gesture block hide still run.
            if(_isShow)
                Hide();

            DestructChilds();
            GOManager.Destroy(_clip);
            
            _clip = null;
            _parent = null;
            // Clearing these lets a later Init load a fresh instance.
            _isInit = false;
            _prefab = null;
        }

        public void SetActive(bool value)
        {
            if(!_isInit)
                return;
            
            GOManager.SetActive(_clip, value);
        }

        public bool IsInit()
        {
            return _isInit;
        }

        public void SetParent(GameObject parent)
        {
            _parent = parent;
            // Does not check _isInit, so it is meant to follow a successful Init.
            GOManager.SetParent(parent, _clip, true);
        }

        protected virtual void InitChilds()
        {
        }

        protected virtual void DestructChilds()
        {
        }

        protected virtual void UpdateInfo()
        {
        }

        protected virtual void OnShow()
        {
            
        }

        protected virtual void OnHide()
        {
            
        }

        public bool IsShow()
        {
            return _isShow;
        }

        public GameObject GetContainer()
        {
            return _clip;
        }
    }
}
