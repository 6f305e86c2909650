/*
 * Two saw traps. UObjSaw2Ai plays its Active animation on Use; when that ends, it shows Used and
 * slides the Saw child 1000 units along x, mirrored when the spawner is flipped. During the slide
 * a 1-unit timer runs RoadKill, which kills nearby killable NPCs, until the tween ends and deletes
 * timers. UObjSawAi works in two steps: the first Use arms it and switches the highlight, and
 * every later Use tries to kill a victim between player and trap. A kill plays the InProgress
 * animation, hides the body and then disarms to the Used sprites, while the trap keeps waiting for
 * the next victim.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;
using Holoville.HOTween;
using Assets.Scripts.SceneObjects;  

namespace Assets.Scripts.SceneObjects {
    public class UObjSaw2Ai : UObjectBase {
        private const int WEAPON_RADIUS = 12;
        private tk2dSpriteAnimator _animationActive;
        private GameObject _sawGo;
        public UObjSaw2Ai() { }

        public override void Init(GameObject clip) {
            base.Init(clip);
            _animationActive = Active.GetComponent<tk2dSpriteAnimator>();
            // The saw is found under this component's gameObject, not under Clip as in the other
            // lookups.
            _sawGo = GOManager.GetChildByName(gameObject, "Saw");
            SetScoreOnKill(23, Lang.Transl("person is sliced"));
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            StatusBarText = Lang.Transl("activate");
        }

        public override void Use() {
            base.Use();
            Active.SetActive(true);
            Debug.Log("FLIP= " + GetSpawnerData().IsFlipped);
            // Assignment replaces any earlier handler, so the saw runs once per completed Active
            // animation.
            _animationActive.AnimationCompleted = (a, b) => {
                Active.SetActive(false);
                Used.SetActive(true);
                RunSaw();
            };
        }

        private void RunSaw() {
            _sawGo.SetActive(true);
            HitAndRunTimer();
            var dir = 1;
            // When flipped, the saw's local x is mirrored and the tween direction reversed. For
            // example, a saw at x 5 starts at -5 and ends at -1005.
            if (GetSpawnerData().IsFlipped) {
                dir = -1;
                _sawGo.transform.localPosition = new Vector3(-_sawGo.transform.localPosition.x, _sawGo.transform.localPosition.y, _sawGo.transform.localPosition.z);
            }
            // The move is relative and linear over 1 second. Its completion deletes timers, which
            // ends the RoadKill checks.
            HOTween.To(_sawGo.transform, 1.0f, new TweenParms()
                .Prop("localPosition", new Vector3(1000 * dir, 0, 0), true)
                .Ease(EaseType.Linear)
                .OnComplete(DeleteTimers)
            );
        }

        void RoadKill() {
            var position = _sawGo.transform.position;
            position.y -= 5;
            // Searches a radius-15 sphere 5 units below the saw, in layer 9 only.
            Collider[] colliders = Physics.OverlapSphere(position, 15, 1 << 9);
            for (var i = 0; i < colliders.Length; i++) {
                if (gameObject.GetInstanceID() != colliders[i].gameObject.GetInstanceID()) {
                    var o = NpcController.GetNpcFromObject(colliders[i].gameObject);
                    // The IsDead check keeps later timer ticks from killing the same NPC again.
                    // The player and unkillable NPCs are skipped.
                    if (o != null && !o.StatusData.IsDead && o.StatusData.IsKillable && !o.StatusData.IsPlayer) {
                        o.StatusData.KilledWithAccident = true;
                        o.StatusData.IsReportedToCops = true;
                        o.StatusData.IsCovered = true;
                        NpcController.KillNpc(o);

                        o.ShowHorizontalRoadBloodTraceAndHideBody();
                    }
                }
            }
        }

        private void HitAndRunTimer() {
            // Scheduled before the tween starts, so kill checks cover the whole slide.
            AddTimer(1, RoadKill, false);
        }

        void OnDestroy() {
            Destruct();
        }
    }


    public class UObjSawAi : UObjectBase {
        private const int WEAPON_RADIUS = 50;
        /// <summary>
        /// Set on the first Use and never cleared in this class, so every later Use goes straight
        /// to InflictDamage.
        /// </summary>
        private bool waitForVictim;
        private tk2dSpriteAnimator InProgressAnimation;
        private tk2dSpriteAnimator animationUsed;
        GameObject altActiveHighlight;
        GameObject altUsedHighlight;
        /// <summary>
        /// True until the first Disarm. It decides whether ActivateTrap shows Active or Used, and
        /// it allows the highlight and animation swap to happen once.
        /// </summary>
        private bool _changeUsedHighlight = true;
        public UObjSawAi() { }

        public override void Init(GameObject clip) {
            base.Init(clip);
            // animationActive and animationHighLight are base-class fields, and Disarm replaces
            // them later. Both "ActiveHighlight" and "UsedHighlight" children must exist, because
            // they are used without null checks.
            animationActive = Active.GetComponent<tk2dSpriteAnimator>();     
            altActiveHighlight = GOManager.GetChildByName(Clip, "ActiveHighlight");
            altUsedHighlight = GOManager.GetChildByName(Clip, "UsedHighlight"); 
            animationHighLight = altActiveHighlight.GetComponent<tk2dSpriteAnimator>();
            
            animationUsed = Used.GetComponent<tk2dSpriteAnimator>();
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody, Vector2.zero);
            _weapon.Radius = WEAPON_RADIUS;
            SearchMask = 512 | 2048 | 4096;
            InProgressAnimation = GOManager.GetChildByName(Clip, "InProgress").GetComponent<tk2dSpriteAnimator>();
            InProgressAnimation.gameObject.SetActive(false);
            SetScoreOnKill(23, Lang.Transl("person is sliced"));
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
         
            StatusBarText = Lang.Transl("activate");   
        }

        public override void Use() {
            base.Use();
            HighLight.SetActive(false);
            // The first Use only arms the trap. Killing starts from the second Use.
            if (!waitForVictim) {
                waitForVictim = true;
                Reactivate();
                ActivateTrap();
                ChangeHighlight();
            } else {
                InflictDamage();
            }
        }

        private void InflictDamage() {
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            var res = CheckVictimBetweenPlayerAndTrapAndInflictDamage();
            // A failed check re-arms the trap and skips the animation, so the player can try
            // again.
            if (!res) {
                Reactivate();
                ActivateTrap();
                return;
            }
            Normal.SetActive(false);
            HighLight.SetActive(false);
            AddTimer(20, LaunchAnimation, true);
        }

        public void Disarm() {
            Used.SetActive(true);
            Normal.SetActive(false);
            Active.SetActive(false);
            InProgressAnimation.StopAndResetFrame();
            InProgressAnimation.gameObject.SetActive(false);
            Reactivate();
            // After the first kill, the highlight and active animation switch to the Used variants
            // for good.
            if (_changeUsedHighlight) {
                HighLight = altUsedHighlight;
                animationHighLight = altUsedHighlight.GetComponent<tk2dSpriteAnimator>();
                animationActive = animationUsed;
                _changeUsedHighlight = false;
            }
        }

        void OnDestroy() {
            Destruct();
        }

        /// <summary>
        /// Shows Active before any kill and Used after one. The status text changes to ask for a
        /// victim.
        /// </summary>
        void ActivateTrap() {
            HighLight.SetActive(false);
            Normal.SetActive(false);                      
            if (_changeUsedHighlight) {
                Active.SetActive(true);
            } else {
                Used.SetActive(true);
            }
            StatusBarText = Lang.Transl("throw person on saw");
        }
        
        /// <summary>
        /// Only the HighLight object is swapped here. Init already pointed animationHighLight at
        /// this same child.
        /// </summary>
        void ChangeHighlight() {
            HighLight = altActiveHighlight;
        }

        void LaunchAnimation() {
            if (_weapon.LastVictim != null) {
                _weapon.LastVictim.BaseAiComp.HideBody();
            }
            Used.SetActive(false);
            Active.SetActive(false);
            InProgressAnimation.gameObject.SetActive(true);
            InProgressAnimation.Play();
            // Disarm is attached by assignment, so it runs once each time the InProgress animation
            // completes.
            InProgressAnimation.AnimationCompleted = (a, b) => Disarm();
        }
    }
}
