using Assets.Scripts.Controllers.Npc;
using UnityEngine;

namespace Assets.Scripts.Workshop.WallsManager
{
	/// <summary>
	/// Content of a wall selector item: the spawners of the horizontal (Left/Right) and vertical
	/// (Up/Down) piece and the data of the wall being built.
	/// </summary>
	public class WallItemConstructor : MonoBehaviour
	{
		public SpawnerObject Horizotnal;
		public SpawnerObject Vertical;
		public WallItemData WallData = new WallItemData();
	}
}
