using Assets.Scripts.Controllers.UObjects;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// Shapes a constructed object (a wall or a tiled piece) from its constructor data: flips
    /// every sprite, and gives the sliced and tiled sprites their size.
    /// </summary>
    public static class ConstructorController
    {
        public static void ApplyData(GameObject clip, UObjectContructorData data)
        {
            foreach (var sprite in clip.GetComponentsInChildren<tk2dBaseSprite>(true))
            {
                sprite.FlipX = data.FlipX;
                sprite.FlipY = data.FlipY;
            }
            foreach (var sprite in clip.GetComponentsInChildren<tk2dSlicedSprite>(true))
            {
                sprite.dimensions = data.Dimensions;
            }
            foreach (var sprite in clip.GetComponentsInChildren<tk2dTiledSprite>(true))
            {
                sprite.dimensions = data.Dimensions;
            }
        }
    }
}
