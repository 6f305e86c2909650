/*
 * Wraps one world map zone: its sprite, mesh collider and renderer, plus a per-grade count of
 * crowd points inside it. Crowd points add to the counts, and MapZoneController zeroes them before
 * each step pass. ShowZone and HideZone fade the zone in or out, tinted blue when unlocked or red
 * when locked.
 */
namespace Assets.Scripts.WorldMap
{
    using System.Collections.Generic;
    using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
    using Holoville.HOTween;
    using UnityEngine;

    public class MapZone
    {
        private tk2dSprite _clip;
        private MeshCollider _collider;
        private Renderer _renderer;
        private bool _loked;
        /// <summary>
        /// Holds a key for every PeopleGradeE value from construction on, so the increment in
        /// AddCurrPoint always finds its key.
        /// </summary>
        private Dictionary<PeopleGradeE, int> _crowdPointsList = new Dictionary<PeopleGradeE, int>();

        public MapZone(GameObject clip)
        {
            this._clip = clip.GetComponent<tk2dSprite>();
            this._collider = clip.GetComponent<MeshCollider>();
            this._renderer = clip.GetComponent<MeshRenderer>();
            this.InitKeys();
        }

        private void InitKeys()
        {
            foreach (PeopleGradeE val in System.Enum.GetValues(typeof(PeopleGradeE)))
            {
                this._crowdPointsList.Add(val, 0);
            }
        }

        public GameObject GetClip()
        {
            return this._clip.gameObject;
        }

        public void ClearCrowdValues()
        {
            foreach (PeopleGradeE val in System.Enum.GetValues(typeof(PeopleGradeE)))
            {
                this._crowdPointsList[val] = 0;
            }
        }

        public void AddCurrPoint(PeopleGradeE color)
        {
            this._crowdPointsList[color]++;
        }

        public Dictionary<PeopleGradeE, int> GetAllCrowdPoints()
        {
            // Returns the live dictionary, so callers see later counts and can change them.
            return this._crowdPointsList;
        }

        public void ShowZone(bool locked)
        {
            // Read only by ShowMapZone to pick the tint.
            this._loked = locked;
            this.ShowMapZone(true);
        }

        public void HideZone()
        {
            this.ShowMapZone(false);
        }

        public void SetColor(Color color)
        {
            this._clip.color = color;
        }

        public Color GetColor()
        {
            return this._clip.color;
        }

        private void ShowMapZone(bool state)
        {
            if (this._clip != null)
            {
                // The renderer switches at once, so on hide it is already off while the fade runs.
                this._renderer.enabled = state;
                // Alpha targets 1 on show and -1 on hide; e.g. hiding from alpha 1 tweens toward
                // -1 over 0.8 s. RGB is reset to the tint first and keeps the current alpha.
                var endVal = state ? 1 : -1;
                this._clip.color = this._loked == false ? new Color(0.02f, 0.2431f, 0.596f, this._clip.color.a) : new Color(0.44f, 0.012f, 0.012f, this._clip.color.a);
                // Stops an earlier show or hide tween so the two do not compete.
                HOTween.Kill(this._clip);
                HOTween.To(this._clip, 0.8f,
                    new TweenParms().Prop("color",
                new Color(this._clip.color.r, this._clip.color.g, this._clip.color.b, endVal),
                        false).OnComplete(() =>
                        {
                        }));
            }
        }

        public Vector3[] GetMeshColliderVecs()
        {
            // Unity returns a new array of the shared mesh's local-space vertices on each call.
            return this._collider.sharedMesh.vertices;
        }

        public void Destruct()
        {
            // Removes all keys, so AddCurrPoint can no longer find any grade after Destruct.
            this.ClearCrowdValues();
            this._crowdPointsList.Clear();

            this._renderer = null;
            this._collider = null;
            this._clip = null;
        }
    }
}
