namespace Assets.Scripts.WorldMap
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// One travelling crowd on the map (a row of the CrowdMap table). Each step it moves from
    /// StartPosition toward Destination, reaching it after LerpSteps steps, and scatters between
    /// Density[0] and Density[1] crowd points within Radius[0]..Radius[1] of its position; over
    /// the last FadeOut steps the crowd thins, and after Steps steps it goes back to the pool.
    /// </summary>
    public class MapCrowdInflector
    {
        private GameObject _clip;
        private MapInflectorData _data;
        private bool _isBusy;
        private List<MapCrowdPoint> _pointsList = new List<MapCrowdPoint>();

        public bool IsPreloaded;

        public void Init(GameObject clip)
        {
            this._clip = clip;
        }

        public GameObject GetClip()
        {
            return this._clip;
        }

        public bool IsBusy()
        {
            return this._isBusy;
        }

        public void SetData(MapInflectorData data)
        {
            // An own copy, so stepping this crowd does not step the table row it was made from.
            this._data = new MapInflectorData();
            MapInflectorData.CopyData(data, this._data);
            this._isBusy = true;
        }

        public MapInflectorData GetData()
        {
            return this._data;
        }

        /// <summary>
        /// A preloaded crowd was saved after its step, so its first step only shows it again.
        /// The points come from a generator seeded with Seed and the step, so a restored crowd
        /// shows the same points.
        /// </summary>
        public void ProcessStep(bool isPreloaded)
        {
            if (!isPreloaded)
            {
                this._data.CurrStep++;
            }

            this.IsPreloaded = false;
            this.ReleasePoints();

            if (this._data.CurrStep >= this._data.Steps)
            {
                this._isBusy = false;
                MapInflectorController.ReturnToPool(this);
                return;
            }

            var t = this._data.LerpSteps > 0 ? Mathf.Clamp01((float)this._data.CurrStep / this._data.LerpSteps) : 1f;
            var position = Vector2.Lerp(new Vector2(this._data.StartPosition[0], this._data.StartPosition[1]),
                new Vector2(this._data.Destination[0], this._data.Destination[1]), t);
            // A new array, because CopyData shares the arrays with the table row.
            this._data.CurrPosition = new[] { position.x, position.y };
            this._clip.transform.position = position;

            var rnd = new System.Random(this._data.Seed + this._data.CurrStep);
            var count = rnd.Next(this._data.Density[0], this._data.Density[1] + 1);
            var stepsLeft = this._data.Steps - this._data.CurrStep;
            if (stepsLeft <= this._data.FadeOut)
            {
                count = count * stepsLeft / (this._data.FadeOut + 1);
            }

            var radius = rnd.Next(this._data.Radius[0], this._data.Radius[1] + 1);
            for (var i = 0; i < count; i++)
            {
                var point = MapCrowdController.GetFreePoint();
                if (point == null)
                {
                    break;
                }

                var angle = rnd.NextDouble() * 2 * System.Math.PI;
                var dist = radius * System.Math.Sqrt(rnd.NextDouble());
                var offset = new Vector2((float)(System.Math.Cos(angle) * dist), (float)(System.Math.Sin(angle) * dist));
                point.ShowInPosition(this, position + offset, this._data.CrowdColor);
                // A point outside every zone has gone straight back to the pool.
                if (point.IsBusy())
                {
                    this._pointsList.Add(point);
                }
            }
        }

        private void ReleasePoints()
        {
            this._pointsList.ForEach(e => e.TwinRelease());
            this._pointsList.Clear();
        }

        public void Destruct()
        {
            this._pointsList.Clear();
            this._isBusy = false;
            this._data = null;
            this._clip = null;
        }
    }
}
