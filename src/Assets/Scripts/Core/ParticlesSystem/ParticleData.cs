/*
 * Holds the serializable settings and running state of a particle: sprite or mesh source, color
 * keys, lifetime, size, rotation, gravity, floor, speed, flip and auto-rotation values, plus the
 * emitter it belongs to. Enum fields beside each group pick a variant such as Normal/Random or
 * Disabled/Float/Curve. CloneObject copies another instance's values onto this one, giving it
 * fresh copies of the two child lists while arrays, curves and object references stay shared.
 * Clear drops most object references and empties the lists, leaving the value settings untouched.
 */
using System.Collections.Generic;
using Assets.Scripts.Utilites.MeshGenerator;
using UnityEngine;

namespace Assets.Scripts.Core.ParticlesSystem
{
    [System.Serializable]
    public class ParticleData
    {
        public bool IsEmitter;
        public bool IsMesh;

        public int PrewarmFrames;
        public int SpriteVariation = 1;
        public int _countVariation;

        public GameObject[] sprite;

        public Material renderMaterial;

        /// <summary>
        /// Static readonly defaults used by the Vector2 initializers. Each field gets its own
        /// struct copy, so later edits to a field never reach these statics.
        /// </summary>
        private static readonly Vector2 _vector2Zero = Vector2.zero;
        private static readonly Vector2 _vector2One = Vector2.one;

        /// <summary>
        /// Opaque white, with all four channels at 255. Every entry of ColorKeys starts with this
        /// value.
        /// </summary>
        public static readonly Color32 defaultColor = new Color32(255, 255, 255, 255);
        public int ColorKeysCount = 2;

        /// <summary>
        /// The array has four slots while ColorKeysCount starts at 2, so the count and the array
        /// length are separate values. CloneObject copies the count and shares the array itself.
        /// </summary>
        public Color32[] ColorKeys = { defaultColor, defaultColor, defaultColor, defaultColor };

        public enum ParticleLifeE { Normal, Random }

        public ParticleLifeE ParticleLifeType;
        /// <summary>
        /// Default lifetime of 100 in both components.
        /// </summary>
        public Vector2 ParticleLife = new Vector2(100, 100);
        public float ParticleLifeFloat;

        public enum StartScaleE { Normal, Random }
        public Vector2 ParticleSize = _vector2One;
        public Vector2 ParticleRandomSize = _vector2Zero;
        public StartScaleE StartScaleType;
        public Vector3 ParticleStartRotation;
        public Vector3 RandomAngle;
        public Vector2 EmmiterStartRotation = _vector2Zero;

        public enum PartcStartRotationE { Normal, Random }
        public PartcStartRotationE StartRotationType;

        public Vector2 ParticleRandomStart = _vector2Zero;
        public Vector3 ParticleRotationSpeed;
        public Vector3 ParticleScaleSpeed;
        /// <summary>
        /// A flat curve with value 1 at time 0 and at time 1, so evaluating it anywhere in that
        /// range yields 1.
        /// </summary>
        public AnimationCurve TimeFactor = AnimationCurve.Linear(0, 1, 1, 1);
        public bool LocalOffsetPosition;

        public AnimationCurve ScaleCurveX;
        public AnimationCurve ScaleCurveY;

        public enum ScaleParticleE { Normal, CurveXY, CurveSingle, Relative }

        public ScaleParticleE ScaleParticleType;

        public enum GravityEnum { Disabled, Float, Curve }
        public enum PartcFloorE { Disabled, Normal, Random }

        //Gravity
        public float GravityFloat;
        public float GravityIncVal;
        public AnimationCurve Gravity;
        public GravityEnum GravityType;

        //Floor Y
        public float ParticleFloorVal;
        public Vector2 ParticleFloor = _vector2Zero;
        public PartcFloorE FloorParticleType;

        //Speed
        public enum SpeedEnum { Disabled, Float, Curve }
        public SpeedEnum SpeedType;
        public Vector3 ParticleSpeedVec;
        public bool SortByFirst;

        public AnimationCurve ParticleSpeed;
        public float SpeedValue;
        public float SpeedFloat = 1;
        public float SpeedYFloat = 1;
        public Vector2 MiMaxSpeedVector = _vector2Zero;

        //Auto Rotation
        public bool autoRotate;
        public bool AutoRotateUpdate;
        public float AutoRotateUpdateTime = 1;

        //Flip
        public bool FlipEmitter;
        public bool LockFlipParticle;
        public bool LockFlipEmmiter;
        public bool LockParticleAngle;
        public float FlipAngle;

        public tk2dBaseSprite _sprite;
        public GeneratedMesh Mesh;
        public List<tk2dBaseSprite> SpriteChildList = new List<tk2dBaseSprite>();
        public List<GeneratedMesh> MeshChildList = new List<GeneratedMesh>();

        public float LifeOnePercent = 5;
        public float LifeCurrPercent = 5;
        public bool LockFlip;
        public bool UseTweenAsUpdate;
        
        //color transition
        public Vector4 ColorSpeed;
        public float _colorKeyUnit;
        /// <summary>
        /// Starts at -1, which is not a valid index into ColorKeys.
        /// </summary>
        public int curKeyColor = -1;
        public Color32 currColor;
        public Vector3 RotationSpeed;
        public Vector3 ScaleSpeed;
        /// <summary>
        /// New instances start with this set. CloneObject does not copy it, so a cloned instance
        /// keeps its own value.
        /// </summary>
        public bool NeedInitialization = true;
        public float ZOrder;
        public bool Fliped;

        public enum FLipByEnum { X, Y, XY }

        public bool DestroyOnBorder;
        public float Speed; //скорость движения

        public float AutoRotateAngleMod = 1;
        public Vector3 _previousRotationHolder = Vector3.zero;


        public AnimationCurve GravityCurve;

        public float ScaleFloatX;
        public float ScaleFloatY;
        public Vector2 _scaleSpeedCurve = _vector2Zero;
        public Vector3 SpeedVector;

        public ZennerelEmitter ParentEmitter;

        /// <summary>
        /// Clone settings values from another data object
        /// </summary>
        public void CloneObject(ParticleData data)
        {
            // Copies the values of data onto this instance, so data must be non-null. Value types
            // and structs are copied. Arrays (sprite, ColorKeys), AnimationCurve objects, the
            // material, sprites, meshes and ParentEmitter are assigned by reference, so both
            // instances then point at the same objects; editing a curve's keys through one is
            // visible through the other. LocalOffsetPosition and NeedInitialization are not
            // assigned and keep this instance's values.
            IsEmitter = data.IsEmitter;
            IsMesh = data.IsMesh;
            PrewarmFrames = data.PrewarmFrames;
            SpriteVariation = data.SpriteVariation;
            _countVariation = data._countVariation;
            sprite = data.sprite;
            renderMaterial = data.renderMaterial;
            ColorKeysCount = data.ColorKeysCount;
            ColorKeys = data.ColorKeys;
            ParticleLifeType = data.ParticleLifeType;
            ParticleLife = data.ParticleLife;
            ParticleLifeFloat = data.ParticleLifeFloat;
            ParticleSize = data.ParticleSize;
            ParticleRandomSize = data.ParticleRandomSize;
            StartScaleType = data.StartScaleType;
            ParticleStartRotation = data.ParticleStartRotation;
            RandomAngle = data.RandomAngle;
            EmmiterStartRotation = data.EmmiterStartRotation;
            StartRotationType = data.StartRotationType;
            ParticleRandomStart = data.ParticleRandomStart;
            ParticleRotationSpeed = data.ParticleRotationSpeed;
            ParticleScaleSpeed = data.ParticleScaleSpeed;
            TimeFactor = data.TimeFactor;
            ScaleCurveX = data.ScaleCurveX;
            ScaleCurveY = data.ScaleCurveY;
            ScaleParticleType = data.ScaleParticleType;
            GravityFloat = data.GravityFloat;
            GravityIncVal = data.GravityIncVal;
            Gravity = data.Gravity;
            GravityType = data.GravityType;
            ParticleFloorVal = data.ParticleFloorVal;
            ParticleFloor = data.ParticleFloor;
            FloorParticleType = data.FloorParticleType;
            SpeedType = data.SpeedType;
            ParticleSpeedVec = data.ParticleSpeedVec;
            SortByFirst = data.SortByFirst;
            ParticleSpeed = data.ParticleSpeed;
            SpeedValue = data.SpeedValue;
            SpeedFloat = data.SpeedFloat;
            SpeedYFloat = data.SpeedYFloat;
            MiMaxSpeedVector = data.MiMaxSpeedVector;
            autoRotate = data.autoRotate;
            AutoRotateUpdate = data.AutoRotateUpdate;
            AutoRotateUpdateTime = data.AutoRotateUpdateTime;
            FlipEmitter = data.FlipEmitter;
            LockFlipParticle = data.LockFlipParticle;
            LockFlipEmmiter = data.LockFlipEmmiter;
            LockParticleAngle = data.LockParticleAngle;
            FlipAngle = data.FlipAngle;
            _sprite = data._sprite;
            Mesh = data.Mesh;
            // Both child lists are rebuilt as new List instances holding the same elements. Later
            // Add or Remove calls on this instance's lists therefore do not affect data's lists,
            // and Clear on this instance leaves data's lists intact.
            SpriteChildList = new List<tk2dBaseSprite>(data.SpriteChildList);
            MeshChildList = new List<GeneratedMesh>(data.MeshChildList);
            LifeOnePercent = data.LifeOnePercent;
            LifeCurrPercent = data.LifeCurrPercent;
            LockFlip = data.LockFlip;
            UseTweenAsUpdate = data.UseTweenAsUpdate;
            ColorSpeed = data.ColorSpeed;
            _colorKeyUnit = data._colorKeyUnit;
            curKeyColor = data.curKeyColor;
            currColor = data.currColor;
            RotationSpeed = data.RotationSpeed;
            ScaleSpeed = data.ScaleSpeed;
            ZOrder = data.ZOrder;
            Fliped = data.Fliped;
            DestroyOnBorder = data.DestroyOnBorder;
            Speed = data.Speed;
            AutoRotateAngleMod = data.AutoRotateAngleMod;
            _previousRotationHolder = data._previousRotationHolder;
            GravityCurve = data.GravityCurve;
            ScaleFloatX = data.ScaleFloatX;
            ScaleFloatY = data.ScaleFloatY;
            _scaleSpeedCurve = data._scaleSpeedCurve;
            SpeedVector = data.SpeedVector;
            ParentEmitter = data.ParentEmitter;
        }

        public void Clear()
        {
            // Empties the child lists and nulls the sprite array, material, color key array,
            // sprite, mesh and parent emitter references. The AnimationCurve fields and all value
            // settings stay as they are. Because ColorKeys becomes null, it must be reassigned,
            // for example through CloneObject, before its entries are read again.
            SpriteChildList.Clear();
            MeshChildList.Clear();
            sprite = null;
            renderMaterial = null;
            ColorKeys = null;
            _sprite = null;
            ParentEmitter = null;
            Mesh = null;
        }
    }
}
