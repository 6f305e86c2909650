/*
 * Wraps a tk2dTiledSprite and resizes it relative to the dimensions it had when the wrapper was
 * built. The constructor captures those starting dimensions once. Scale uses them as its base and
 * Destruct restores them. Every method is a no-op unless both the container and the sprite were
 * found.
 */
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;

namespace App.View
{
    public class TKTiledSprite
    {
        private GameObject _container;
        private bool _isInit;
        private tk2dTiledSprite _sprite;
        private  Vector2 _startDimensions = new Vector2();
        public TKTiledSprite(GameObject container)
        {
            _container = container;

			if(_container == null)
				return ;

            _sprite = _container.GetComponent<tk2dTiledSprite>();
			if(_sprite == null)
				return ;

            // This is the base for Scale and the value Destruct puts back.
            _startDimensions = _sprite.dimensions;
            _isInit = true;
        }

        public void Scale(double scaleX, double scaleY)
        {
            if(_isInit == false)
                return;
            
            // Scales from the stored start, so calls don't compound. Start (100, 40) with
            // Scale(0.5, 2) gives (50, 80) no matter how many times it runs, and it replaces any
            // earlier SetWidth or SetHeight.
            _sprite.dimensions = new Vector2(_startDimensions.x * (float) scaleX, _startDimensions.y * (float) scaleY);
        }

        public void SetActive(bool value)
        {
            if(_isInit == false)
                return;
            
            _container.SetActive(value);
        }

        public void SetWidth(int w)
        {
            if(_isInit == false)
                return;
            _sprite.dimensions = new Vector2(w, _sprite.dimensions.y);
        }

        public void SetHeight(int h)
        {
            if(_isInit == false)
                return;
            _sprite.dimensions = new Vector2(_sprite.dimensions.x, h);
        }

        public bool IsInit
        {
            get
            {
                return _isInit;
            }
        }
        
        public void Destruct()
        {            
            if(_isInit == false)
                return;

            // Puts the sprite back to its starting size before the references are dropped;
            // clearing _isInit turns later calls into no-ops.
            _sprite.dimensions = _startDimensions;
            _container = null;
            _sprite = null;
            _isInit = false;
        }

        public void SetColor(Color32 color)
        {
            if (_isInit == false)
                return;
            _sprite.color = color;
        }
    }
}
