using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// Sits on a selector item's content and lists the tool bookmarks (groups) the item shows under.
	/// </summary>
	public class WorkshopSelectorObject : MonoBehaviour
	{
		public enum TypeGroupE
		{
			Furniture,
			Decor,
			Equipment,
			Food,
			Items,
			Special,
			Structure,
			Walls,
			Floor,
			Background,
			Backyard,
			Template,
			Nodes,
			Crowd,
			Animals
		}

		public List<TypeGroupE> listGroup = new List<TypeGroupE>();
	}
}
