/*
 * Holds the serializable settings of one emitter: durations, delays, emission rate, start
 * rotation, container and lifecycle flags, child emitters and direction objects. Each group of
 * settings keeps a small Normal/Random or Float/Slider enum next to its fixed value and its
 * Vector2 pair fields. CloneObject copies one instance's settings onto another, field by field, so
 * an existing instance can take over a template's values without being recreated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Core.ParticlesSystem
{
    [Serializable]
    public class EmmiterData
    {
        public enum EmissionEnum { Normal, Random }
        public enum ParticleVectordirE { Float, Slider }
        public enum DelayEnum { Normal, Random }
        public enum EmmStartRotationE { Normal, Random }
        public enum DurationEnum { Normal, Random }
        public int Duration;
        /// <summary>
        /// Static defaults read by the field initializers below. Vector2 is a struct, so each field
        /// gets its own copy, and changing one field never alters another field or these statics.
        /// </summary>
        private static Vector2 _vector2Zero = Vector2.zero;
        private static Vector2 _vector2One = Vector2.one;
        public Vector2 DurationRandom = _vector2Zero;
        public DurationEnum DurationType;
        public int Delay;
        public int StartDelay;
        public Vector2 StartDelayRnd = _vector2Zero;
        public int DelayOffset;
        public float DelayCount;
        /// <summary>
        /// Defaults to true, unlike the other bool flags in this class, which all start false.
        /// </summary>
        public bool DelayToZero = true;
        public Vector2 DelayRnd = _vector2Zero;
        public DelayEnum DelayType;
        public float EmissionRate;
        public bool PrewarmEmission;
        public Vector2 EmissionRnd = _vector2Zero;
        public Vector2 EmissionRateRnd = _vector2Zero;
        public EmissionEnum EmissionType;
        public bool state;
        public float StartAngle;
        public bool RandomAngleEachFrame;
        public EmmStartRotationE EmmStartRotationType;
        public Vector2 EmmiterStartRotation = _vector2Zero;
        public float DurartionCount;
        public Vector2 DurationRnd = _vector2Zero;
        /// <summary>
        /// Starts at 1 rather than 0 for new instances; CloneObject overwrites it with the source's
        /// value.
        /// </summary>
        public int Denisty = 1;
        public float CustomTimer;
        public int PrewarmFrames;
        public bool ShowGizmos;
        public bool GlobalContainer;
        public bool RootContainer;
        public string customName = string.Empty;
        public bool Looping;
        public bool PlayOnAwake;
        public bool DestroyOnStop;
        public bool DestroyOnBorder;
        public bool UseTweenParticle;
        public bool InitTweenParamsByEmmiter;
        /// <summary>
        /// Starts as an empty list, so a new instance never holds null here. CloneObject replaces
        /// it with the source's list object.
        /// </summary>
        public List<ZennerelEmitter> childEmmitersList = new List<ZennerelEmitter>();
        public GameObject Vector;
        public GameObject VectorMin;
        public GameObject VectorMax;
        public GameObject VectorMirror;
        public ParticleVectordirE ParticleVectorDirType;
        public bool LockRootSize;
        public bool simulate_editor;

        /// <summary>
        /// Clone settings values from another data object
        /// </summary>
        public void CloneObject(EmmiterData data)
        {
            // Copies the settings from data into this instance, so data must not be null because
            // its fields are read directly. Ints, floats, bools, enums and Vector2 structs are
            // copied by value. The four GameObject fields (Vector, VectorMin, VectorMax and
            // VectorMirror) are not assigned here and keep this instance's own references.
            Duration = data.Duration;
            DurationRandom = data.DurationRandom;
            DurationType = data.DurationType;

            Delay = data.Delay;
            StartDelay = data.StartDelay;
            StartDelayRnd = data.StartDelayRnd;
            DelayOffset = data.DelayOffset;
            DelayCount = data.DelayCount;
            DelayRnd = data.DelayRnd;
            DelayType = data.DelayType;

            PrewarmFrames = data.PrewarmFrames;

            EmissionRnd = data.EmissionRnd;
            EmissionRate = data.EmissionRate;
            PrewarmEmission = data.PrewarmEmission;
            EmissionRateRnd = data.EmissionRateRnd;
            EmissionType = data.EmissionType;

            state = data.state;

            StartAngle = data.StartAngle;
            RandomAngleEachFrame = data.RandomAngleEachFrame;
            EmmStartRotationType = data.EmmStartRotationType;
            EmmiterStartRotation = data.EmmiterStartRotation;

            DurartionCount = data.DurartionCount;
            DurationRnd = data.DurationRnd;
            Denisty = data.Denisty;

            CustomTimer = data.CustomTimer;

            ShowGizmos = data.ShowGizmos;
            GlobalContainer = data.GlobalContainer;
            RootContainer = data.RootContainer;

            Looping = data.Looping;
            PlayOnAwake = data.PlayOnAwake;
            DestroyOnStop = data.DestroyOnStop;
            DestroyOnBorder = data.DestroyOnBorder;
            UseTweenParticle = data.UseTweenParticle;
            InitTweenParamsByEmmiter = data.InitTweenParamsByEmmiter;
            LockRootSize = data.LockRootSize;
            simulate_editor = data.simulate_editor;

            customName = data.customName;

            // The list is assigned by reference, so afterwards both objects hold the same List
            // instance: adding or removing a child emitter through either one is seen through the
            // other.
            childEmmitersList = data.childEmmitersList;
            ParticleVectorDirType = data.ParticleVectorDirType;
        }
    }
}
