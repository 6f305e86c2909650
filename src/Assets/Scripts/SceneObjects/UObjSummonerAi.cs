/*
 * Shows the normal sprite with no highlight on Init and schedules Use with a timer (10, true). Use
 * keeps that look and also shows the Used child when the clip has one.
 */
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjSummonerAi : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            Normal.SetActive(true);
            HighLight.SetActive(false);
            AddTimer(10, Use, true);
        }

        public override void Use()
        {
            base.Use();
            Normal.SetActive(true);
            HighLight.SetActive(false);
            if (Used != null)
            {
                Used.SetActive(true);
            }
            var rayPos = GetRaycastPosition();
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
