/*
 * A pooled marker sprite that shows one crowd point on the world map. ShowInPosition activates it
 * at a position and swaps its sprite when the grade changes. It then counts the point into the map
 * zone whose polygon contains it and plays a grow and fade-in tween. A point outside every zone is
 * released at once. TwinRelease shrinks and fades it, then ReleasePoint hides it, drops its
 * inflector and hands it back to MapCrowdController's pool. Init must run first, since every other
 * method uses the clip and sprite it caches.
 */
namespace Assets.Scripts.WorldMap
{
    using Assets.Scripts.Core;
    using Assets.Scripts.Utilites.Math;
    using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
    using Holoville.HOTween;
    using UnityEngine;
    using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

    public class MapCrowdPoint
    {
        private GameObject _clip;
        private tk2dBaseSprite _spriteComp;
        private MapCrowdInflector _currCrowdInflector;
        /// <summary>
        /// Starts as Common, so the first show with Common keeps the sprite already on the clip,
        /// and any other grade calls SetSprite.
        /// </summary>
        private PeopleGradeE _currColor = PeopleGradeE.Common;
        private bool _isBusy;

        public void Init(GameObject clip, int id)
        {
            this._clip = clip;
            this._clip.name = "wmCrowdPoint" + id;
            this._spriteComp = this._clip.GetComponent<tk2dBaseSprite>();
            this._clip.SetActive(false);
        }

        public bool IsBusy()
        {
            return this._isBusy;
        }

        public void ShowInPosition(MapCrowdInflector inflector, Vector2 position, PeopleGradeE color)
        {
            this._isBusy = true;
            this._currCrowdInflector = inflector;
            this._clip.SetActive(true);
            this.SetPosition(position);

            // Sprite names are "crowd" plus the grade's enum name, e.g. Blue gives "crowdBlue".
            // The sprite is reset only when the grade differs from the last one shown.
            if (color != this._currColor)
            {
                this._currColor = color;
                this._spriteComp.SetSprite("crowd" + color);
            }

            // Runs after SetPosition because the overlap test reads the clip's new world position.
            this.ApplyToZone();

            // Killing tweens here stops a running TwinRelease fade, whose OnComplete would
            // otherwise return this point to the pool while it is being shown again.
            HOTween.Kill(this._spriteComp);
            HOTween.Kill(this._spriteComp.transform);

            this._spriteComp.transform.localScale = new Vector3(0f, 0f, 0f);
            // Scale grows from zero to one over 0.35 s, while alpha rises to 1 over the same time
            // and the sprite's RGB stays unchanged.
            HOTween.To(this._spriteComp.transform, 0.35f,
                    new TweenParms().Prop("localScale", Vector3.one,
                        false).Ease(EaseType.EaseOutSine).Loops(0, LoopType.Yoyo));
            HOTween.To(this._spriteComp, 0.35f,
                    new TweenParms().Prop("color",
                        new Color(this._spriteComp.color.r, this._spriteComp.color.g,
                            this._spriteComp.color.b, 1), false).Ease(EaseType.Linear));
        }

        private void ApplyToZone()
        {
            // Mask 8192 is bit 13, so only colliders on layer 13 within 3 units of the point are
            // candidates.
            Collider[] collidersArr = Physics.OverlapSphere(_clip.transform.position, 3f, 8192);
            var isPointDetected = false;
            foreach (var coll in collidersArr)
            {
                // Colliders map back to zones by GameObject instance id, the key MapZoneController
                // uses when it registers zones.
                var mapZone = MapZoneController.GetMapZoneById(coll.gameObject.GetInstanceID());
                // The sphere only finds nearby zones, and the polygon test against the collider's
                // mesh vertices decides containment. The loop breaks on the first match, so a
                // point adds to at most one zone.
                if (MathHelper.IsPointInPolygon4(mapZone.GetClip(), mapZone.GetMeshColliderVecs(), this._clip.transform.position))
                {
                    mapZone.AddCurrPoint(this._currColor);
                    isPointDetected = true;
                    break;
                }
            }

            if (!isPointDetected)
            {
                ReleasePoint();
            }
        }

        /// <summary>
        /// Shrinks over 0.45 s and fades over 0.3 s. The release is tied to the fade, and it kills
        /// the scale tween that is still running.
        /// </summary>
        public void TwinRelease()
        {
            HOTween.Kill(this._spriteComp);
            HOTween.Kill(this._spriteComp.transform);
            HOTween.To(this._spriteComp.transform, 0.45f,
                    new TweenParms().Prop("localScale", Vector3.zero,
                        false).Ease(EaseType.Linear));
            HOTween.To(this._spriteComp, 0.3f,
                    new TweenParms().Prop("color",
                        new Color(this._spriteComp.color.r, this._spriteComp.color.g,
                            this._spriteComp.color.b, 0), false).Ease(EaseType.Linear)
                        .OnComplete(() =>
                        {
                            ReleasePoint();
                        }));
        }

        private void ReleasePoint()
        {
            // Clears state, returns the point to the pool and stops any tweens left running.
            this._isBusy = false;
            this._currCrowdInflector = null;
            MapCrowdController.ReturnToPool(this);
            this._clip.SetActive(false);
            HOTween.Kill(this._spriteComp);
            HOTween.Kill(this._spriteComp.transform);
        }

        private void SetPosition(Vector2 pos)
        {
            this._clip.transform.position = pos;
            GameObjectManager.GOManager.SetZ(this._clip, 0);
        }

        /// <summary>
        /// Only drops references and does not destroy the GameObject or stop tweens.
        /// </summary>
        public void Destruct()
        {
            this._clip = null;
            this._spriteComp = null;
            this._currCrowdInflector = null;
        }

    }
}
