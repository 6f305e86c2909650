/*
 * Maps each prompt action to a keyboard sign animation, which InputButtonSignController returns
 * while the keyboard is the current input. Several actions share a key. Q serves put, dance and
 * the left category and grade switches, and E serves supply table, sell and the right switches.
 * Shift serves the panel, party start and person HUD; Space serves pick and rotate; Enter serves
 * both select actions.
 */
using Assets.Scripts.Controllers.Game.InputButton;
using static Assets.Scripts.Controllers.Npc.SignBase;

namespace Assets.Scripts.Controllers.Game.InputButton
{
	public class KeyboardButtons : IInputButtonSign
	{
	    /// <summary>
	    /// Shares Q with dance and the left switches, so a screen prompting several of these shows
	    /// Q for each.
	    /// </summary>
	    public StateAnimationTypeE GetPutObjectButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_Q;
	    }

	    public StateAnimationTypeE GetPickObjectButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_Space;
	    }

	    public StateAnimationTypeE GetSupplyTableButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_E;
	    }

	    public StateAnimationTypeE GetActivateLightButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_R;
	    }

	    public StateAnimationTypeE GetDanceButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_Q;
	    }

	    /// <summary>
	    /// The main panel uses Shift and the feed panel uses F1, whereas the gamepad map gives both
	    /// LT.
	    /// </summary>
	    public StateAnimationTypeE GetShowPanelButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_Shift;
	    }

	    public StateAnimationTypeE GetChangeCategoryButtonLeftSign()
	    {
	        return StateAnimationTypeE.Keyboard_Q;
	    }

	    public StateAnimationTypeE GetChangeCategoryButtonRightSign()
	    {
	        return StateAnimationTypeE.Keyboard_E;
	    }

	    public StateAnimationTypeE GetSelectItemButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_Enter;
	    }

	    public StateAnimationTypeE GetSelectPersonButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_Enter;
	    }

	    public StateAnimationTypeE GetStartPartyButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_Shift;
	    }

	    public StateAnimationTypeE GetShowPersonHudSign()
	    {
	        return StateAnimationTypeE.Keyboard_Shift;
	    }

	    public StateAnimationTypeE GetSkipSelectPersonButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_Backspace;
	    }

	    public StateAnimationTypeE GetSellItemButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_E;
	    }

	    public StateAnimationTypeE GetRotateItemButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_Space;
	    }

	    public StateAnimationTypeE GetChangeGradeLeftButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_Q;
	    }

	    public StateAnimationTypeE GetChangeGradeRightButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_E;
	    }

	    public StateAnimationTypeE GetShowFeedPanelButtonSign()
	    {
	        return StateAnimationTypeE.Keyboard_F1;
	    }
	}
}
