/*
 * Drives a UI window built on an NGUI UIPanel: it fades the panel's alpha in or out in steps, or
 * snaps it to fully shown or hidden, and runs one callback when the target state is reached. Every
 * show or hide request goes through SetPhase, which records the phase and callback and then either
 * runs UpdatePhase at once or hands it to the task executor. Each fade step hands itself over
 * again until alpha reaches its limit. Panels and buttons registered with the window are torn down
 * in Destruct, which also destroys the panel's GameObject.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using UnityEngine;

namespace Assets.Scripts.Workshop.Windows
{
    public class WindowBase
    {
        public delegate void ActionWithNumber(int number = 0);
        /// <summary>
        /// ShowIn and HideOut are fading phases that change alpha over repeated steps; Showed and
        /// Hided are resting phases that set alpha to 1 or 0 in one step.
        /// </summary>
        public enum ShowPhaseE
        {
            ShowIn,
            HideOut,
            Showed,
            Hided
        }

        private bool _isInit = false;
        protected bool CanShowInPlayMode = false;
        protected bool IsLocked = false;

        protected UIPanel Clip;
        protected UIAnchor Anchor;
        protected UISprite DragContent;

        private List<PanelBase> _panelsList = new List<PanelBase>();
        private List<ButtonBase> _buttonsList = new List<ButtonBase>();

        private WindowsController.WindowTidE _windowtid;

        TaskExecutor _taskExecutor = new TaskExecutor();

        private ShowPhaseE _currPhase = ShowPhaseE.Hided;

        private float _speedShow = 0.1f;
        private float _speedHide = 0.1f;

        private Action _phaseAction;

        private Vector3 _scale = Vector3.one;
        private Vector3 _cashedPosition;

        /// <summary>
        /// A null clip only marks the window as not initialized and leaves the other fields as they
        /// were. Otherwise the closing UpdatePhase applies the current phase, so a new window
        /// starts at alpha 0 because the phase begins as Hided.
        /// </summary>
        public virtual void Init(UIPanel clip, WindowsController.WindowTidE windowtid)
		{
			if(clip == null) {
				_isInit = false;
				return;
			}

			_windowtid = windowtid;
			Clip = clip;
			// SetPosition and ScaleFactor act on this child; if no child has this name,
			// DragContent stays null.
			var go = GOManager.GetChildByName(Clip.gameObject, "DragContent");
			if(go != null) {
				DragContent = go.GetComponent<UISprite>();
			}
			IsLocked = false;
			_isInit = true;
            Anchor = Clip.GetComponent<UIAnchor>();
            UpdatePhase();
		}


        public Vector3 Scale
        {
            get
            {
                return _scale;
            }
        }
        public UIPanel GetClip()
        {
            return Clip;
        }
        public bool IsInit {
            get { return _isInit; }
        }
        public Vector3 GetCashedPosition()
        {
            return _cashedPosition;
        }
        /// <summary>
        /// Expects Init to have found DragContent; a scale of 2 gives a local scale of (2, 2, 2).
        /// </summary>
        public void ScaleFactor(float scale)
        {
            _scale = new Vector3(scale, scale, scale);
            DragContent.transform.localScale = _scale;
        }

        public void SetSpeedShow(float speed)
        {
            _speedShow = speed;
        }

        public void SetSpeedHide(float speed)
        {
            _speedHide = speed;
        }
        public virtual void ShowInWindow(Action onShow = null)
        {
            SetPhase(ShowPhaseE.ShowIn, onShow);
        }

        public bool CanBeShowedInPlayMode() {
            return CanShowInPlayMode;
        }

        public virtual void HideOutWindow(Action onHide = null)
        {
            SetPhase(ShowPhaseE.HideOut, onHide);
        }

        public virtual void ShowWindow(Action onShow)
        {
            SetPhase(ShowPhaseE.Showed, onShow, instant: true);
        }

        public virtual void HideWindow(Action onHide = null)
        {
            SetPhase(ShowPhaseE.Hided, onHide, instant: true);
        }

        public ShowPhaseE GetViewPhase()
        {
            return _currPhase;
        }

        /// <summary>
        /// A callback still pending from an earlier request is replaced and never runs. With
        /// instant set, alpha reaches its limit and the callback fires before this returns;
        /// otherwise the first step goes through the task executor.
        /// </summary>
        private void SetPhase(ShowPhaseE phase, Action act, bool instant = false)
        {
            _currPhase = phase;
            _phaseAction = act;

            if(!instant)
                _taskExecutor.AddInstantTask(new TaskAction(UpdatePhase), false);
            else
                UpdatePhase();
        }

        private void UpdatePhase()
        {
            // Once Destruct has nulled Clip, any step still held by the task executor ends here
            // without changing alpha or running the callback.
            if (Clip == null) return;
            // If alpha is already at the limit, the fade step clamps and completes at once.
            if (_currPhase == ShowPhaseE.ShowIn)
            {
                // With the default speed of 0.1 and alpha starting at 0, roughly ten steps bring
                // alpha to 1, and only then does the phase become Showed and the callback run.
                Clip.alpha += _speedShow;
                if (Clip.alpha >= 1f)
                {
                    _currPhase = ShowPhaseE.Showed;
                    InvokePhaseAction();
                }
                else
                    _taskExecutor.AddInstantTask(new TaskAction(UpdatePhase), false);
            }
            else if(_currPhase == ShowPhaseE.HideOut)
            {
                Clip.alpha -= _speedHide;
                if (Clip.alpha <= 0f)
                {
                    _currPhase = ShowPhaseE.Hided;
                    InvokePhaseAction();
                }
                else
                    _taskExecutor.AddInstantTask(new TaskAction(UpdatePhase), false);
            }
            else if(_currPhase == ShowPhaseE.Showed)
            {
                Clip.alpha = 1f;
                InvokePhaseAction();
            }
            else if(_currPhase == ShowPhaseE.Hided)
            {
                Clip.alpha = 0f;
                InvokePhaseAction();
            }
        }

        private void InvokePhaseAction()
        {
            if(_phaseAction != null)
            {
                // The field is cleared before the callback runs. If it sets a new phase with an
                // instant call, that callback fires inside this one, and any callback it leaves
                // pending stays stored.
                var act = _phaseAction;
                _phaseAction = null;
                act();
            }
        }

        public virtual void AddPanel(PanelBase panel)
        {
            if (panel == null) return;
            
            _panelsList.Add(panel);
        }

        public virtual void SetPosition(Vector3 position)
        {
            if(DragContent != null)
                DragContent.transform.localPosition = position;

            // The position is cached even without DragContent, so GetCashedPosition returns the
            // last requested position rather than the position of a transform.
            _cashedPosition = position;
        }

        /// <summary>
        /// Moves the panel itself, while SetPosition moves only the DragContent child.
        /// </summary>
        public void SetPanelPosition(Vector3 postion)
        {
            Clip.transform.localPosition = postion;
        }

        public WindowsController.WindowTidE GetWindowType()
        {
            return _windowtid;
        }

       
        public virtual ButtonBase AddButton(UIButton buttonBase, Action act, string sound = "button")
        {
            // Because the static type is UIButton, this uses Unity's object comparison, so a
            // destroyed button also counts as null and the caller gets null instead of a wrapper.
            if((buttonBase as UIButton) == null) return null;
            var shopButton = new ButtonBase();
            shopButton.Init(buttonBase, act, sound);

            _buttonsList.Add(shopButton);
            return shopButton;
        }

        /// <summary>
        /// Clearing Clip and _isInit at the end lets Init run again and stops any fade step that is
        /// still pending.
        /// </summary>
        public virtual void Destruct()
        {
            foreach (var panel in _panelsList)
            {
                if (panel != null)
                    panel.Destruct();
            }
            _panelsList.Clear();

            foreach(var button in _buttonsList)
            {
                if (button != null)
                    button.Destruct();
            }
            _buttonsList.Clear();

            if(Clip != null)
                UnityEngine.Object.Destroy(Clip.gameObject);
            Clip = null;
            _isInit = false;
        }
    }
}
