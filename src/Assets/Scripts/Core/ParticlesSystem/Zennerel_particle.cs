/*
 * Each fixed step advances one particle's age, then moves, turns, scales and colours it from the
 * settings and runtime state held in PartData. The life fraction t = age / life is read by every
 * curve. The first unfrozen step also takes the start scale and the first colour key. When the age
 * reaches the life, or the particle leaves the display bounds, the emitter is told and the object
 * is destroyed.
 */
using Assets.Scripts.Core.DisplayManager;
using UnityEngine;

namespace Assets.Scripts.Core.ParticlesSystem
{
    /// <summary>
    /// One particle made by a ZennerelEmitter. Each fixed step it moves along SpeedVector, falls
    /// by its gravity, stops at its floor, turns, scales and fades through the colour keys; when
    /// its life (in steps) is used up, or it leaves the screen with DestroyOnBorder, it tells its
    /// emitter and destroys itself.
    /// </summary>
    public class Zennerel_particle : MonoBehaviour
    {
        /// <summary>
        /// Holds both the settings and the per-particle state (NeedInitialization, currColor,
        /// curKeyColor). The steps below read and write it, and Die clears it.
        /// </summary>
        public ParticleData PartData = new ParticleData();

        /// <summary>
        /// Counted in the same units as ParticleLifeFloat and advanced by each step's size rather
        /// than by 1. With TimeFactor at 1 and TimeLapse at 1, a life of 60 lasts 60 steps.
        /// </summary>
        private float _age;
        /// <summary>
        /// Taken once, on the first step, and used only by the Relative scale mode.
        /// </summary>
        private Vector3 _startScale;

        private void FixedUpdate()
        {
            // While frozen or without an emitter, nothing advances, including the age, so the
            // particle neither ages nor dies.
            if (EmitterGlobalData.FreezeEmmiter || PartData.ParentEmitter == null)
                return;
            if (PartData.NeedInitialization)
            {
                PartData.NeedInitialization = false;
                _startScale = GetScale();
                PartData.currColor = PartData.ColorKeys[0];
            }

            // A life of 0 or less counts as 1, so the division below stays finite.
            float life = Mathf.Max(PartData.ParticleLifeFloat, 1f);
            // t is taken before this step's increment, so the curves see the start of the step.
            // For example, with life 50 and age 25, t is 0.5.
            float t = Mathf.Clamp01(_age / life);
            // If TimeFactor gives 0 here or TimeLapse is 0, the age stops growing and only the
            // border check can end the particle.
            float step = PartData.TimeFactor.Evaluate(t) * EmitterGlobalData.TimeLapse;
            _age += step;

            Move(t, step);
            Turn(step);
            Scale(t, step);
            Paint(t);

            // Position is compared directly with 0..Width and 0..Height, and only when
            // DestroyOnBorder is set.
            bool outOfBorders = PartData.DestroyOnBorder && (transform.position.x > DisplayController.Width || transform.position.x < 0 || transform.position.y > DisplayController.Height || transform.position.y < 0);
            if (_age >= life || outOfBorders)
                Die();
        }

        private void Move(float t, float step)
        {
            float speed = 0f;
            if (PartData.SpeedType == ParticleData.SpeedEnum.Float)
                speed = PartData.SpeedYFloat;
            else if (PartData.SpeedType == ParticleData.SpeedEnum.Curve)
                speed = PartData.ParticleSpeed.Evaluate(t);
            // When SpeedType matches neither case, speed stays 0 and only gravity moves the
            // particle.
            Vector3 pos = transform.position + PartData.SpeedVector * (speed * step);

            if (PartData.GravityType == ParticleData.GravityEnum.Float)
            {
                // Gravity grows linearly with age. For example, GravityFloat 0.1, GravityIncVal
                // 0.01 and age 10 give a drop of 0.2 per unit of step.
                pos.y -= (PartData.GravityFloat + PartData.GravityIncVal * _age) * step;
            }
            else if (PartData.GravityType == ParticleData.GravityEnum.Curve)
            {
                pos.y -= PartData.GravityCurve.Evaluate(t) * step;
            }

            // Any floor type other than Disabled clamps y to ParticleFloorVal.
            if (PartData.FloorParticleType != ParticleData.PartcFloorE.Disabled && pos.y < PartData.ParticleFloorVal)
                pos.y = PartData.ParticleFloorVal;
            pos.z = PartData.ZOrder;

            // Because z is already set to ZOrder, a difference in z alone counts as movement. Then
            // d has zero x and y, Atan2(0, 0) is 0, and the angle is AutoRotateAngleMod alone.
            if (PartData.AutoRotateUpdate && pos != transform.position)
            {
                Vector3 d = pos - transform.position;
                float angle = (float)System.Math.Atan2(d.y, d.x) * Mathf.Rad2Deg;
                transform.eulerAngles = new Vector3(0f, 0f, angle + PartData.AutoRotateAngleMod);
            }
            transform.position = pos;
        }

        private void Turn(float step)
        {
            if (PartData.RotationSpeed != Vector3.zero)
                transform.Rotate(PartData.RotationSpeed * step);
        }

        private void Scale(float t, float step)
        {
            Vector3 scale = GetScale();
            // Normal adds ScaleSpeed per step to the current scale. The curve modes set an
            // absolute scale with z fixed at 1, and CurveSingle uses the X curve for both axes.
            // Any other type keeps the current scale.
            switch (PartData.ScaleParticleType)
            {
                case ParticleData.ScaleParticleE.Normal:
                    scale += PartData.ScaleSpeed * step;
                    break;
                case ParticleData.ScaleParticleE.CurveXY:
                    scale = new Vector3(PartData.ScaleCurveX.Evaluate(t), PartData.ScaleCurveY.Evaluate(t), 1f);
                    break;
                case ParticleData.ScaleParticleE.CurveSingle:
                    scale = new Vector3(PartData.ScaleCurveX.Evaluate(t), PartData.ScaleCurveX.Evaluate(t), 1f);
                    break;
                case ParticleData.ScaleParticleE.Relative:
                    scale = new Vector3(_startScale.x * PartData.ScaleCurveX.Evaluate(t), _startScale.y * PartData.ScaleCurveY.Evaluate(t), 1f);
                    break;
            }
            if (PartData._sprite != null)
                PartData._sprite.scale = scale;
            if (PartData.Mesh != null)
                PartData.Mesh.Scale = scale;
        }

        /// <summary>
        /// Blends through the first ColorKeysCount keys evenly over the particle's life.
        /// </summary>
        private void Paint(float t)
        {
            // A ColorKeysCount of 0 or less counts as one key, and a count above the array length
            // is cut to it.
            int keys = Mathf.Clamp(PartData.ColorKeysCount, 1, PartData.ColorKeys.Length);
            // With 3 keys and t = 0.75, pos is 1.5, so key is 1 and k is 0.5: halfway between keys
            // 1 and 2. At t = 1, pos is 2, both colours are key 2 and k is 0.
            float pos = t * (keys - 1);
            int key = Mathf.Min(Mathf.FloorToInt(pos), keys - 1);
            Color from = PartData.ColorKeys[key];
            Color to = PartData.ColorKeys[Mathf.Min(key + 1, keys - 1)];
            float k = pos - key;
            PartData.curKeyColor = key;
            PartData.currColor = new Color(from.r + (to.r - from.r) * k, from.g + (to.g - from.g) * k, from.b + (to.b - from.b) * k, from.a + (to.a - from.a) * k);
            if (PartData._sprite != null)
                PartData._sprite.color = PartData.currColor;
            if (PartData.Mesh != null)
                PartData.Mesh.ColorVerts = PartData.currColor;
        }

        private Vector3 GetScale()
        {
            if (PartData._sprite != null)
                return PartData._sprite.scale;
            if (PartData.Mesh != null)
                return PartData.Mesh.Scale;
            return Vector3.one;
        }

        private void Die()
        {
            // The emitter is reached through PartData, so it is told before PartData.Clear runs.
            PartData.ParentEmitter.DecreaseParticleCount();
            PartData.Clear();
            Destroy(gameObject);
        }
    }
}
