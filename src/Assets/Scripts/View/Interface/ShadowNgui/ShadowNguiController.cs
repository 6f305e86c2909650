/*
 * Manages a single, persistent NGUI loading shadow. On first use it loads the Shadow prefab from
 * Resources, keeps it across scene loads, and drives the panel's alpha from a queue of fade
 * actions. FadeIn and FadeOut append actions. FadeIn also shows a loader picture and starts the
 * AlienFX loader lighting, and FadeOut stops that lighting. ShadowParams calls UpdatePhase from
 * Unity's Update each frame. UpdatePhase takes the queued actions one at a time, sets the alpha
 * from the action's curve, and runs the action's callback when it ends. Random loader pictures are
 * drawn without repeats until the pool empties; Logo appears only when it is asked for by name.
 */
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.View.Interface.ShadowNgui
{
    public class ShadowNguiController
    {
        /// <summary>
        /// Random is not a picture itself; it tells ShowLoader to draw one from the pool.
        /// </summary>
        public enum LoaderImageE
        {
            Random,
            Logo,
            Diller,
            Hippy,
            Joker,
            Politic,
            StripGirl,
            Taxi
        }
        public enum ShadowActionE
        {
            FadeIn,
            FadeOut,
            Complete
        }

        /// <summary>
        /// One queued fade. The alpha is |Reverse - Curve(progress)|, so Reverse = 1 turns the
        /// fade-out curve upside down, and FinishAlpha is set exactly once the action ends.
        /// </summary>
        private class ShadowAction
        {
            public ShadowActionE ActionE = ShadowActionE.Complete;
            public float Duration;
            public Action OnComplete;
            public AnimationCurve Curve;
            public float Reverse;
            public float FinishAlpha;
        }
        private class LoaderObject
        {
            GameObject clip;
            public LoaderImageE loaderType;

            public LoaderObject(GameObject clip, LoaderImageE loaderType)
            {
                this.clip = clip;
                this.loaderType = loaderType;
            }

            public void SetActive(bool value)
            {
                this.clip.SetActive(value);
            }
        }

        public const float FADE_INOUT_SPEED = 1f;
        public const float FADE_OUT_SPEED = 0.5f;

        private bool _isInit;
        private UIPanel _shadowPanel;
        private UIRoot _shadowRoot;
        private bool _isServerFinished;
        private bool _isServerStarted;
        private float _durrationCnt;
        private ShadowParams _shadowParams;
        private ShadowAction _currAction;
        private List<ShadowAction> _actionList = new List<ShadowAction>();
        private GameObject _loaderContainer;
        private List<LoaderObject> _loadersObjectList = new List<LoaderObject>();
        private List<LoaderImageE> _loadersCanShow = new List<LoaderImageE>();

        public ShadowNguiController()
        {
        }

        private static ShadowNguiController _instance = new ShadowNguiController();
        public static ShadowNguiController Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Runs once until Destruct clears _isInit. The panel starts transparent, and UpdatePhase
        /// is hooked to ShadowParams.Update, so the queue advances only while that component
        /// receives Update calls.
        /// </summary>
        static void Init()
        {
            if (Instance._isInit) return;
            GameObject shadow = GOManager.LoadFromResources("Windows/GameHUDWindow/Shadow");

            UnityEngine.Object.DontDestroyOnLoad(shadow);

            _instance._shadowRoot = shadow.GetComponent<UIRoot>();

            Instance._shadowPanel = shadow.GetComponent<UIPanel>();

            Instance._shadowParams = shadow.GetComponent<ShadowParams>();

            GOManager.SetZ(shadow, 8f);

            _instance.InitLoaders();
            Instance._shadowPanel.alpha = 0f;

            Instance._actionList.Clear();
            Instance._shadowParams.SetUpdateAction(Instance.UpdatePhase);

            Instance._isInit = true;

            ResolutionController.ChangeScaleNgui(true);
        }
        public static UIRoot GetRoot()
        {
            return _instance._shadowRoot;
        }
        /// <summary>
        /// Every enum value except Random has a matching child object here, which the Find calls in
        /// ShowLoader depend on.
        /// </summary>
        private void InitLoaders()
        {
            GameObject container = GOManager.GetChildByName(Instance._shadowPanel.gameObject, "LoadersContainer");
            _instance._loadersObjectList.Clear();
            _instance._loadersObjectList.Add(new LoaderObject(GOManager.GetChildByName(container, "Logo"), LoaderImageE.Logo));
            _instance._loadersObjectList.Add(new LoaderObject(GOManager.GetChildByName(container, "Diller"), LoaderImageE.Diller));
            _instance._loadersObjectList.Add(new LoaderObject(GOManager.GetChildByName(container, "Hippy"), LoaderImageE.Hippy));
            _instance._loadersObjectList.Add(new LoaderObject(GOManager.GetChildByName(container, "Joker"), LoaderImageE.Joker));
            _instance._loadersObjectList.Add(new LoaderObject(GOManager.GetChildByName(container, "Politic"), LoaderImageE.Politic));
            _instance._loadersObjectList.Add(new LoaderObject(GOManager.GetChildByName(container, "StripGirl"), LoaderImageE.StripGirl));
            _instance._loadersObjectList.Add(new LoaderObject(GOManager.GetChildByName(container, "Taxi"), LoaderImageE.Taxi));
        }
        /// <summary>
        /// A picture named explicitly is also taken out of the random pool. In Random mode the pool
        /// is refilled when empty, and Range(0, Count) picks an index uniformly, so six random
        /// calls show all six pictures once before the pool is refilled.
        /// </summary>
        private void ShowLoader(LoaderImageE loaderType)
        {
            HideAllLoaders();
            if (loaderType != LoaderImageE.Random)
            {
                _loadersObjectList.Find(e => e.loaderType == loaderType).SetActive(true);
                _loadersCanShow.Remove(loaderType);
            }
            else
            {
                if (_loadersCanShow.Count <= 0)
                {
                    ResetCanShowList();
                }
                LoaderImageE randLoader = _loadersCanShow[UnityEngine.Random.Range(0, _loadersCanShow.Count)];
                _loadersCanShow.Remove(randLoader);
                _loadersObjectList.Find(e => e.loaderType == randLoader).SetActive(true);
            }
        }
        /// <summary>
        /// Leaves six entries: every value except Random and Logo.
        /// </summary>
        private void ResetCanShowList()
        {
            foreach (LoaderImageE e in Enum.GetValues(typeof(LoaderImageE)))
            {
                _loadersCanShow.Add(e);
            }
            _loadersCanShow.Remove(LoaderImageE.Random);
            _loadersCanShow.Remove(LoaderImageE.Logo);
        }
        private void HideAllLoaders()
        {
            _loadersObjectList.ForEach(e=>e.SetActive(false));
        }
        /// <summary>
        /// This clears pending actions but not the one already running, then splits the time in
        /// half; FadeInOut(2, …) queues a fade-in and a fade-out with duration 1 each.
        /// </summary>
        public static void FadeInOut(float duration, Action oncCompleteFadeIn, Action oncCompleteFadeOut)
        {
            if (!_instance._isInit)
            {
                Init();
            }

            _instance._actionList.Clear();

            float actTime = duration * 0.5f;

            FadeIn(actTime, oncCompleteFadeIn, LoaderImageE.Random);
            FadeOut(actTime, oncCompleteFadeOut);
        }

        public static void FadeIn(float duration, Action onComplete, LoaderImageE image = LoaderImageE.Random)
        {
            if (!_instance._isInit)
            {
                Init();
            }
            // A request is ignored only when an action of the same kind is already waiting in the
            // queue; the action currently running does not count.
            if (_instance._actionList.Count > 0)
            {
                if (_instance._actionList.FirstOrDefault(e => e.ActionE == ShadowActionE.FadeIn) != null)
                {
                    return;
                }
            }
            var action = new ShadowAction();

            action.ActionE = ShadowActionE.FadeIn;
            action.Curve = _instance._shadowParams.FadeInCurve;
            action.Duration = duration;
            action.OnComplete = onComplete;
            action.FinishAlpha = 1f;

            _instance._actionList.Add(action);

            AlienFXLightsController.Instance.PlayLoader();
            _instance.ShowLoader(image);
        }
        /// <summary>
        /// Returns true only when no action is running and none are queued.
        /// </summary>
        public static bool IsALlTaskFinished()
        {
            return (_instance._currAction == null && !(_instance._actionList.Count > 0));
        }
        /// <summary>
        /// The flag is set to true later, by UpdatePhase when the fade completes, so the value
        /// returned is the flag at the moment the fade is queued.
        /// </summary>
        public static bool ServerShadowFadeIn(float duration)
        {
            Instance._isServerFinished = false;
            FadeIn(duration, () => { Instance._isServerFinished = true; }, LoaderImageE.Random);

            return Instance._isServerFinished;
        }

        public static void FadeOut(float duration, Action onComplete = null)
        {
            if (!_instance._isInit)
            {
                Init();
            }
            if (_instance._actionList.Count > 0)
            {
                if (_instance._actionList.FirstOrDefault(e => e.ActionE == ShadowActionE.FadeOut) != null)
                {
                    return;
                }
            }
            var action = new ShadowAction();
            action.ActionE = ShadowActionE.FadeOut;
            action.Curve = _instance._shadowParams.FadeOutCurve;
            action.Duration = duration;
            action.OnComplete = onComplete;
            action.Reverse = 1f;
            action.FinishAlpha = 0f;
            AlienFXLightsController.Instance.StopLoader();
            _instance._actionList.Add(action);
        }

        /// <summary>
        /// When idle, this takes the next action. If the panel is already within 0.01 of the
        /// target, the action finishes at once and its callback fires.
        /// </summary>
        private void UpdatePhase()
        {
            if (Instance._currAction == null && Instance._actionList.Count > 0)
            {
                Instance._currAction = Instance._actionList.FirstOrDefault();
                Instance._actionList.RemoveAt(0);
                Instance._durrationCnt = 0f;
                if (Instance._currAction != null && Math.Abs(Instance._shadowPanel.alpha - Instance._currAction.FinishAlpha) < 0.01f)
                {
                    FinishAct(Instance._currAction);
                }
            }

            if (Instance._currAction == null) return;

            // The counter grows by a fixed 0.01 per Update call rather than by elapsed time. A
            // duration of 0.5 therefore takes 50 calls, which is about 0.83 seconds at 60 fps.
            Instance._durrationCnt += 0.01f;
            var progress = Instance._durrationCnt / Instance._currAction.Duration;

            Instance._shadowPanel.alpha = Mathf.Abs(Instance._currAction.Reverse - Instance._currAction.Curve.Evaluate(progress));

            if (progress >= 1)
            {
                FinishAct(Instance._currAction);
            }
        }

        /// <summary>
        /// The callback runs before _currAction is cleared. Actions it queues start on the next
        /// update, and IsALlTaskFinished returns false inside it.
        /// </summary>
        private static void FinishAct(ShadowAction act)
        {
            Instance._shadowPanel.alpha = act.FinishAlpha;

            if (act.OnComplete != null)
            {
                act.OnComplete();
            }

            Instance._currAction = null;
        }
        /// <summary>
        /// The root, the loader list and the loaded object are kept. Because _isInit is now false,
        /// the next fade call runs Init again and loads a new prefab.
        /// </summary>
        public void Destruct()
        {
			Instance._actionList.Clear();
            _currAction = null;
            _shadowParams = null;
            _shadowPanel = null;
            _isInit = false;
        }
    }
}
