/*
 * Acts as a trigger with an activation radius of 40 that searches for the player on a timer. When
 * the search finds no player, level 1 music is played. The found-player callback does nothing.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjPsychoAi : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            ActivationRadius = 40f;
            SearchMask = 512 + 2048 + 4096; //512 - npcLayer
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            
            OnFoundPlayerList.Add(delegate
            {

            });

            OnNoPlayerList.Add(delegate
            {
                GameController.Instance.PlayLevel1Music();
            });

            IsTrigger = true;
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
