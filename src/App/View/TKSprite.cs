using UnityEngine;

namespace App.View
{
    /// <summary>
    /// Wraps a 2D Toolkit sprite on a container; every call is a no-op unless the sprite was found.
    /// </summary>
    public class TKSprite
    {
        private GameObject _container;
        private tk2dBaseSprite _sprite;

        public TKSprite(GameObject container)
        {
            _container = container;
            if (_container != null)
                _sprite = _container.GetComponent<tk2dSprite>();
        }

        /// <summary>
        /// Drops the references only. The container is not destroyed.
        /// </summary>
        public void Destruct()
        {
            _container = null;
            _sprite = null;
        }
    }
}
