/*
 * Moves the player between the clip's two child points, Point1 and Point2, so one object serves
 * both as the way into and the way out of the water. Init shows the normal sprite, gives unlimited
 * uses and starts the player-in-range search. Use sends the player to whichever point is farther
 * away. When that move completes, OnComplete sets active to false, which makes Use return at once
 * until a RELOAD_TIME timer sets it back to true. OnTrigger refreshes the player's special effect
 * during the move.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjSwimmingPoolEnterAi : UObjectBase
    {
        private const int RELOAD_TIME = 50;
        private bool active = true;
        
        public UObjSwimmingPoolEnterAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            Normal.SetActive(true);
            HighLight.SetActive(false);
            SetInfinityAmmount();
            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjDoorSign.ToString());
            StatusBarText = "Enter Or Exit The Water";
        }

        public override void Use()
        {
            if (!active)
            {
                return;
            }
            base.Use();
            Reset();
            Normal.SetActive(true);
            HighLight.SetActive(false);
            var pointStart = GOManager.GetChildByName(Clip, "Point1");
            Vector3 pos1 = pointStart.transform.position;
            var pointEnd = GOManager.GetChildByName(Clip, "Point2");
            Vector3 pos2 = pointEnd.transform.position;
            float dist1 = Vector2.Distance(NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, pos1);
            float dist2 = Vector2.Distance(NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, pos2);
            // Distances are measured in 2D, so z is ignored. Example: with the player 1 unit from
            // Point1 and 5 units from Point2, dist1 < dist2 and the player goes to Point2, the far
            // side.
            if (dist1 > dist2)
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(pos1, OnComplete, OnTrigger);
            }
            else
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(pos2, OnComplete, OnTrigger);
            }
        }
        
        public void OnComplete()
        {
            active = false;
            // The cooldown starts only when the move finishes, not when it begins.
            AddTimer(RELOAD_TIME, () => { active = true;}, true);
        }

        public void OnTrigger()
        {
            NpcController.GetPlayer().UpdateSpecEffect();
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
