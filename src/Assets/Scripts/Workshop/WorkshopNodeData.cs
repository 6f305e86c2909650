/*
 * Holds one serializable name string and has no behaviour.
 */
using System;

namespace Assets.Scripts.Workshop
{
	[Serializable]
	public class WorkshopNodeData
	{
		public string Name;
	}
}
