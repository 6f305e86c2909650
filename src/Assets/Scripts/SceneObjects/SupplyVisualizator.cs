using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The food or drinks shown on a table: of its child sprites, as many are shown as the supply
	/// left, in child order.
	/// </summary>
	public class SupplyVisualizator : MonoBehaviour
	{
		private List<GameObject> _items = new List<GameObject>();

		public void Init()
		{
			_items = gameObject.GetAllChilds();
		}

		public void Activate()
		{
			SetSupplyVal(1f);
		}

		public void SetSupplyVal(float value)
		{
			int shown = Mathf.CeilToInt(Mathf.Clamp01(value) * _items.Count);
			for (int i = 0; i < _items.Count; i++)
			{
				_items[i].SetActive(i < shown);
			}
		}
	}
}
