/*
 * Gamepad counterpart of KeyboardButtons, answering the same prompt actions with Xbox button sign
 * animations. The face buttons are shared across actions. A serves light, put and both select
 * actions; B serves dance, skip and sell. Y serves pick, party start, person HUD and rotate, and X
 * serves only the supply table.
 */
using Assets.Scripts.Controllers.Game.InputButton;
using static Assets.Scripts.Controllers.Npc.SignBase;

namespace Assets.Scripts.Controllers.Game.InputButton
{
    public class XboxGamepadButtons: IInputButtonSign
    {
        public StateAnimationTypeE GetActivateLightButtonSign()
        {
            return StateAnimationTypeE.Xbox_A;
        }

        public StateAnimationTypeE GetDanceButtonSign()
        {
            return StateAnimationTypeE.Xbox_B;
        }

        public StateAnimationTypeE GetPickObjectButtonSign()
        {
            return StateAnimationTypeE.Xbox_Y;
        }

        public StateAnimationTypeE GetPutObjectButtonSign()
        {
            return StateAnimationTypeE.Xbox_A;
        }

        /// <summary>
        /// The show panel and show feed panel actions both map to LT.
        /// </summary>
        public StateAnimationTypeE GetShowPanelButtonSign()
        {
            return StateAnimationTypeE.Xbox_LT;
        }

        public StateAnimationTypeE GetSupplyTableButtonSign()
        {
            return StateAnimationTypeE.Xbox_X;
        }

        /// <summary>
        /// The bumpers work as a left/right pair: LB and RB switch both categories and grades.
        /// </summary>
        public StateAnimationTypeE GetChangeCategoryButtonLeftSign()
        {
            return StateAnimationTypeE.Xbox_LB;
        }

        public StateAnimationTypeE GetChangeCategoryButtonRightSign()
        {
            return StateAnimationTypeE.Xbox_RB;
        }

        public StateAnimationTypeE GetSelectItemButtonSign()
        {
            return StateAnimationTypeE.Xbox_A;
        }

        public StateAnimationTypeE GetSelectPersonButtonSign()
        {
            return StateAnimationTypeE.Xbox_A;
        }

        public StateAnimationTypeE GetStartPartyButtonSign()
        {
            return StateAnimationTypeE.Xbox_Y;
        }

        public StateAnimationTypeE GetShowPersonHudSign()
        {
            return StateAnimationTypeE.Xbox_Y;
        }

        public StateAnimationTypeE GetSkipSelectPersonButtonSign()
        {
            return StateAnimationTypeE.Xbox_B;
        }

        public StateAnimationTypeE GetSellItemButtonSign()
        {
            return StateAnimationTypeE.Xbox_B;
        }

        public StateAnimationTypeE GetRotateItemButtonSign()
        {
            return StateAnimationTypeE.Xbox_Y;
        }

        public StateAnimationTypeE GetChangeGradeLeftButtonSign()
        {
            return StateAnimationTypeE.Xbox_LB;
        }

        public StateAnimationTypeE GetChangeGradeRightButtonSign()
        {
            return StateAnimationTypeE.Xbox_RB;
        }

        public StateAnimationTypeE GetShowFeedPanelButtonSign()
        {
            return StateAnimationTypeE.Xbox_LT;
        }
    }
}
