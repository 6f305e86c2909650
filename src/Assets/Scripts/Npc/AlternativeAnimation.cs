/*
 * Swaps an NPC's tk2d sprite animation library between its default one and variants loaded from
 * resources. Init records the animator's current library as Default and, when the inspector array
 * lists types, loads one library per type. SwitchAnimationToType then assigns a loaded library to
 * the NPC's animator and tracks whether a non-default one is active. The zombie and undead methods
 * pick a library by gender and assign it directly, bypassing the dictionary and the active flag.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Assets.Scripts.Npc
{
    public class AlternativeAnimation : MonoBehaviour
    {
        #region Public_variables
        public AnimationTypeE[] alternativeAnimation;
        #endregion

        #region Private_variables
        private bool hasAlternativeAnimation = false;
        private bool activeAlternativeAnimation = false;
        private NpcBase npc;
        private Dictionary<AnimationTypeE, tk2dSpriteAnimation> animations = new Dictionary<AnimationTypeE, tk2dSpriteAnimation>();
        #endregion

        #region Public_methods
        /// <summary>
        /// Must run before any method that reads npc. With a null or empty array nothing is loaded
        /// and the dictionary stays empty, so every switch request is ignored.
        /// </summary>
        public void Init(NpcBase npc)
        {
            this.npc = npc;
            if (alternativeAnimation != null && alternativeAnimation.Length > 0)
            {
                hasAlternativeAnimation = true;
                Load();
            }
        }

        /// <summary>
        /// With only Default listed, a later Init or UpdateAnimations loads nothing extra, so Load
        /// clears the dictionary and turns HasAlternativeAnimation off.
        /// </summary>
        public void InitDefaultAnimation()
        {
            alternativeAnimation = new AnimationTypeE[1];
            alternativeAnimation[0] = AnimationTypeE.Default;
        }

        /// <summary>
        /// Types that were never loaded are ignored. NewClothes acts as a toggle: with any variant
        /// active it restores Default, otherwise it applies NewClothes. Example: Vomit is active
        /// and NewClothes is requested, so Default is applied and the flag drops to false.
        /// </summary>
        public void SwitchAnimationToType(AnimationTypeE type)
        {
            if (!animations.ContainsKey(type))
            {
                return;
            }
            if (activeAlternativeAnimation && type == AnimationTypeE.NewClothes)
            {
                npc.GetNpcCompsData().AnimatorComp.Library = animations[AnimationTypeE.Default];
                activeAlternativeAnimation = false;
            }
            else
            {
                npc.GetNpcCompsData().AnimatorComp.Library = animations[type];
                if (type!=AnimationTypeE.Default)
                    activeAlternativeAnimation = true;
                else
                    activeAlternativeAnimation = false;
            }
        }
        #endregion

        #region Properties
        public bool HasAlternativeAnimation
        {
            get { return hasAlternativeAnimation; }
            set { hasAlternativeAnimation = value; }
        }

        public bool ActiveAlternativeAnimation
        {
            get { return activeAlternativeAnimation; }
            set { activeAlternativeAnimation = value; }
        }
        #endregion

        #region Private_methods
        /// <summary>
        /// Expects an empty dictionary, because adding Default throws if that key already exists;
        /// UpdateAnimations clears first for this reason. A repeated non-Default type in the array
        /// also makes Add throw.
        /// </summary>
        private void Load()
        {
            animations.Add(AnimationTypeE.Default, npc.GetNpcCompsData().AnimatorComp.Library);
            
            var key = npc.GetNpcCompsData().AnimatorComp.Library.name;
            foreach (var item in alternativeAnimation)
            {
                if (item.Equals(AnimationTypeE.Default))
                    continue;
                // Example: with a default library named Guest and type Vomit, the path is
                // "Animations/GuestVomit".
                var path = "Animations/" + key + item.ToString();
                var clip = Assets.Scripts.Core.GameObjectManager.GOManager.Load(path);
                // A missing resource leaves that type out. A loaded object without a
                // tk2dSpriteAnimation component is still added, with a null value.
                if (clip == null)
                    continue;
                var animation = clip.GetComponent<tk2dSpriteAnimation>();
                animations.Add(item, animation);
            }
            // Only Default survived, so there are no variants to switch to and the component
            // reports none.
            if (animations.Count == 1 && animations[AnimationTypeE.Default] != null)
            {
                animations.Clear();
                hasAlternativeAnimation = false;
            }
        }
        public bool HasAnimation(AnimationTypeE type)
        {
            return this.animations.ContainsKey(type);
        }
        #endregion

        public void UpdateAnimations()
        {
            animations.Clear();
            if (alternativeAnimation.Length > 0)
            {
                hasAlternativeAnimation = true;
                Load();
            }
        }

        /// <summary>
        /// Genders other than Male and Female, or a failed load, leave the current library in
        /// place.
        /// </summary>
        public void EnableZombieAnimation()
        {
            tk2dSpriteAnimation anim = null;
            if (npc.StatusData.Gender.Equals(NpcStatusData.GenderE.Male))
            {
                anim = LoadAnimationFromPath("Animations/saZombie1");
            }
            else if (npc.StatusData.Gender.Equals(NpcStatusData.GenderE.Female))
            {
                anim = LoadAnimationFromPath("Animations/saZombie2");
            }
            if (anim != null)
            {
                npc.GetNpcCompsData().AnimatorComp.Library = anim;
            }
        }

        public void EnableUndeadAnimation()
        {
            tk2dSpriteAnimation anim = null;
            if (npc.StatusData.Gender.Equals(NpcStatusData.GenderE.Male))
            {
                anim = LoadAnimationFromPath("Animations/saZombie1");
            }
            else if (npc.StatusData.Gender.Equals(NpcStatusData.GenderE.Female))
            {
                anim = LoadAnimationFromPath("Animations/saZombie2");
            }
            if (anim != null)
            {
                npc.GetNpcCompsData().AnimatorComp.Library = anim;
            }
        }

        /// <summary>
        /// Returns null when the resource is missing or has no tk2dSpriteAnimation component.
        /// </summary>
        public tk2dSpriteAnimation LoadAnimationFromPath(string path)
        {
            var clip = Assets.Scripts.Core.GameObjectManager.GOManager.Load(path);
            if (clip == null)
            {
                return null;
            }
            else
            {
                return clip.GetComponent<tk2dSpriteAnimation>();
            }
        }

        /// <summary>
        /// Member names are appended to resource paths in Load, so renaming one changes which asset
        /// it loads.
        /// </summary>
        public enum AnimationTypeE
        {
            Default,
            Vomit,
            LeftWall,
            RightWall,
            UpWall,
            NewClothes,
            Play,
            Zombie

        }
    }
}
