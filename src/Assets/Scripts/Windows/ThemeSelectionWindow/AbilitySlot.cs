/*
 * Wraps a slot object whose children Frame and AbilityIcon hold sprites, found by name in the
 * constructor. The icon picture and the stored ability type are set separately: SetAbilityIcon
 * changes only the sprite, and SetPersonType changes only the value that GetPersonType returns.
 * Destruct clears both sprite references and destroys the object.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;
using Holoville.HOTween;

namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    public class AbilitySlot
    {
        public GameObject clip;
        /// <summary>
        /// Holds the enum's default value until SetPersonType is called.
        /// </summary>
        private ThemeSelectionWindow.AbilityTypeE _abilityType;
        private UISprite _abilityIcon;
        private UISprite _frame;

        public AbilitySlot(GameObject Clip)
        {
            clip = Clip;


            _frame = GOManager.GetChildByName(clip, "Frame").GetComponent<UISprite>();
            _abilityIcon = GOManager.GetChildByName(clip, "AbilityIcon").GetComponent<UISprite>();

        }


        public void SetAbilityIcon(string name)
        {
            _abilityIcon.spriteName = name;
        }

        public ThemeSelectionWindow.AbilityTypeE GetPersonType()
        {
            return _abilityType;
        }

        public void SetPersonType(ThemeSelectionWindow.AbilityTypeE abilityType)
        {
            _abilityType = abilityType;
        }
        

        public void Show(bool state)
        {
            clip.SetActive(state);
        }

        public void Destruct()
        {
            _abilityIcon = null;
            _frame = null;
            NGUITools.Destroy(clip);
        }
    }
}
