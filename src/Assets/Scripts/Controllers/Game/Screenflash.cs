/*
 * Makes the attached sprite fade in while cycling its hue. Start sets alpha to 0, and each fixed
 * step raises alpha by 0.01 until it reaches 0.5, about 50 steps. Each step also advances hue by
 * 0.01 and wraps it to 0 after 1, so a full color cycle takes about 100 steps.
 */
using Assets.Scripts.Core.SpriteManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Utilites.Addons;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class Screenflash : MonoBehaviour
    {
        private tk2dSprite _flashSprite;

        private void Start()
        {
            _flashSprite = gameObject.GetComponent<tk2dSprite>();
            SpriteManager.SetAlpha(_flashSprite, 0.0f);
        }

        private void FixedUpdate()
        {
            if (_flashSprite == null) { return; }

            float r;
            var color = _flashSprite.color;
            r = color.a;
            if (r < 0.5f)
            {
                r += 0.01f;
                SpriteManager.SetAlpha(_flashSprite, r);
            }

            var c = HSBColor.FromColor(_flashSprite.color);
            c.h += 0.01f;
            if (c.h > 1.0f)
            {
                c.h = 0.0f;
            }
            _flashSprite.color = HSBColor.ToColor(c);
        }
    }
}
