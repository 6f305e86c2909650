/*
 * Moves the player between the clip's two child points, Point1 and Point2, so one pipe object
 * works for both entering and leaving the water. Init shows the normal sprite, gives unlimited
 * uses, starts the player-in-range search and sets a localized status text. An accepted Use sends
 * the player to the farther point and then calls SpawnMarioEvent. OnComplete blocks further Use
 * calls through the active flag until a RELOAD_TIME timer clears it. OnTrigger refreshes the
 * player's special effect.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjSwimmingPoolPipeEnterAi : UObjectBase
    {
        private const int RELOAD_TIME = 50;
        private bool active = true;

        public UObjSwimmingPoolPipeEnterAi()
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
            StatusBarText = Lang.Transl("enter or exit the water");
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
            // Example: a player 4 units from Point1 and 2 from Point2 gives dist1 > dist2, so the
            // player is sent to Point1. Distances are 2D, so z is ignored.
            if (dist1 > dist2)
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(pos1, OnComplete, OnTrigger);
            }
            else
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(pos2, OnComplete, OnTrigger);
            }

            // This runs right after the move starts, without waiting for OnComplete. It is skipped
            // whenever active is false.
            SpawnMarioEvent();
        }
        
        public void OnComplete()
        {
            active = false;
            // The cooldown is measured from the end of the move, not from the Use call.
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
