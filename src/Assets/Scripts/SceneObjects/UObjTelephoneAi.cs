/*
 * A phone that, when used, turns off its highlight and passes the use_phone key to
 * TriggerController for whatever is listening for it; it has no other behaviour.
 */
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Game.TriggerController;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTelephoneAi :  UObjectBase
    {
        private tk2dSpriteAnimator _gasAnimComp;

        public UObjTelephoneAi()
        {

        }

        public override void Init(UnityEngine.GameObject clip)
        {
            // overriding
            base.Init(clip);

            StatusBarText = Lang.Transl("make a call");
        }

        public override void Use()
        {
            base.Use();

            // The highlight goes off before the trigger fires, so the phone stops looking usable
            // once the call is made.
            HighLight.SetActive(false);

            TriggerController.Instance.ProcessTriggerListener("use_phone");
        }

        private void OnDestroy()
        {
            _gasAnimComp = null;

            Destruct();
        }
    }
}
