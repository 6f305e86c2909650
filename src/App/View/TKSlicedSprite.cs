using UnityEngine;

namespace App.View
{
    /// <summary>
    /// Wraps a tk2dSlicedSprite; every call is a no-op unless the sprite was found.
    /// </summary>
    public class TKSlicedSprite
    {
        private GameObject _container;
        private tk2dSlicedSprite _sprite;

        public TKSlicedSprite(GameObject container)
        {
            _container = container;
            if (_container != null)
                _sprite = _container.GetComponent<tk2dSlicedSprite>();
        }

        /// <summary>
        /// Sets the width in absolute units and keeps the height.
        /// </summary>
        public void SetWidth(int w)
        {
            if (_sprite == null)
                return;
            _sprite.dimensions = new Vector2(w, _sprite.dimensions.y);
        }
    }
}
