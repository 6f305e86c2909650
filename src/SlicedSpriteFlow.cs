/*
 * Animates a gradient texture on the sliced sprite's material each frame, tiling it in proportion
 * to the sprite's dimensions and scrolling it over time.
 */
using UnityEngine;

public class SlicedSpriteFlow : MonoBehaviour 
{
    #region Unity_editor_variables
    public Vector2 scaleKoef = new Vector2(0.1f, 0.1f);
    public Vector2 offset = new Vector2(0.5f, -0.5f);
    #endregion
    #region Private_variables
    private Material _material;
    private Vector2 _dimension;
    private tk2dSlicedSprite _sprite;
    private Vector2 _scale;
    #endregion

    #region Monobehaviour_methods
    private void Start()
    {
        Init();
    }
    #endregion

    #region Private_methods
    private void Init()
    {
        // Reading Renderer.material gives this renderer its own material instance, so the changes
        // below affect only this object.
        _material = GetComponent<Renderer>().material;
        _sprite = GetComponent<tk2dSlicedSprite>();
    }
    private void LateUpdate()
    {
        if(_material == null || _sprite == null)
        {
            Init();
        }
        // With offset (0.5, -0.5), the texture offset after 4 seconds is (2, -2).
        var oftexMenuX = Time.time * offset.x;
        var oftexMenuY = Time.time * offset.y;
        _dimension = _sprite.dimensions;
        // Example: dimensions 200 by 100 with scaleKoef 0.1 give a tiling of 20 by 10, so the
        // gradient keeps its on-screen size as the sprite is resized.
        var grandTexScale = new Vector2(_dimension.x*scaleKoef.x, _dimension.y*scaleKoef.y);
        _material.SetTextureScale("_GradientTex", grandTexScale);
        _material.SetTextureOffset("_GradientTex", new Vector2(oftexMenuX, oftexMenuY));
    }
    #endregion
}
