using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.SceneObjects;
using UnityEngine;

namespace Assets.Scripts.Workshop.LevelManagement
{
	/// <summary>
	/// The saved placement of one object of a level: its prefab path and kind, the depth step, the
	/// flip, the table direction (the name of its animation clip) and the construct data.
	/// </summary>
	public class UObjectSpawnerData
	{
		public Vector3 Position;
		public string[] Pathes;
		public UObjectBase.ObjectAiTypeE AiType;
		public int playerItemId;
		public int Depth;
		public bool IsFlipped;
		public string TableDirection;
		public UObjectContructorData ConstuctData = new UObjectContructorData();
	}
}
