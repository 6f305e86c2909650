/*
 * Drives a streaks light effect made of a child particle system, StreaksLightEm, and two child
 * sprites, CircleSmall and Circle, all tinted with one colour. Init runs on the first ChangeState
 * and applies Color. If IsChangeColor is set, Init starts a loop in which ChangeColor picks a
 * random LightColors colour, repaints, and reschedules itself after Delay through FrameCreator.
 * ChangeState plays or stops the emitter and toggles both circles along with the object itself.
 */
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.FrameManager;
using Controllers.Objects.LaserLight;

namespace Assets.Scripts.Controllers.Objects.LaserLight
{
    public class LightStreaksController: MonoBehaviour, IUObjCompatibility
    {
        ParticleSystem streaksLightEm;
        tk2dSprite circleSmall, circle;
        bool isInit = false;
		
		public Color Color = Color.green;
        public bool IsChangeColor = false;

        private Color _applyedColor = Color.black;

		/// <summary>
		/// Wait between automatic colour changes, as counted by FrameCreator.AddDelayedTask.
		/// </summary>
		public int Delay = 75;

        void Init()
        {
            streaksLightEm = GOManager.GetChildByName(gameObject, "StreaksLightEm").GetComponent<ParticleSystem>();
            circleSmall = GOManager.GetChildByName(gameObject, "CircleSmall").GetComponent<tk2dSprite>();
            circle = GOManager.GetChildByName(gameObject, "Circle").GetComponent<tk2dSprite>();

            Colorize(Color);

            if(IsChangeColor)
            {
                FrameCreator.AddDelayedTask(ChangeColor, Delay, "ChangeColor");
            }

            isInit = true;
        }

        private void ChangeColor()
        {
            Color = LightColors.GetRandomColor();

            Colorize(Color);
            FrameCreator.AddDelayedTask(ChangeColor, Delay, "ChangeColor");
        }

        private void Colorize(Color clr)
        {
            // Only the RGB of the chosen colour is kept. The circles get fixed alphas, 0.785 for
            // the small one and 0.6 for the large one, so even a fully opaque palette colour draws
            // them translucent.
            circleSmall.color = new Color(clr.r, clr.g, clr.b, 0.785f);
            circle.color = new Color(clr.r, clr.g, clr.b, 0.6f);

            var col = streaksLightEm.colorOverLifetime;
            Gradient gClr = new Gradient();
            // Particles fade in from alpha 0, peak at full alpha 1 at half life, and fade out to
            // 0. The hotspot effect peaks lower, at 0.75.
            gClr.SetKeys(new GradientColorKey[] { 
                new GradientColorKey(clr, 0f)
            }, 
            new GradientAlphaKey[] { new GradientAlphaKey(0f, 0f), 
                new GradientAlphaKey(1f, .5f), 
                new GradientAlphaKey(0f, 1f) 
            });
            col.color = gClr;

            _applyedColor = clr;
        }

        #region IUObjCompatibility implementation

        public void ChangeState(LaserLightStates state)
        {
            if(!isInit)
                Init();
            
            switch (state)
            {
                case LaserLightStates.Enable:
                {
                    streaksLightEm.Play();
                    circleSmall.gameObject.SetActive(true);
                    circle.gameObject.SetActive(true);
                    gameObject.SetActive(true);
                    break;
                }
                case LaserLightStates.Edit:
                {
                    streaksLightEm.Play();
                    circleSmall.gameObject.SetActive(true);
                    circle.gameObject.SetActive(true);
                    gameObject.SetActive(true);
                    break;
                }
                case LaserLightStates.Disable:
                {
                    streaksLightEm.Stop();
                    // The circles are deactivated on their own as well as through the parent.
                    // Re-activating only the parent would leave them hidden until Enable or Edit
                    // switches them on again.
                    circleSmall.gameObject.SetActive(false);
                    circle.gameObject.SetActive(false);
                    gameObject.SetActive(false);
                    break;
                }
            }
        }

        #endregion
    }
}
