/*
 * Plays a body-bag animation over an NPC's face and, when it ends, hides the face and removes the
 * NPC.
 */
namespace Assets.Scripts.Npc
{
    using Assets.Scripts.Controllers.Npc;
    using Assets.Scripts.Core.GameObjectManager;
    using UnityEngine;

    public class NpcBodyBag : MonoBehaviour
    {
        public tk2dSpriteAnimator FrontBagAnim;
        public tk2dSpriteAnimator BackBagAnim;

        public void CoverFace(NpcBase npc)
        {
            if (npc == null)
            {
                return;
            }

            gameObject.SetActive(true);
            // The face is sandwiched between the two layers: the front bag sits 0.01 below the
            // face's z and the back bag 0.01 above it.
            GOManager.SetZ(FrontBagAnim.gameObject, npc.Face.transform.position.z - 0.01f);
            GOManager.SetZ(BackBagAnim.gameObject, npc.Face.transform.position.z + 0.01f);
            FrontBagAnim.Play();
            BackBagAnim.Play();
            // Cleanup waits for the back animation to finish, and the bag is unparented before
            // DestructNpc runs.
            BackBagAnim.AnimationCompleted = (a, b) =>
            {
                if (npc.Face != null)
                {
                    npc.Face.GetComponent<MeshRenderer>().enabled = false;
                    gameObject.transform.parent = null;
                    GOManager.SetZ(FrontBagAnim.gameObject, 3.030F, true);
                    NpcController.DestructNpc(npc);
                }
            };
        }
    }
}
