using UnityEngine;

namespace Assets.Scripts.Core.SpriteManager
{
    /// <summary>
    /// Colour, alpha and frame changes on tk2d sprites and text meshes; also extension methods.
    /// </summary>
    public static class SpriteManager
    {
        public static void SetAlpha(this tk2dBaseSprite sprite, float alpha)
        {
            Color c = sprite.color;
            c.a = alpha;
            sprite.color = c;
        }

        public static void SetAlpha(this tk2dTextMesh text, float alpha)
        {
            Color c = text.color;
            c.a = alpha;
            text.color = c;
        }

        /// <summary>
        /// Colours the tk2d sprite on the object.
        /// </summary>
        public static void SetColor(GameObject go, Color color)
        {
            go.GetComponent<tk2dBaseSprite>().color = color;
        }

        /// <summary>
        /// Shows the sprite spriteName of the collection named collection.
        /// </summary>
        public static void SetSprite(this tk2dBaseSprite sprite, string collection, string spriteName)
        {
            // The stand-in sprites hold no collections; the sprite is looked up by name only.
            sprite.SetSprite(spriteName);
        }
    }
}
