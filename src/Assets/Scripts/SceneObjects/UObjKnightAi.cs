/*
 * Plays a joust on a timer: a "Sheep" child carrying a "Knight" rides out and back while a "Horse"
 * child charges, and both run over any killable NPC near their anchors. Init finds the children,
 * animators and anchors, deactivates the object and schedules Joust after 15000 to 29999 units.
 * Joust may decide that the knight will fall, starts the WaitDriveInComplete coroutine and queues
 * three lance-raise animations. The coroutine drives both tweens, waits on _isRun, and when it
 * ends, DeleteTimers stops the road-kill and fall checks.
 */
#region

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;
using Assets.Scripts.Npc;

#endregion

namespace Assets.Scripts.SceneObjects
{
    public class UObjKnightAi : UObjectBase
    {
        private tk2dSpriteAnimator _sheepAnim;
        private tk2dSpriteAnimator _knightAnim;
        private tk2dSpriteAnimator _horseAnim;
        private GameObject _sheepGO;
        private GameObject _knightGO;
        private GameObject _horseGO;
        private GameObject _instSheep;
        private GameObject _instHorse;

        /// <summary>
        /// True while the sheep's tween is running; the tween's OnComplete clears it, and the
        /// coroutine and RoadKill both read it.
        /// </summary>
        private bool _isRun;
        /// <summary>
        /// Set by Joust; when true, the return ride adds the CheckPosFall timer.
        /// </summary>
        private bool _fall;
        
        private const string SHEEP_RUN = "Run";
        private const string SHEEP_STAND = "Stand";

        private const string KNIGHT_RUN = "Run";
        private const string KNIGHT_FAll = "Fall";
        private const string KNIGHT_LANCE_UP = "LanceUp";

        /// <summary>
        /// Used both as the knight's fall trigger distance between horse and sheep and as the
        /// road-kill radius.
        /// </summary>
        private const float FALL_DISTANCE = 10f;

        public UObjKnightAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _sheepGO = GOManager.GetChildByName(gameObject, "Sheep");
            _knightGO = GOManager.GetChildByName(_sheepGO, "Knight");
            _horseGO = GOManager.GetChildByName(gameObject, "Horse");
            _sheepAnim = _sheepGO.GetComponent<tk2dSpriteAnimator>();
            _knightAnim = _knightGO.GetComponent<tk2dSpriteAnimator>();
            _horseAnim = _horseGO.GetComponent<tk2dSpriteAnimator>();
            _instSheep = GOManager.GetChildByName(_sheepGO,"InstAnchor");
            _instHorse = GOManager.GetChildByName(_horseGO, "InstAnchor");
            
            Deactivate();
            AddTimer(Random.Range(15000, 30000), Joust, true);
        }

        public void Joust()
        {
            // Random.Range(1, 101) yields 1 to 100, and values 1 to 59 pass the test, so the
            // knight falls in 59 of 100 jousts.
            if (Random.Range(1, 101) < 60)
                _fall = true;
            StartCoroutine(WaitDriveInComplete(new Vector3(600f, 0f, 0f), new Vector3(800f, 0f, 0f)));
            AddTimer(100, LanceUp, true);
            AddTimer(150, LanceUp, true);
            AddTimer(200, LanceUp, true);
        }

        private void CheckPosFall()
        {
            // Compares world positions: once horse and sheep are closer than 10 units, the knight
            // falls.
            if (Vector3.Distance(_horseGO.transform.position, _sheepGO.transform.position) < FALL_DISTANCE)
                Fall();
        }

        /// <summary>
        /// Each wait on _isRun polls every 0.3 seconds. The ride out, the turn and the ride back
        /// run in order, and the horse is only sent in during the return leg.
        /// </summary>
        private System.Collections.IEnumerator WaitDriveInComplete(Vector3 vectorKnight,Vector3 vectorCop)
        {
            AddTimer(5, AddPosRoadKill);
            RunIn(vectorKnight);
            while (_isRun) yield return new WaitForSeconds(0.3f);
            Stop();
            Flip();
            yield return new WaitForSeconds(1f);
            RunIn(-vectorKnight);
            // The fall check only exists during the return ride, when sheep and horse move toward
            // each other.
            if (_fall) AddTimer(2, CheckPosFall);
            RunInCop(vectorCop);
            while (_isRun) yield return new WaitForSeconds(0.3f);
            Stop();
            // Removes the road-kill timer and any fall-check timer once the sheep has finished its
            // return ride.
            DeleteTimers();
        }

        private void RunInCop(Vector3 vector)
        {
            // Takes 6 seconds against the sheep's 7, and both start together, so the horse arrives
            // before the coroutine's _isRun wait ends.
            HOTween.To(_horseGO.transform, 6f, new TweenParms().Prop("localPosition", vector).Ease(EaseType.Linear));
        }

        private void RunIn(Vector3 vector)
        {
            // _isRun is set after the tween is created and cleared only in OnComplete, so the
            // coroutine waits the full 7 seconds.
            HOTween.To(_sheepGO.transform, 7f, new TweenParms().Prop("localPosition", vector).Ease(EaseType.Linear).OnComplete(() => { _isRun = false; }));
            _isRun = true;
            _sheepAnim.Play(SHEEP_RUN);
            _knightAnim.Play(KNIGHT_RUN);
        }

        private void Stop()
        {
            _sheepAnim.Play(SHEEP_STAND);
            _knightAnim.Stop();
        }

        private void Flip()
        {
            var vector = _sheepGO.transform.localScale;
            vector.x = vector.x * -1;
            _sheepGO.transform.localScale = vector;
        }

        /// <summary>
        /// Reparents the knight to the object's parent, so the sheep's tween no longer carries it.
        /// It then plays the fall animation, fades it out and hides it.
        /// </summary>
        private void Fall()
        {
            _knightGO.transform.parent = gameObject.transform.parent;
            _knightAnim.Play(KNIGHT_FAll);
            // Assigning this handler replaces the one set by LanceUp, so after the fall the run
            // animation is not restarted.
            _knightAnim.AnimationCompleted = (a, b) =>
            {
                _knightAnim.Stop();
                var fade = new Alpha(_knightGO);
                fade.OnFadeOut = () =>
                {
                    fade.Destruct();
                    _knightGO.SetActive(false);
                };
                fade.FadeOut(0, 40, 20);
            };
        }

        private void LanceUp()
        {
            _knightAnim.Play(KNIGHT_LANCE_UP);
            // After each lance raise the knight goes back to running; a later assignment, such as
            // in Fall, overwrites this handler.
            _knightAnim.AnimationCompleted = (a, b) => _knightAnim.Play(KNIGHT_RUN);
        }

        private void AddPosRoadKill()
        {
            RoadKill(_instSheep.transform.position);
            RoadKill(_instHorse.transform.position);
        }

        private void RoadKill(Vector3 pos)
        {
            // Runs only while the sheep's tween is active, so the timer does no harm before or
            // after a ride.
            if (!_isRun) return;
            var arr = Physics.OverlapSphere(pos, FALL_DISTANCE, 512);
            for (var i = 0; i < arr.Length; i++)
            {
                if (gameObject.GetInstanceID() == arr[i].gameObject.GetInstanceID()) continue;
                var returnNpc = NpcController.GetNpcFromObject(arr[i].gameObject);
                // Skips colliders with no NPC, dead NPCs and NPCs marked not killable, so each
                // victim is killed once.
                if (returnNpc == null || returnNpc.StatusData.IsDead || !returnNpc.StatusData.IsKillable) continue;
                returnNpc.StatusData.KilledWithAccident = true;
                returnNpc.StatusData.IsReportedToCops = true;
                returnNpc.StatusData.IsCovered = true;
                NpcController.KillNpc(returnNpc);
                returnNpc.ShowHorizontalRoadBloodTraceAndHideBody();
            }
        }

        public override void Use()
        {
            base.Use();
        }

        private void OnDestroy()
        {
            Destruct();
        }

    }
}
