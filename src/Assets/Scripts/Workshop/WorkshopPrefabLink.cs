/*
 * Component that stores one GameObject reference and returns it from GetLink.
 */
using UnityEngine;

namespace Assets.Scripts.Workshop
{
	public class WorkshopPrefabLink : MonoBehaviour
	{
		public GameObject PrefabLink;

		public GameObject GetLink()
		{
			return PrefabLink;
		}
	}
}
