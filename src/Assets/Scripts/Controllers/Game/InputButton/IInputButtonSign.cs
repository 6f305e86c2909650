/*
 * Declares one getter per game action, each giving the SignBase state animation that pictures that
 * action's button. Each input device can answer with its own signs while callers ask only by
 * action. The using static lets StateAnimationTypeE go without its SignBase prefix.
 */
using static Assets.Scripts.Controllers.Npc.SignBase;

namespace Assets.Scripts.Controllers.Game.InputButton
{
	/// <summary>
	/// One input device's set of button signs: the sign animation shown for each game action.
	/// </summary>
	public interface IInputButtonSign
	{
		StateAnimationTypeE GetPutObjectButtonSign();
		StateAnimationTypeE GetPickObjectButtonSign();
		StateAnimationTypeE GetSupplyTableButtonSign();
		StateAnimationTypeE GetActivateLightButtonSign();
		StateAnimationTypeE GetDanceButtonSign();
		StateAnimationTypeE GetShowPanelButtonSign();
		/// <summary>
		/// Left and right get separate signs because each direction is its own button.
		/// </summary>
		StateAnimationTypeE GetChangeCategoryButtonLeftSign();
		StateAnimationTypeE GetChangeCategoryButtonRightSign();
		StateAnimationTypeE GetSelectItemButtonSign();
		StateAnimationTypeE GetSelectPersonButtonSign();
		StateAnimationTypeE GetStartPartyButtonSign();
		StateAnimationTypeE GetShowPersonHudSign();
		StateAnimationTypeE GetSkipSelectPersonButtonSign();
		StateAnimationTypeE GetSellItemButtonSign();
		StateAnimationTypeE GetRotateItemButtonSign();
		StateAnimationTypeE GetChangeGradeLeftButtonSign();
		StateAnimationTypeE GetChangeGradeRightButtonSign();
		StateAnimationTypeE GetShowFeedPanelButtonSign();
	}
}
