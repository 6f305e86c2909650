/*
 * A tornado that appears after a random delay of 1800 to 1999 and then hides itself. It sweeps 500
 * units right, then 1000 units left relative to its position, over 10 seconds each. When the sweep
 * ends, Active is hidden and the timers are deleted, which also stops the spawn timer started by
 * StartSharknado. SpawnSharknado nudges a child spawner by a random offset before each spawn cycle
 * and skips spawning once the spawner is left of world x 60.
 */
using System;
using Holoville.HOTween;
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Weapons;
using Assets.Scripts.Controllers.UObjects;
using Random = UnityEngine.Random;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTornadoAi : UObjectBase
    {
        private GameObject particlesEmitter;
        private Vector3 defaultPosition;
        private GameObject sharknadoSpawnerGO;
        private SpawnerObject sharknadoSpawner;

        public UObjTornadoAi()
        {

        }

        public override void Init(GameObject clip)
        {
            // overriding
            base.Init(clip);
            sharknadoSpawnerGO = GOManager.GetChildByName(Clip, "SharknadoSpawner");
            sharknadoSpawner = sharknadoSpawnerGO.GetComponent<SpawnerObject>();
            // Normal stays hidden, so nothing shows until Use turns on Active.
            Normal.SetActive(false);
            AddTimer(Random.Range(1800, 2000), Use, true);
        }

        public override void Use()
        {
            Normal.SetActive(false);
            Active.SetActive(true);
            StartSharknado();
            MoveTo();
        }

        private void OnDestroy()
        {
            Destruct();
        }

        private void MoveTo()
        {
            // Relative tween with a linear speed; when it finishes, MoveFro takes over.
            HOTween.To(transform, 10, new TweenParms().Prop("localPosition", new Vector3(500, 0, 0), true)
                .Ease(EaseType.Linear)
                .OnComplete(MoveFro));
        }

        private void MoveFro()
        {
            // The net path is +500 then -1000, ending 500 units left of the starting point, after
            // which Disabe runs.
            HOTween.To(transform, 10, new TweenParms().Prop("localPosition", new Vector3(-1000, 0, 0), true)
                .Ease(EaseType.Linear)
                .OnComplete(Disabe));
        }

        private void Disabe()
        {
            Active.SetActive(false);
            // Deleting the timers here is what stops SpawnSharknado from firing.
            DeleteTimers();
        }

        private void StartSharknado()
        {
            // Spawning runs on a timer of 70 from the moment the tornado is used.
            AddTimer(70, SpawnSharknado, false);
        }

        private void SpawnSharknado()
        {
            // Int arguments select the int overload with an exclusive maximum, so each offset is a
            // whole number from -50 to 49.
            float x = Random.Range(-50, 50);
            float y = Random.Range(-50, 50);

            float startPointX = sharknadoSpawnerGO.transform.localPosition.x;
            float startPointY = sharknadoSpawnerGO.transform.localPosition.y;

            // Не спавним шарку после обрыва экрана
            if (sharknadoSpawnerGO.transform.position.x < 60)
            {
                // The check uses world x, while the offsets below use local coordinates.
                return;
            }

            // The spawner is moved by the offset for ActivateSpawnCycle, and Y is then put back to
            // its starting value.
            sharknadoSpawnerGO.SetX(startPointX + x, true);
            sharknadoSpawnerGO.SetY(startPointY + y, true);
            sharknadoSpawner.ActivateSpawnCycle();
            sharknadoSpawnerGO.SetY(startPointY, true);
        }
    }
}
