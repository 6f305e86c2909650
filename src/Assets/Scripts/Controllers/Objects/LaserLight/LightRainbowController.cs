/*
 * Shows or hides a rainbow light effect built from three child particle systems named
 * RainbowLensflareEm, RainbowStarEm and RainbowLightsEm. The first ChangeState call runs Init to
 * look them up. For Enable or Edit, each call plays all three emitters and activates the object;
 * for Disable, it stops them and deactivates the object. No colour is applied here.
 */
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.FrameManager;
using Controllers.Objects.LaserLight;

namespace Assets.Scripts.Controllers.Objects.LaserLight
{
    public class LightRainbowController: MonoBehaviour, IUObjCompatibility
    {
        /// <summary>
        /// The field names match LightHotspotController, but these fields hold the rainbow emitters
        /// found in Init.
        /// </summary>
        ParticleSystem lightHotspotEm;
        ParticleSystem lightHotspotStarEm;
        ParticleSystem lightHotspotSparkEm;
        bool isInit = false;		

        void Init()
        {
            lightHotspotEm = GOManager.GetChildByName(gameObject, "RainbowLensflareEm").GetComponent<ParticleSystem>();
            lightHotspotStarEm = GOManager.GetChildByName(gameObject, "RainbowStarEm").GetComponent<ParticleSystem>();
            lightHotspotSparkEm = GOManager.GetChildByName(gameObject, "RainbowLightsEm").GetComponent<ParticleSystem>();

            isInit = true;
        }

        #region IUObjCompatibility implementation

        public void ChangeState(LaserLightStates state)
        {
            // The children are resolved on first use, so they must exist under their names by the
            // time the first state change arrives.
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
