using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The body hiding place: found like UObjKillAndHideBodyAi, but it takes the body the player
	/// carries (UObjectsController.UseAllKillAndHideBodyInRange picks it by its HideBody weapon) and
	/// lays it down hidden.
	/// </summary>
	public class UObjHideBodyAi : UObjKillAndHideBodyAi
	{
		public override void Init(GameObject clip)
		{
			base.Init(clip);
			_weapon = new Weapon(Weapon.WeaponTypeE.HideBody, Vector2.zero);
		}

		public override void Use()
		{
			HighLight.SetActive(false);
			NpcController.GetPlayer().BaseAiComp.LieDownBodyAndHide(null);
		}
	}
}
