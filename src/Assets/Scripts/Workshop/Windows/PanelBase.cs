/*
 * Base for a sub-panel inside a window. It owns the clip GameObject and the ButtonBase wrappers it
 * creates, and it shows and hides the clip with optional callbacks. Destruct tears all of these
 * down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Workshop.Windows
{
    public class PanelBase
    {
        private bool _isInit = false;

        protected bool IsLocked;

        private System.Collections.Generic.List<ButtonBase> _buttonsList = new List<ButtonBase>();
        private System.Collections.Generic.List<PanelBase>  _panelsList  = new List<PanelBase>();

        protected UnityEngine.GameObject Clip;

        protected Action OnShowAction;
        protected Action OnHideAction;
        
        public PanelBase(GameObject clip, WindowBase window)
        {
            // With a missing clip or window, the panel gets no clip, is not registered with the
            // window, and _isInit stays false.
            if (clip == null || window == null)
            {
                _isInit = false;
                return;
            }
            Clip = clip;
            IsLocked = false;
            window.AddPanel(this);
            _isInit = true;
        }

        public virtual ButtonBase AddButton(UIButton buttonBase, Action act)
        {
            // A null UIButton returns null and no wrapper is kept.
            if (buttonBase == null)
                return null;

            ButtonBase button = new ButtonBase();
            button.Init(buttonBase, act);
            _buttonsList.Add(button);

            return button;
        }
        
        public virtual void ShowPanel()
        {
            Clip.SetActive(true);
            if (OnShowAction != null)
                OnShowAction();
        }
        
        public virtual void HidePanel()
        {
            Clip.SetActive(false);
            if (OnHideAction != null)
                OnHideAction();
        }

        public virtual void OnShow(Action act)
        {
            // Only one callback is kept per event. A new non-null action replaces the previous
            // one, while null leaves it unchanged.
            if (act != null)
                OnShowAction = act;
        }

        public virtual void OnHide(Action act)
        {
            if (act != null)
                OnHideAction = act;
        }

        public virtual void Destruct()
        {
            // Child panels are torn down before buttons, then the clip GameObject is destroyed and
            // the panel is marked uninitialised. The null checks let Destruct run on a panel whose
            // constructor returned early.
            for (int i = 0; i < _panelsList.Count; ++i)
            {
                if (_panelsList[i] != null)
                    _panelsList[i].Destruct();
            }
            _panelsList.Clear();

            for (int i = 0; i < _buttonsList.Count; ++i)
            {
                if (_buttonsList[i] != null)
                    _buttonsList[i].Destruct();
            }
            _buttonsList.Clear();

            if (Clip != null && Clip.gameObject != null)
                    UnityEngine.Object.Destroy(Clip.gameObject);
            Clip = null;

            _isInit = false;
        }

    }
}
