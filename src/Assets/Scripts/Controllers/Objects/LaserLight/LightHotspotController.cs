/*
 * Colours a light hotspot made of three particle systems and plays or stops them together: the one
 * on this object and those on the children named LightHotspotStarEm and LightHotspotSparkEm. Init
 * runs on the first ChangeState and applies Color. When IsChangeColor is set, Init also schedules
 * ChangeColor through FrameCreator. ChangeColor picks a random LightColors colour, repaints and
 * schedules itself again, so once started the colour keeps cycling every Delay.
 */
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.FrameManager;
using Controllers.Objects.LaserLight;

namespace Assets.Scripts.Controllers.Objects.LaserLight
{
    public class LightHotspotController: MonoBehaviour, IUObjCompatibility
    {
        ParticleSystem lightHotspotEm;
        ParticleSystem lightHotspotStarEm;
        ParticleSystem lightHotspotSparkEm;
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
            lightHotspotEm = gameObject.GetComponent<ParticleSystem>();
            lightHotspotStarEm = GOManager.GetChildByName(gameObject, "LightHotspotStarEm").GetComponent<ParticleSystem>();
            lightHotspotSparkEm = GOManager.GetChildByName(gameObject, "LightHotspotSparkEm").GetComponent<ParticleSystem>();

            Colorize(Color);

            // IsChangeColor is read only here, and Init runs once. Changing the flag after the
            // first ChangeState does not start the cycle, and ChangeColor reschedules without
            // checking it.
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
            _applyedColor = clr;

            // A single colour key holds the hue over the whole particle lifetime. The alpha keys
            // fade each particle in from 0 to 0.75 at half life and back to 0 at the end.
            Gradient gClr = new Gradient();
            gClr.SetKeys(new GradientColorKey[] { 
                                    new GradientColorKey(clr, 0f)}, 
                                new GradientAlphaKey[] { new GradientAlphaKey(0f, 0f), 
                                    new GradientAlphaKey(.75f, .5f), 
                                    new GradientAlphaKey(0f, 1f) 
                                });

            // colorOverLifetime returns a module struct that writes through to its particle
            // system. Reusing col for each system and assigning color therefore updates all three.
            var col = lightHotspotEm.colorOverLifetime;
            col.color = gClr;
            col = lightHotspotStarEm.colorOverLifetime;
            col.color = gClr;
            col = lightHotspotSparkEm.colorOverLifetime;
            col.color = gClr;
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
                    lightHotspotEm.Play();
                    lightHotspotStarEm.Play();
                    lightHotspotSparkEm.Play();
                    gameObject.SetActive(true);
                    break;
                }
                case LaserLightStates.Edit:
                {
                    lightHotspotEm.Play();
                    lightHotspotStarEm.Play();
                    lightHotspotSparkEm.Play();
                    gameObject.SetActive(true);
                    break;
                }
                case LaserLightStates.Disable:
                {
                    // All three emitters stop before the object is deactivated; Enable and Edit
                    // both restart them with Play.
                    lightHotspotEm.Stop();
                    lightHotspotStarEm.Stop();
                    lightHotspotSparkEm.Stop();
                    gameObject.SetActive(false);
                    break;
                }
            }
        }

        #endregion
    }
}
