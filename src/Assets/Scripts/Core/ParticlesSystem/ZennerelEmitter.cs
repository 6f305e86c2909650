/*
 * Spawns particle objects from prefab slots and steps them on a fixed-step clock, in the editor as
 * well as in play mode. FixedUpdate drives UpdateLogic, which counts down the timers, waits out
 * the start delay and then runs the duration and emission logic. Emission fires CreateParticle in
 * bursts. Each new particle gets a Zennerel_particle component that is seeded from the PartData
 * template. Direct child emitters are played and stopped recursively and are kept in
 * EmmData.childEmmitersList. That list lets stop-all and clear callbacks move to the child
 * expected to finish last, so they fire once for the whole tree.
 */
using Assets.Scripts.Core.DisplayManager;
using Assets.Scripts.Core.GameObjectManager;
using System;
using UnityEngine;

namespace Assets.Scripts.Core.ParticlesSystem
{
    /// <summary>
    /// ExecuteInEditMode lets the lifecycle methods run outside play mode too, which is why many
    /// steps branch on Application.isPlaying.
    /// </summary>
    [ExecuteInEditMode]
    public class ZennerelEmitter : MonoBehaviour
    {
        /// <summary>
        /// Holds the timing state (state, counters, delay, duration) that every step reads and
        /// writes, so it is shared mutable state, not just configuration.
        /// </summary>
        public EmmiterData EmmData = new EmmiterData();
        /// <summary>
        /// Template for spawned particles: CreateParticle passes it to each particle's CloneObject
        /// and then overrides many fields per particle.
        /// </summary>
        public ParticleData PartData = new ParticleData();
        /// <summary>
        /// Emission accumulator that rises by 0.1 each emitting step; when it reaches EmissionRate
        /// a burst fires and it drops back to 0, so EmissionRate 1 gives roughly one burst per ten
        /// steps.
        /// </summary>
        private float _emissionRateCurr = 1; //emission on step                                          
        /// <summary>
        /// Counts down one per step from CustomTimer; TimerFinished reports when it reaches zero or
        /// below.
        /// </summary>
        private float _customTimerCnt = 0;
        /// <summary>
        /// Lifetime, in steps, of the most recently spawned particle, counted down each step;
        /// GetEmmState uses it to guess whether particles are still alive.
        /// </summary>
        private int _lastParticleTimer = 0;
        /// <summary>
        /// Raised in CreateParticle and lowered through DecreaseParticleCount, so it tracks how
        /// many spawned particles have not yet reported back.
        /// </summary>
        public int CurrentParticleCount;
        /// <summary>
        /// OnStopAllAction and OnClearParticlesAction can be moved onto a child emitter by the
        /// check methods, so the delegate held here may be cleared or handed away at runtime.
        /// </summary>
        public Action OnStopAction, OnStopAllAction, OnClearParticlesAction, OnPlayAction, OnIterationAction;
        /// <summary>
        /// The three possible parents for spawned particles; CreateParticle picks one from the
        /// RootContainer and GlobalContainer flags.
        /// </summary>
        private GameObject _globContainerObj, _rootContainerObj, _particlesContainerObj;
        private ZennerelEmitter parentEmitter;
        /// <summary>
        /// True when the direct parent carries a ZennerelEmitter; GetEmmState then skips scanning a
        /// child list, because only a top emitter is expected to fill one.
        /// </summary>
        private bool _isChild;
        /// <summary>
        /// Makes CheckOnStopActions fire once per stop; PlayEmitter clears it again.
        /// </summary>
        private bool _stopActionsDone;

        /// <summary>
        /// Constructor
        /// </summary>
        public ZennerelEmitter()
        {
            // Field initializers have already run, so PartData exists here; each missing curve
            // gets two keys at time 0 with value 0, so it evaluates to 0 and is never null.
            if (PartData.Gravity == null) PartData.Gravity = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0), new Keyframe(0, 0) });
            if (PartData.ScaleCurveX == null) PartData.ScaleCurveX = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0), new Keyframe(0, 0) });
            if (PartData.ScaleCurveY == null) PartData.ScaleCurveY = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0), new Keyframe(0, 0) });
            if (PartData.ParticleSpeed == null) PartData.ParticleSpeed = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0), new Keyframe(0, 0) });
        }

        void Start()
        {
            // Start and OnEnable both call InitEmmiter, so on first activation it runs twice; the
            // second PlayEmitter call returns early because state is already true.
            InitEmmiter();
        }

        void OnEnable()
        {
            InitEmmiter();
        }

        /// <summary>
        /// Called from particle
        /// </summary>
        public void DecreaseParticleCount()
        {
            // The clear callback fires only when the emitter is stopped and the count lands on
            // exactly zero.
            CurrentParticleCount--;
            if (!EmmData.state && CurrentParticleCount == 0 && OnClearParticlesAction != null)
            {
                OnClearParticlesAction();
            }
        }

        /// <summary>
        /// Resets emitter params
        /// </summary>
        void ResetParams()
        {
            // Random modes roll a fresh value inside the configured range; duration and delay are
            // truncated, so a DurationRnd of (10, 20) yielding 14.7 gives a Duration of 14.
            if (EmmData.EmissionType == EmmiterData.EmissionEnum.Random)
            {
                EmmData.EmissionRate = UnityEngine.Random.Range(EmmData.EmissionRnd.x, EmmData.EmissionRnd.y);
            }
            if (EmmData.PrewarmEmission)
            {
                _emissionRateCurr = EmmData.EmissionRate;
            }
            if (EmmData.DurationType == EmmiterData.DurationEnum.Random)
            {
                EmmData.Duration = (int)UnityEngine.Random.Range(EmmData.DurationRnd.x, EmmData.DurationRnd.y);
            }
            if (EmmData.DelayType == EmmiterData.DelayEnum.Random)
            {
                EmmData.StartDelay = (int)UnityEngine.Random.Range(EmmData.StartDelayRnd.x, EmmData.StartDelayRnd.y);
            }

            // Counters are reloaded so the next run starts a full cycle.
            _emissionRateCurr = 0;
            EmmData.DurartionCount = EmmData.Duration;
            _customTimerCnt = EmmData.CustomTimer;

            // With DelayToZero the delay counter starts at DelayOffset, so StartDelay 30 and
            // DelayOffset 10 leave 20 idle steps.
            if (EmmData.DelayToZero)
            {
                EmmData.DelayCount = EmmData.DelayOffset;
            }
        }

        /// <summary>
        /// Inits emitter
        /// </summary>
        void InitEmmiter()
        {
            // Gizmos are forced off in play mode.
            if (Application.isPlaying) EmmData.ShowGizmos = false;
            // Cleared so the containers are looked up again, which picks up a hierarchy that
            // changed since the last enable.
            _particlesContainerObj = null;
            _globContainerObj = null;
            if (transform.parent != null)
            {
                parentEmitter = transform.parent.gameObject.GetComponent<ZennerelEmitter>();
                if (parentEmitter != null) _isChild = true;
            }

            InitGlobalContainer();
            InitParticlesContainer();
            // A running emitter keeps its counters when it is re-enabled, because ResetParams only
            // runs while it is stopped.
            if (!EmmData.state)
            {
                ResetParams();
            }
            if (Application.isPlaying)
            {
                // A top-level emitter follows its own PlayOnAwake, while a child follows its
                // parent's flag.
                if (parentEmitter == null)
                {
                    _isChild = false;
                    if (EmmData.PlayOnAwake) PlayEmitter();
                }
                else if (parentEmitter.EmmData.PlayOnAwake) PlayEmitter();
            }
        }

        /// <summary>
        /// Inits particles container
        /// </summary>
        void InitParticlesContainer()
        {
            if (_particlesContainerObj == null)
            {
                // Reuses an existing child found by that name; otherwise it creates one at the
                // local origin with unit scale, so particles placed in it follow the emitter's
                // transform.
                _particlesContainerObj = GOManager.GetChildByName(gameObject, "ParticlesContainer");
                if (_particlesContainerObj == null)
                {
                    _particlesContainerObj = new GameObject("ParticlesContainer");
                    _particlesContainerObj.transform.parent = gameObject.transform;
                    _particlesContainerObj.transform.localPosition = Vector3.zero;
                    _particlesContainerObj.transform.localScale = Vector3.one;

                }
            }
        }

        /// <summary>
        /// Inits root container
        /// </summary>
        void InitRootContainer()
        {
            if (_rootContainerObj == null)
            {
                // GameObject.Find searches the scene by name and returns only active objects, so
                // an inactive container leads to a new one being created.
                _rootContainerObj = GameObject.Find("RootEmmitersContainer");
                if (_rootContainerObj == null)
                {
                    _rootContainerObj = new GameObject("RootEmmitersContainer");
                }
                // The scale is chosen once, when the container is first resolved: Normal gives 1,
                // FullHd 1.5 and Retina 2, and any other display type leaves the existing scale
                // alone.
                if (DisplayController.CurrentDisplayType == DisplayController.DisplayType.Normal)
                {
                    _rootContainerObj.transform.localScale = new Vector3(1, 1, 1);
                }
                else if (DisplayController.CurrentDisplayType == DisplayController.DisplayType.FullHd)
                {
                    _rootContainerObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                }
                else if (DisplayController.CurrentDisplayType == DisplayController.DisplayType.Retina)
                {
                    _rootContainerObj.transform.localScale = new Vector3(2, 2, 2);
                }
            }
        }

        public int GetRemainingTime()
        {
            // Computed from configured values rather than the running counters; Duration 100,
            // StartDelay 20 and DelayOffset 5 give 115.
            return EmmData.Duration + EmmData.StartDelay - EmmData.DelayOffset;
        }

        /// <summary>
        ///  Paitns all emitter
        /// </summary>
        /// <param name="color"></param>
        /// <param name="changeAlpha"></param>
        public void PaintAllEmmiter(Color32 color, bool changeAlpha = false)
        {
            // With changeAlpha false each key keeps its old alpha and only RGB is replaced; with
            // true the whole color, alpha included, is overwritten.
            for (int i = 0; i < PartData.ColorKeys.Length; i++)
            {
                if (changeAlpha)
                {
                    PartData.ColorKeys[i] = color;
                }
                else
                {
                    byte alpha = PartData.ColorKeys[i].a;
                    PartData.ColorKeys[i] = color;
                    PartData.ColorKeys[i].a = alpha;
                }
            }

            // Recurses into direct child emitters, and each of them recurses further, so the whole
            // emitter tree is repainted.
            foreach (Transform child in transform)
            {
                var childComponent = child.transform.gameObject.GetComponent<ZennerelEmitter>();
                if (childComponent != null) childComponent.PaintAllEmmiter(color, changeAlpha);
            }
        }

        /// <summary>
        /// Inits global container
        /// </summary>
        void InitGlobalContainer()
        {
            // A top-level emitter shares one scene-wide container found by name.
            if (gameObject.transform.parent == null)
            {
                _globContainerObj = GameObject.Find("GlobalEmmitersContainer");
                if (_globContainerObj == null)
                {
                    _globContainerObj = new GameObject("GlobalEmmitersContainer");
                }
            }
            else
            {
                // A nested emitter uses a container under its own parent, as a sibling, so the
                // particles stay in the parent's hierarchy without following this emitter's own
                // movement.
                _globContainerObj = GOManager.GetChildByName(gameObject.transform.parent.gameObject, "GlobalEmmitersContainer");
                if (_globContainerObj == null)
                {
                    _globContainerObj = new GameObject("GlobalEmmitersContainer");
                    _globContainerObj.transform.parent = gameObject.transform.parent.gameObject.transform;
                    _globContainerObj.transform.localPosition = Vector3.zero;
                    _globContainerObj.transform.localScale = Vector3.one;
                }
            }

        }

        /// <summary>
        /// One logical step per physics tick, so durations, delays and timers are all counted in
        /// fixed steps, not seconds.
        /// </summary>
        void FixedUpdate()
        {
            UpdateLogic();
        }

        void UpdateLogic()
        {
            // The global freeze halts every counter, the custom and particle timers included.
            if (EmitterGlobalData.FreezeEmmiter)
            {
                return;
            }
            // In the editor the hierarchy can change at any moment, so the parent check is
            // repeated each step instead of only in InitEmmiter.
            if (!Application.isPlaying)
            {
                if (transform.parent != null)
                {
                    parentEmitter = transform.parent.gameObject.GetComponent<ZennerelEmitter>();
                    if (parentEmitter != null) _isChild = true;
                }
                else _isChild = false;
            }

            // Both timers count down whether or not the emitter is running.
            if (_customTimerCnt > 0)
            {
                _customTimerCnt--;
            }
            if (_lastParticleTimer > 0)
            {
                _lastParticleTimer--;
            }
            if (EmmData.state)
            {
                // StartDelay 20 with DelayCount starting at 0 gives 20 idle steps; emission begins
                // on the 21st.
                if (EmmData.DelayCount >= EmmData.StartDelay)
                {

                    Updateduration();
                    UpdateEmission();
                }
                else
                {
                    EmmData.DelayCount++;
                }
            }
            // Clear handoff is checked before the stop actions, so during the same step that a
            // cycle ends the clear callback can move to a child.
            CheckOnClearActions();
            CheckOnStopActions();
        }

        /// <summary>
        /// Checks on stop actions
        /// </summary>
        void CheckOnStopActions()
        {
            // This block runs once per stop: on the first step the emitter is stopped, until
            // PlayEmitter starts it again.
            if (!EmmData.state && !_stopActionsDone)
            {
                _stopActionsDone = true;

                #region Користувицькі події
                // OnStopAllAction is meant to fire when the whole tree is done; with no children
                // that is now.
                if (OnStopAction != null) OnStopAction();
                if (OnStopAllAction != null)
                {
                    if (EmmData.childEmmitersList.Count <= 0)
                    {
                        if (OnStopAllAction != null)
                        {
                            OnStopAllAction();
                        }
                    }
                    else
                    {
                        // Looks among running children for the one with the largest
                        // GetRemainingTime above this emitter's. For example, with this emitter at
                        // 115 and running children at 80 and 150, the 150 child is chosen.
                        bool found = false;
                        var toEmit = this;
                        foreach (var chlidEmm in EmmData.childEmmitersList)
                        {
                            if (chlidEmm.EmmData.state)
                            {
                                if (toEmit.GetRemainingTime() < chlidEmm.GetRemainingTime())
                                {
                                    toEmit = chlidEmm;
                                    found = true;
                                }
                            }
                        }
                        if (!found)
                        {
                            if (OnStopAllAction != null)
                            {
                                OnStopAllAction();
                            }
                        }
                        else
                        {
                            // The chosen child's own OnStopAction is replaced, so the stop-all
                            // callback fires when that child stops.
                            toEmit.OnStopAction = OnStopAllAction;
                        }
                    }

                }
                #endregion

                // Destroying the GameObject also removes its ParticlesContainer child and the
                // particles in it; particles placed in the global or root container remain.
                if (Application.isPlaying)
                {
                    if (EmmData.DestroyOnStop)
                    {
                        DestroyImmediate(gameObject);
                    }
                }
            }
        }

        void CheckOnClearActions()
        {
            // Runs every step while the emitter is stopped and still holds the callback.
            if (!EmmData.state && OnClearParticlesAction != null)
            {
                bool found = false;
                var toEmit = this;
                // Picks a child that still has live particles and whose template ParticleLifeFloat
                // is longer than the current pick, starting from this emitter.
                foreach (var chlidEmm in EmmData.childEmmitersList)
                {
                    if (chlidEmm.CurrentParticleCount > 0)
                    {
                        if (chlidEmm.PartData.ParticleLifeFloat > toEmit.PartData.ParticleLifeFloat)
                        {
                            toEmit = chlidEmm;
                            found = true;
                            Debug.Log(1);
                        }
                    }
                }
                if (found)
                {
                    // The callback moves to the child and is cleared here, so it can fire only
                    // once, from the child's DecreaseParticleCount.
                    toEmit.OnClearParticlesAction = OnClearParticlesAction;
                    OnClearParticlesAction = null;
                }
            }
        }

        /// <summary>
        /// Toggles emitter flip for this emitter and its children
        /// </summary>
        public void FlipParams()
        {
            // The lock also stops the recursion, so children of a locked emitter are not flipped.
            if (!PartData.LockFlipEmmiter)
            {
                PartData.FlipEmitter = !PartData.FlipEmitter;

                foreach (Transform child in transform)
                {
                    var childComponent = child.GetComponent<ZennerelEmitter>();
                    if (childComponent != null) childComponent.FlipParams();

                }
            }
        }

        /// <summary>
        /// Sets emitter flip for this emitter and its children
        /// </summary>
        public void FlipParams(bool state)
        {
            // Same lock rule as the toggle version: a locked emitter neither changes nor passes
            // the state on.
            if (!PartData.LockFlipEmmiter)
            {
                PartData.FlipEmitter = state;

                foreach (Transform child in transform)
                {
                    var childComponent = child.GetComponent<ZennerelEmitter>();
                    if (childComponent != null) childComponent.FlipParams(state);
                }
            }
        }

        /// <summary>
        /// Call on destroy
        /// </summary>
        void OnDestroy()
        {

            // The block sets PartData to null itself, so this check keeps a second pass from
            // touching the released data.
            if (PartData != null)
            {
                if (PartData.renderMaterial != null)
                {
                    PartData.renderMaterial = null;
                }
                if (PartData.sprite != null && PartData.sprite.Length > 0)
                {
                    for (int i = 0; i < PartData.sprite.Length; i++)
                    {
                        PartData.sprite[i] = null;
                    }
                }

                EmmData.childEmmitersList.Clear();
                _globContainerObj = null;
                EmmData = null;
                PartData = null;
                parentEmitter = null;
                OnPlayAction = null;
                OnStopAction = null;
                OnClearParticlesAction = null;
                OnIterationAction = null;
                OnStopAllAction = null;
            }
          
        }


        /// <summary>
        /// Updates duration logic
        /// </summary>
        void Updateduration()
        {
            // The countdown is scaled by EmitterGlobalData.TimeLapse; with TimeLapse 1 and
            // Duration 100 the cycle ends after 100 emitting steps.
            EmmData.DurartionCount -= 1 * EmitterGlobalData.TimeLapse;

            // Re-aims the emitter every emitting step when random rotation per frame is enabled.
            if (EmmData.RandomAngleEachFrame && EmmData.EmmStartRotationType == EmmiterData.EmmStartRotationE.Random)
            {
                transform.eulerAngles = new Vector3(0.0f, 0.0f, UnityEngine.Random.Range(EmmData.EmmiterStartRotation.x, EmmData.EmmiterStartRotation.y));
            }
            if (EmmData.DurartionCount <= 0)
            {
                // A non-looping emitter stops here, and CheckOnStopActions fires its callbacks
                // later in the same step; a looping one keeps running.
                EmmData.state = EmmData.Looping;
                EmmData.simulate_editor = EmmData.Looping;
                if (EmmData.Looping && OnIterationAction != null) OnIterationAction();

                if (EmmData.Looping && EmmData.EmmStartRotationType == EmmiterData.EmmStartRotationE.Random)
                {
                    transform.eulerAngles = new Vector3(0.0f, 0.0f, UnityEngine.Random.Range(EmmData.EmmiterStartRotation.x, EmmData.EmmiterStartRotation.y));
                }
                // Random values are rolled again for the next cycle, or for the next play in the
                // non-looping case.
                if (EmmData.DurationType == EmmiterData.DurationEnum.Random)
                {
                    EmmData.Duration = (int)UnityEngine.Random.Range(EmmData.DurationRnd.x, EmmData.DurationRnd.y);
                }
                if (EmmData.EmissionType == EmmiterData.EmissionEnum.Random)
                {
                    EmmData.EmissionRate = UnityEngine.Random.Range(EmmData.EmissionRnd.x, EmmData.EmissionRnd.y);
                }
                if (EmmData.DelayType == EmmiterData.DelayEnum.Random)
                {
                    EmmData.StartDelay = (int)UnityEngine.Random.Range(EmmData.StartDelayRnd.x, EmmData.StartDelayRnd.y);
                }
                EmmData.DurartionCount = EmmData.Duration;
                _customTimerCnt = EmmData.CustomTimer;
                // DelayCount goes to 0 rather than DelayOffset, so every looped cycle waits the
                // full StartDelay again.
                EmmData.DelayCount = 0;
                _emissionRateCurr = 0;
            }
        }

        /// <summary>
        /// Updates emission
        /// </summary>
        void UpdateEmission()
        {
            _emissionRateCurr += 0.1f;

            if (_emissionRateCurr >= EmmData.EmissionRate)
            {
                _emissionRateCurr = 0;

                if (Application.isPlaying)
                {
                    // The bounds run from 0 to DisplayController.Width and Height in world units.
                    bool outOfBorders = transform.position.x > DisplayController.Width || transform.position.x < 0 || transform.position.y > DisplayController.Height || transform.position.y < 0;
                    if (EmmData.DestroyOnBorder)
                    {
                        if (outOfBorders)
                        {
                            // The accumulator was already reset, so a burst skipped at the border
                            // is lost, not postponed.
                            return;
                        }
                    }
                }

                // Each burst spawns Denisty particles at once.
                for (int i = 0; i < EmmData.Denisty; i++)
                {
                    CreateParticle();
                }
            }
        }

        /// <summary>
        /// Creats particles
        /// </summary>
        void CreateParticle()
        {
            if (PartData == null)
            {
                return;
            }
            // Round-robin over the variation slots, stepping before use: SpriteVariation 3
            // starting from 0 gives 1, 2, 0, 1. A value of 1 or less always gives 0.
            PartData._countVariation++;
            if (PartData._countVariation > PartData.SpriteVariation - 1)
                PartData._countVariation = 0;

            // If the slot is past the array end or empty, nothing is spawned and no count changes.
            if (PartData.sprite != null && PartData.sprite.Length - 1 >= PartData._countVariation && PartData.sprite[PartData._countVariation] != null)
            {

                GameObject tObject = Instantiate(PartData.sprite[PartData._countVariation]);

                tk2dBaseSprite sprite = tObject.GetComponent<tk2dBaseSprite>();
                Utilites.MeshGenerator.GeneratedMesh meshComponentNew = null;

                bool isEmitter = false;
                bool isMesh = false;

                // The prefab is classified as a tk2d sprite, then as a generated mesh, then as a
                // nested emitter. A nested emitter is started at once, and anything else is
                // destroyed and skipped.
                if (sprite == null)
                {
                    meshComponentNew = tObject.GetComponent<Utilites.MeshGenerator.GeneratedMesh>();
                    if (meshComponentNew == null)
                    {
                        var t = tObject.GetComponent<ZennerelEmitter>();
                        if (t == null)
                        {
                            DestroyImmediate(tObject);
                            return;
                        }
                        isEmitter = true;
						t.PartData.IsEmitter = true;
                        t.PlayEmitter();
                    }
                    else
                    {
                        isMesh = true;
                        PartData.IsMesh = true;
                    }
                }

                // A prefab may already carry the particle component; otherwise one is added.
                Zennerel_particle zennerel_particle = tObject.GetComponent<Zennerel_particle>();

                if (zennerel_particle == null)
                    zennerel_particle = tObject.AddComponent<Zennerel_particle>();

                // Every assignment after this line is a per-particle value layered on top of the
                // cloned template.
                zennerel_particle.PartData.CloneObject(PartData);

                zennerel_particle.PartData._sprite = sprite;
                zennerel_particle.PartData.Mesh = meshComponentNew;
                if (PartData.renderMaterial != null && sprite != null)
                {
                    // Assigning sharedMaterial changes the material every renderer using it
                    // shares, not a per-object copy.
                    sprite.GetComponent<Renderer>().sharedMaterial = PartData.renderMaterial;
                }
				zennerel_particle.PartData.IsEmitter = isEmitter;
                zennerel_particle.PartData.IsMesh = isMesh;

                if (EmmData.RootContainer)
                {
                    if (_rootContainerObj == null) InitRootContainer();
                    // The particle first passes through the particles container at unit local
                    // scale, so it takes on the emitter's world scale. The transform.parent setter
                    // keeps that world scale when the particle moves under the root container.
                    if (!EmmData.LockRootSize)
                    {
                        tObject.transform.parent = _particlesContainerObj.transform;
                        tObject.transform.localScale = Vector3.one;
                    }
                    tObject.transform.parent = _rootContainerObj.transform;
                }
                else if (EmmData.GlobalContainer)
                {
                    if (_globContainerObj == null) InitGlobalContainer();
                    GOManager.SetParent(_globContainerObj, tObject, false);
                    tObject.transform.localScale = Vector3.one;
                }
                else
                {
                    if (_particlesContainerObj == null) InitParticlesContainer();
                    GOManager.SetParent(_particlesContainerObj, tObject, false);
                    tObject.transform.localScale = Vector3.one;
                }
                // Raised only once the particle is placed; it is matched by DecreaseParticleCount.
                CurrentParticleCount++;
                // Gives the particle a reference back to its emitter.
                zennerel_particle.PartData.ParentEmitter = gameObject.GetComponent<ZennerelEmitter>();
                tObject.name = PartData.sprite[PartData._countVariation].name + "_generated";
                // The offset is uniform within plus or minus ParticleRandomStart on each axis, and
                // z is unchanged. An emitter at (100, 50) with (5, 0) places particles at x 95 to
                // 105 and y 50.
                if (PartData.ParticleRandomStart.x != 0f ||
                     PartData.ParticleRandomStart.y != 0f)
                {
                    if (PartData.LocalOffsetPosition)
                    {
                        tObject.transform.localPosition = new Vector3(transform.localPosition.x + UnityEngine.Random.Range(-PartData.ParticleRandomStart.x, PartData.ParticleRandomStart.x),
                       transform.localPosition.y + UnityEngine.Random.Range(-PartData.ParticleRandomStart.y, PartData.ParticleRandomStart.y), transform.localPosition.z);
                    }
                    else
                    {
                        tObject.transform.position = new Vector3(transform.position.x + UnityEngine.Random.Range(-PartData.ParticleRandomStart.x, PartData.ParticleRandomStart.x),
                       transform.position.y + UnityEngine.Random.Range(-PartData.ParticleRandomStart.y, PartData.ParticleRandomStart.y), transform.position.z);
                    }

                }
                else
                {
                    tObject.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                }

                // Normal mode applies the fixed start rotation. Otherwise a random 0 to
                // RandomAngle is added per axis, and unless LockParticleAngle is set the emitter's
                // z angle is added on top.
                if (PartData.StartRotationType == ParticleData.PartcStartRotationE.Normal)
                {
                    if (PartData.ParticleStartRotation != Vector3.zero)
                    {
                        tObject.transform.Rotate(PartData.ParticleStartRotation.x, PartData.ParticleStartRotation.y, PartData.ParticleStartRotation.z);
                    }
                }
                else
                {
                    tObject.transform.Rotate(PartData.ParticleStartRotation.x + UnityEngine.Random.Range(0, PartData.RandomAngle.x), PartData.ParticleStartRotation.y + UnityEngine.Random.Range(0, PartData.RandomAngle.y), PartData.ParticleStartRotation.z + UnityEngine.Random.Range(0, PartData.RandomAngle.z));
                }

                if (!PartData.LockParticleAngle)
                    tObject.transform.Rotate(0f, 0, gameObject.transform.eulerAngles.z);

                // Despite the name this is an angle in degrees inside the MiMaxSpeedVector cone,
                // shifted by FlipAngle when flipped.
                float speed = UnityEngine.Random.Range(PartData.MiMaxSpeedVector.x, PartData.MiMaxSpeedVector.y);

                if (PartData.FlipEmitter && !PartData.LockFlipEmmiter)
                {
                    speed += PartData.FlipAngle;
                }
                if (PartData.autoRotate)
                {
                    tObject.transform.Rotate(0f, 0, (speed));
                }
                // The emitter is turned by that angle just long enough to read transform.right as
                // the direction, then turned back. At emitter z 0 and an angle of 30 the direction
                // is about (0.87, 0.5, 0).
                gameObject.transform.Rotate(0f, 0, (speed));
                zennerel_particle.PartData.SpeedVector = gameObject.transform.right;
                gameObject.transform.Rotate(0f, 0, -(speed));
                zennerel_particle.PartData.SpeedYFloat = PartData.SpeedFloat;
                zennerel_particle.PartData.ZOrder = 0.0f;
                zennerel_particle.PartData.DestroyOnBorder = EmmData.DestroyOnBorder;

                if (PartData.SortByFirst)
                {
                    zennerel_particle.PartData.ZOrder += (float)CurrentParticleCount * 0.001f;
                }
                if (PartData.ParticleLifeType == ParticleData.ParticleLifeE.Random)
                {
                    zennerel_particle.PartData.ParticleLifeFloat = UnityEngine.Random.Range(PartData.ParticleLife.x, PartData.ParticleLife.y);
                }
                else zennerel_particle.PartData.ParticleLifeFloat = PartData.ParticleLife.x;
                zennerel_particle.PartData.RotationSpeed = PartData.ParticleRotationSpeed;

                zennerel_particle.PartData.ScaleSpeed = PartData.ParticleScaleSpeed;
                zennerel_particle.PartData.GravityCurve = PartData.Gravity;

                // The floor is an absolute y, fixed at spawn: emitter y 100 with floor x -20 gives
                // 80.
                if (PartData.FloorParticleType == ParticleData.PartcFloorE.Normal)
                {
                    zennerel_particle.PartData.ParticleFloorVal = transform.position.y + PartData.ParticleFloor.x;
                }
                else
                {
                    zennerel_particle.PartData.ParticleFloorVal = transform.position.y + UnityEngine.Random.Range(PartData.ParticleFloor.x, PartData.ParticleFloor.y);
                }

                zennerel_particle.PartData.AutoRotateAngleMod = PartData.ParticleStartRotation.z;
                zennerel_particle.PartData.PrewarmFrames = EmmData.PrewarmFrames;
                zennerel_particle.PartData.Fliped = PartData.FlipEmitter;
                zennerel_particle.PartData.UseTweenAsUpdate = EmmData.UseTweenParticle;

                // Mirrors the particle horizontally when the emitter is flipped and particle
                // flipping is locked to it.
                if (PartData.FlipEmitter && PartData.LockFlipParticle)
                {
                    tObject.transform.localScale = new Vector3(-1, 1, 1);
                }

                // Depth comes from the emitter's z plus 0.01 per variation index, so z 2 with
                // index 2 gives 2.02.
                zennerel_particle.PartData.ZOrder = (gameObject.transform.position.z) + (PartData._countVariation * 0.01f);
                if (sprite != null)
                {
                    // In random mode each axis is drawn between ParticleSize and
                    // ParticleRandomSize. The starting color is the first color key, so ColorKeys
                    // must not be empty.
                    if (PartData.StartScaleType == ParticleData.StartScaleE.Random && PartData.ParticleRandomSize != Vector2.zero)
                    {
                        sprite.scale = new Vector3(UnityEngine.Random.Range(PartData.ParticleSize.x, PartData.ParticleRandomSize.x), UnityEngine.Random.Range(PartData.ParticleSize.y, PartData.ParticleRandomSize.y), 1);
                    }
                    else
                    {
                        sprite.scale = new Vector3(PartData.ParticleSize.x, PartData.ParticleSize.y, 1);
                    }
                    sprite.color = PartData.ColorKeys[0];
                }

                if (meshComponentNew != null)
                {
                    if (PartData.StartScaleType == ParticleData.StartScaleE.Random && PartData.ParticleRandomSize != Vector2.zero)
                    {
                        meshComponentNew.Scale = new Vector3(UnityEngine.Random.Range(PartData.ParticleSize.x, PartData.ParticleRandomSize.x), UnityEngine.Random.Range(PartData.ParticleSize.y, PartData.ParticleRandomSize.y), 1);
                    }
                    else
                    {
                        meshComponentNew.Scale = new Vector3(PartData.ParticleSize.x, PartData.ParticleSize.y, 1);
                    }
                    meshComponentNew.ColorVerts = PartData.ColorKeys[0];
                }

                // Truncated to whole steps, so a life of 45.8 gives 45. Each new spawn overwrites
                // it, even with a shorter life.
                _lastParticleTimer = (int)zennerel_particle.PartData.ParticleLifeFloat;
            }
        }

        /// <summary>
        /// Rotates emmiter
        /// </summary>
        /// <param name="angle">Angle.</param>
        public void RotateEmitter(Vector3 angle)
        {
            if (EmmData.Vector != null)
            {
                // Sets absolute angles on the direction marker objects, and offsets the min and
                // max markers by the cone bounds that CreateParticle draws the particle direction
                // from.
                EmmData.Vector.transform.eulerAngles = angle;
            }
            if (EmmData.VectorMin != null && EmmData.VectorMax != null && EmmData.VectorMirror != null)
            {
                EmmData.VectorMin.transform.eulerAngles = angle;
                EmmData.VectorMax.transform.eulerAngles = angle;
                EmmData.VectorMirror.transform.eulerAngles = angle;
                EmmData.VectorMin.transform.Rotate(0f, 0f, PartData.MiMaxSpeedVector.x);
                EmmData.VectorMax.transform.Rotate(0f, 0f, PartData.MiMaxSpeedVector.y);

            }
        }

        /// <summary>
        /// Rotates emmiter dynamicly
        /// </summary>
        /// <param name="angle">Angle.</param>
        public void RotateDynamicEmitter(Vector3 angle)
        {
            if (EmmData.Vector != null)
            {
                // Relative counterpart of RotateEmitter: the angle is added to the markers'
                // current rotation.
                EmmData.Vector.transform.Rotate(angle);
            }
            if (EmmData.VectorMin != null && EmmData.VectorMax != null && EmmData.VectorMirror != null)
            {
                EmmData.VectorMin.transform.Rotate(angle);
                EmmData.VectorMax.transform.Rotate(angle);
                EmmData.VectorMirror.transform.Rotate(angle);
                EmmData.VectorMin.transform.Rotate(0f, 0f, PartData.MiMaxSpeedVector.x);
                EmmData.VectorMax.transform.Rotate(0f, 0f, PartData.MiMaxSpeedVector.y);
            }
        }

        void UpdatePrewarm()
        {
            // Runs whole logic steps at once, including delay, spawning and stop checks, so the
            // effect appears already in progress.
            if (EmmData.PrewarmFrames > 0)
            {
                for (int i = 0; i < EmmData.PrewarmFrames; i++)
                {
                    UpdateLogic();
                }
            }
        }

        /// <summary>
        /// Plays emitter
        /// </summary>
        public void PlayEmitter()
        {
            // Returning early keeps repeated calls from restarting an emitter that is already
            // running.
            if (EmmData.state) return;
            if (OnPlayAction != null) OnPlayAction();
            EmmData.DurartionCount = EmmData.Duration;
            _customTimerCnt = EmmData.CustomTimer;
            // The delay counter starts at DelayOffset, so the offset shortens the first wait.
            EmmData.DelayCount = EmmData.DelayOffset;
            EmmData.simulate_editor = true;
            EmmData.state = true;
            _stopActionsDone = false;

            // A full accumulator makes the first emitting step fire a burst at once.
            if (EmmData.PrewarmEmission)
            {
                _emissionRateCurr = EmmData.EmissionRate;
            }
            // Rebuilt from the direct children on each play. Each child gets this emitter's
            // PrewarmFrames and is played, and prewarms itself, before this emitter prewarms.
            EmmData.childEmmitersList.Clear();
            foreach (Transform child in transform)
            {
                var childComponent = child.GetComponent<ZennerelEmitter>();
                if (childComponent != null)
                {
                    childComponent.EmmData.PrewarmFrames = EmmData.PrewarmFrames;
                    childComponent.PlayEmitter();

                    EmmData.childEmmitersList.Add(childComponent);
                }
            }
            UpdatePrewarm();
        }

        /// <summary>
        /// Stops emitter
        /// </summary>
        public void StopEmitter()
        {
            EmmData.DurartionCount = EmmData.Duration;
            // Zeroing the timer makes TimerFinished report true right after a manual stop.
            _customTimerCnt = 0;
            EmmData.DelayCount = EmmData.DelayOffset;
            EmmData.state = false;

            // A manual stop calls OnStopAction at once, then stops every direct child emitter
            // recursively.
            if (OnStopAction != null) OnStopAction();

            foreach (Transform child in transform)
            {
                var childComponent = child.GetComponent<ZennerelEmitter>();
                if (childComponent != null) childComponent.StopEmitter();
            }
        }


        /// <summary>
        /// Gets state of emitter and all child including them particles
        /// </summary>
        /// <returns></returns>
        public bool GetEmmState(bool checkParticles = true)
        {
            bool needStop = true;
            // Only a top emitter scans its list. A child counts as active if it is running, or,
            // when checkParticles is set, if its particle timer is still positive or its own state
            // check says so.
            if (!_isChild)
            {
                foreach (ZennerelEmitter child in EmmData.childEmmitersList)
                {
                    if (child.gameObject.activeInHierarchy)
                    {
                        if (checkParticles)
                        {
                            if (child.EmmData.state || child._lastParticleTimer > 0 || child.GetEmmState(checkParticles))
                            {
                                needStop = false;
                                break;
                            }
                        }

                        else
                        {
                            if (child.EmmData.state || child.GetEmmState(checkParticles))
                            {
                                needStop = false;
                                break;
                            }
                        }
                    }
                }
            }


            // Returns false only when no child is active, this emitter is stopped and, when
            // particles are checked, the last particle's timer has run out; for example, a stopped
            // parent with a running child returns true.
            if (checkParticles)
            {
                if (needStop && !EmmData.state && _lastParticleTimer <= 0)
                {
                    return false;
                }
            }
            else
            {
                if (needStop && !EmmData.state)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets timer flag
        /// </summary>
        /// <returns><c>true</c>, if finished, <c>false</c> otherwise.</returns>
        public bool TimerFinished()
        {
            // Stays true while the emitter is idle, because PlayEmitter reloads the counter from
            // CustomTimer; a CustomTimer of 0 reports finished right away.
            return _customTimerCnt <= 0;
        }

    }
}
