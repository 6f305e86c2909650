/*
 * Drives a newspaper overlay that shows one gameplay hint at a time and fades it in and out. Init
 * binds the overlay object and its five child visuals, then registers UpdateMessage as a per-frame
 * callback. ShowMessage and HideMessage only flip a flag, and UpdateMessage reads that flag each
 * frame to raise or lower two alpha values. UpdatePaperToTip fills the text, the item icon and the
 * picture for a NewsTipE value, and skips all work when the same tip is requested again. Reset
 * clears the remembered tip; Destruct unregisters the callback and destroys the overlay.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using System.Linq;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.SpriteManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class NewspaperMessage
    {
        /// <summary>
        /// Each member name also serves as the sprite name of the newspaper picture, so renaming a
        /// member needs a matching sprite.
        /// </summary>
        public enum NewsTipE
        {
            news_agents,

            news_copTrap,

            news_crowd,

            news_drunkGuys,

            news_firingRoom,

            news_horse,

            news_ninjahiding,

            news_poisoned,

            news_security,

            news_strongerCops,

            news_telephoneCalls,

            news_teleporting,

            news_unlockableChars,

            news_wallBouncing,

            news_wire,

            news_sprint,

            news_bomb,

            news_spareClothes,

            news_smokeGrenade,

            news_pizza,
            
            news_sword,

            /// <summary>
            /// The 21 members above take the values 0 to 20, so 21 is simply the next value;
            /// news_no means no tip is set.
            /// </summary>
            news_no = 21,
        }

        /// <summary>
        /// Gates ShowMessage, HideMessage and the frame update; it becomes true in Init and false
        /// again in Destruct.
        /// </summary>
        private bool _isInit;
        private bool _isShow;

        /// <summary>
        /// Alphas change by fixed steps and are not clamped, so the last step can land slightly
        /// past 0, 0.75 or 1.0.
        /// </summary>
        private float _alphaShadow;
        private float _alphaContent;

        private GameObject _clip;
        /// <summary>
        /// Starting at news_no lets the first real tip pass the equality check in UpdatePaperToTip.
        /// </summary>
        private NewspaperMessage.NewsTipE _currTip = NewspaperMessage.NewsTipE.news_no;
        private tk2dTextMesh _titleText;
        private tk2dSprite _iconImage;
        private tk2dSprite _paperBase;
        private tk2dSprite _shadowSprite;
        private tk2dSprite _itemIcon;

        public void Init(GameObject clip)
        {
            _clip = clip;
            // The overlay starts transparent but active; on the first UpdateMessage frame the
            // state is hidden and the shadow alpha is 0, so the overlay is deactivated.
            _clip.SetAlpha(0);
            _clip.SetActive(true);

            // The child named PaperBaseImage holds the tip picture, so it goes to _iconImage, not
            // to _paperBase.
            _iconImage = _clip.GetChildByName("PaperBaseImage").GetComponent<tk2dSprite>();
            _paperBase = _clip.GetChildByName("PaperBase").GetComponent<tk2dSprite>();
            _titleText = _clip.GetChildByName("TitleText").GetComponent<tk2dTextMesh>();
            _shadowSprite = _clip.GetChildByName("Shadow").GetComponent<tk2dSprite>();
            _itemIcon = _clip.GetChildByName("ItemIcon").GetComponent<tk2dSprite>();

            // This must be set before HideMessage, which returns early while _isInit is false.
            _isInit = true;
            HideMessage();
            FrameCreator.AddNormal(UpdateMessage);
        }

        public void ShowMessage()
        {
            // Calls made before Init or after Destruct are ignored.
            if (!_isInit)
                return;

            _isShow = true;
            // Reactivation is needed because the fade-out deactivates the overlay once the shadow
            // alpha reaches 0.
            _clip.SetActive(true);
        }

        public void HideMessage()
        {
            if (!_isInit)
                return;
            
            // Only the flag changes here; the fade-out and deactivation follow over the next
            // frames in UpdateMessage.
            _isShow = false;
        }

        public void UpdatePaperToTip(NewsTipE tip)
        {
            // Repeating the current tip leaves text and icons untouched; after Reset, the next
            // call rebuilds them.
            if (_currTip == tip)
            {
                return;
            }
            _currTip = tip;
            // This is the default item icon; only the item tips from news_sprint to news_sword
            // replace it below.
            _itemIcon.SetSprite("item-hint", "item-hint");
            
            // news_no has no case, so the previous text stays while both icons are still replaced.
            switch (tip)
            {
                case NewsTipE.news_agents:
                    _titleText.text = "Killing cops can cause special agents to arrive at the scene".Transl().ToUpper();
                    break;
                case NewsTipE.news_strongerCops:
                    _titleText.text = "Whenever you evade a cop, the next one will come back stronger".Transl().ToUpper();
                    break;
                case NewsTipE.news_drunkGuys:
                    _titleText.text = "You can carry drunk people".Transl().ToUpper();
                    break;
                case NewsTipE.news_ninjahiding:
                    _titleText.text = "You can use certain walls and furniture to hide from sight".Transl().ToUpper();
                    break;
                case NewsTipE.news_wallBouncing:
                    _titleText.text = "Use your surroundings wisely".Transl().ToUpper();
                    break;
                case NewsTipE.news_firingRoom:
                    _titleText.text = "Know when to get out of there quickly!".Transl().ToUpper();
                    break;
                case NewsTipE.news_telephoneCalls:
                    _titleText.text = "Call for special guests".Transl().ToUpper();
                    break;
                case NewsTipE.news_poisoned:
                    _titleText.text = "Stay away from poisoned people".Transl().ToUpper();
                    break;
                case NewsTipE.news_teleporting:
                    _titleText.text = "Try not to overuse hidden shortcuts".Transl().ToUpper();
                    break;
                case NewsTipE.news_unlockableChars:
                    _titleText.text = "Complete achievements to unlock characters".Transl().ToUpper();
                    break;
                case NewsTipE.news_crowd:
                    _titleText.text = "It's best not to scare the crowd at the beginning of a level".Transl().ToUpper();
                    break;
                case NewsTipE.news_copTrap:
                    _titleText.text = "Use traps to fend off cops".Transl().ToUpper();
                    break;
                case NewsTipE.news_security:
                    _titleText.text = "Be smart with the bouncer - hit him with a trap or take him out from the back".Transl().ToUpper();
                    break;
                case NewsTipE.news_wire:
                    _titleText.text = "Take the right position".Transl().ToUpper();
                    break;
                case NewsTipE.news_horse:
                    _titleText.text = "Horses are majestic beasts, so treat them with respect".Transl().ToUpper();
                    break;
                case NewsTipE.news_sprint:
                    _titleText.text = "Use sprint button to escape from crime scene".Transl().ToUpper();
                    _itemIcon.SetSprite("item-rb", "item-rb");
                    break;
                case NewsTipE.news_bomb:
                    _titleText.text = "It takes time before bomb will explode".Transl().ToUpper();
                    _itemIcon.SetSprite("item-bomb2", "item-bomb2");
                    break;
                case NewsTipE.news_spareClothes:
                    _titleText.text = "Spare clothes help to avoid arrest".Transl().ToUpper();
                    _itemIcon.SetSprite("item-clothes", "item-clothes");
                    break;
                case NewsTipE.news_smokeGrenade:
                    _titleText.text = "Smoke grenade makes you invisible".Transl().ToUpper();
                    _itemIcon.SetSprite("item-smoke-grenade", "item-smoke-grenade");
                    break;
                case NewsTipE.news_pizza:
                    _titleText.text = "Bring pizza to summon peoples".Transl().ToUpper();
                    _itemIcon.SetSprite("item-pizza", "item-pizza");
                    break;
                case NewsTipE.news_sword:
                    _titleText.text = "With the sword you can make cleave attacks".Transl().ToUpper();
                    _itemIcon.SetSprite("item-sword", "item-sword");
                    break;
            }

            // maxChars follows the final translated length, so a 40-character tip sets 40 and none
            // of it is cut off.
            _titleText.maxChars = _titleText.text.Count();
            // Both arguments are the member name, e.g. news_bomb passes "news_bomb" twice.
            _iconImage.SetSprite(tip.ToString(), tip.ToString());
        }

        /// <summary>
        /// Fade step per frame, from Init to Destruct: fades in by 0.015 toward 0.75 for the shadow
        /// and 1.0 for the content, and fades out faster, by 0.02 for the shadow and 0.03 for the
        /// content.
        /// </summary>
        private void UpdateMessage()
        {
            if (!_isInit || _clip == null)
                return;

            if (_isShow)
            {
                // From 0, the shadow needs about 50 frames (0.75 / 0.015) and the content about 67
                // frames (1.0 / 0.015).
                if (_alphaShadow < 0.75f)
                {
                    _alphaShadow += 0.015f;
                    _shadowSprite.SetAlpha(_alphaShadow);
                }
                if (_alphaContent < 1.0f)
                {
                    _alphaContent += 0.015f;
                    _titleText.SetAlpha(_alphaContent);
                    _iconImage.SetAlpha(_alphaContent);
                    _paperBase.SetAlpha(_alphaContent);
                    _itemIcon.SetAlpha(_alphaContent);
                }
            }
            else
            {
                // From full, the shadow needs about 38 frames (0.75 / 0.02) and the content about
                // 34 frames (1.0 / 0.03), so the content is gone before the shadow.
                if (_alphaShadow > 0.0f)
                {
                    _alphaShadow -= 0.02f;
                    _shadowSprite.SetAlpha(_alphaShadow);
                }
                else
                {
                    // Only the shadow alpha decides when the hidden overlay is turned off.
                    _clip.SetActive(false);
                }

                if (_alphaContent > 0.0f)
                {
                    _alphaContent -= 0.03f;
                    _titleText.SetAlpha(_alphaContent);
                    _iconImage.SetAlpha(_alphaContent);
                    _paperBase.SetAlpha(_alphaContent);
                    _itemIcon.SetAlpha(_alphaContent);
                }
            }
        }

        public void Destruct()
        {
            // Unregistering first stops UpdateMessage from running against an object that is about
            // to be destroyed.
            FrameCreator.RemoveNormal(UpdateMessage);
            _titleText = null;
            _iconImage = null;
            Object.Destroy(_clip);
            _clip = null;
            // Later calls do nothing until Init runs again with a new overlay object.
            _isInit = false;
        }

        public void Reset()
        {
            // Forces the next UpdatePaperToTip call to rebuild, even for the tip already on
            // screen.
            _currTip = NewsTipE.news_no;
        }
    }
}
