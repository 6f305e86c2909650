/*
 * Wraps a tk2dTextMesh found on a container object so callers can set text, color and visibility
 * without touching the component directly. The constructor marks the wrapper initialized only when
 * both the container and its mesh exist, and most methods do nothing until then. SetText sizes the
 * mesh's character budget from the text, assigns the text, optionally recolors, commits, and can
 * snap the container to whole-unit coordinates.
 */
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Utilites.Json;

namespace App.View
{
    public class TKText
    {
        private GameObject _container;
        private bool _isInit;
        private tk2dTextMesh _textMesh;
        /// <summary>
        /// The constructor overwrites this whenever a container is given, so the effective default
        /// is the constructor argument's false.
        /// </summary>
        private bool _roundCoords = true;
        
        public TKText(GameObject container, bool roundCoords = false)
        {
            _container = container;

            if(_container == null)
                return ;

            _roundCoords = roundCoords;

            _textMesh = _container.GetComponent<tk2dTextMesh>();
            if(_textMesh == null)
                return ;
            
            _isInit = true;
            // Snaps the position once at construction; RoundCoords itself checks _roundCoords
            // first.
            RoundCoords();
        }

        private void RoundCoords()
        {
            if (!_roundCoords) return;
            Vector3 coord = _container.transform.position;
            // Uses floor, not rounding: x 3.7 becomes 3 and -0.2 becomes -1, while z keeps its
            // depth.
            _container.transform.position = new Vector3(Mathf.Floor(coord.x), Mathf.Floor(coord.y), coord.z);
        }
        
        public void SetText(string text, bool roundCoords = false, Color color = default(Color))
        { 
            if(_isInit == false)
                return;

            if (text == null)
                text = string.Empty;

            // The budget starts at the raw length. With inline styling, style codes and newlines
            // are subtracted, so a 20-character string holding one "^C" and one newline gives 20 -
            // 10 - 1 = 9.
            int maxChars = text.Length;

            if (_textMesh.inlineStyling)
            {
                int dColorChange = TextUtils.CountSubString(text, "^C");                
                int uColorChange = TextUtils.CountSubString(text, "^c");
                int enterAmount = TextUtils.CountSubString(text, "\n");

                maxChars -= dColorChange * 10 + uColorChange * 6 + enterAmount;
            }
           
            _textMesh.maxChars = maxChars;
            _textMesh.text = text;
            // Because default(Color) is the comparison value, fully transparent black can't be
            // applied through this argument; SetColor can apply it.
            if (color != default(Color))
                SetColor(color);
            _textMesh.Commit();
            
            // A snap needs both this argument and the constructor's roundCoords to be true.
            if(roundCoords)
                RoundCoords();
        }

        public string GetText()
        {
            // After Destruct the mesh reference is null, so this returns an empty string.
            if (!_isInit || _textMesh == null) 
                return string.Empty;
            return _textMesh.text;
        }

        public void Destruct()
        {
            _container = null;
            _textMesh = null;
        }
        
        public int CountChars()
        {
            // Reports the budget set by the last SetText, not the current text length.
            return _textMesh.maxChars;
        }
        
        public void SetColor(Color color)
        {
            if(_textMesh == null)
                return;
            _textMesh.color = color; 
            _textMesh.Commit();
        }
        
        public void SetActive(bool value)
        {
            if(_isInit == false)
                return;
            GOManager.SetActive(_container, value);
        }
        
        public GameObject GetContainer()
        {
            return _container;
        }
    }
}
