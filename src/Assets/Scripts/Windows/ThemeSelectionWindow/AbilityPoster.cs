/*
 * Wraps a scene object that shows an ability icon. The constructor reads the object's UISprite and
 * the ability value from its AbilityType component, so the object must carry both. Destruct drops
 * the sprite reference and destroys the object.
 */
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    public class AbilityPoster
    {
        public GameObject clip;
        private ThemeSelectionWindow.AbilityTypeE _abilityType;
        private UISprite _abilityIcon;

        public AbilityPoster(GameObject Clip)
        {
            clip = Clip;

            _abilityIcon = clip.GetComponent<UISprite>();
            // The ability is read once here, so later changes to the component are not seen by
            // GetAbilityType.
            _abilityType = clip.GetComponent<AbilityType>().Ability;

        }


        public ThemeSelectionWindow.AbilityTypeE GetAbilityType()
        {
            return _abilityType;
        }

        public string GetSpriteName()
        {
            return _abilityIcon.spriteName;
        }


        public void Destruct()
        {
            _abilityIcon = null;

            NGUITools.Destroy(clip);
        }

        public void Show(bool state)
        {

            clip.SetActive(state);
        }


        
    }
}
