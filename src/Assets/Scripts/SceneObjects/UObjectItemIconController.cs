/*
 * Holds the three parts of an item icon, found by child name ("Fun", "Electricity", "Mod"), and
 * the values they show. The constructor hides all three, and each Show method then switches one
 * part on its own.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The icon under a placed item: its fun value, its electricity use and the mod it spreads,
	/// each shown or hidden on its own.
	/// </summary>
	public class UObjectItemIconController
	{
		public GameObject Clip { get; private set; }
		private tk2dTextMesh _funText;
		private tk2dTextMesh _electricityText;
		private tk2dSprite _modSprite;

		public int FunVal { get; private set; }
		public int ElectricityVal { get; private set; }
		/// <summary>
		/// Mods are gathered per polarity without duplicates, but the sprite shows only the mod
		/// from the latest SetMods call.
		/// </summary>
		public List<NpcStatusDataController.StatusModE> PositiveMods = new List<NpcStatusDataController.StatusModE>();
		public List<NpcStatusDataController.StatusModE> NegativeMods = new List<NpcStatusDataController.StatusModE>();

		public UObjectItemIconController(GameObject clip)
		{
			Clip = clip;
			_funText = GOManager.GetChildByName(Clip, "Fun").GetComponent<tk2dTextMesh>();
			_electricityText = GOManager.GetChildByName(Clip, "Electricity").GetComponent<tk2dTextMesh>();
			_modSprite = GOManager.GetChildByName(Clip, "Mod").GetComponent<tk2dSprite>();
			ShowFun(false);
			ShowElectricity(false);
			ShowMod(false);
		}

		public void SetFunVal(int value)
		{
			FunVal = value;
			_funText.text = value.ToString();
		}

		public void SetElectricityVal(int value)
		{
			ElectricityVal = value;
			_electricityText.text = value.ToString();
		}

		public void SetMods(bool isNegative, NpcStatusDataController.StatusModE mod)
		{
			List<NpcStatusDataController.StatusModE> list = isNegative ? NegativeMods : PositiveMods;
			if (!list.Contains(mod))
			{
				list.Add(mod);
			}
			// Runs even when the mod was already listed, so setting a known mod again still
			// switches the sprite to it; the sprite name is the enum name.
			_modSprite.SetSprite(mod.ToString());
		}

		public void ShowFun(bool value)
		{
			_funText.gameObject.SetActive(value);
		}

		public void ShowElectricity(bool value)
		{
			_electricityText.gameObject.SetActive(value);
		}

		public void ShowMod(bool value)
		{
			// Stays hidden while both lists are empty, even when asked to show, so the mod sprite
			// never appears before a first SetMods call.
			_modSprite.gameObject.SetActive(value && (PositiveMods.Count > 0 || NegativeMods.Count > 0));
		}
	}
}
