/*
 * Spaces NPCs out in a line using integer offsets keyed by Unity instance ID, kept in one static
 * instance. GetDistance gives each new NPC the next free offset and returns the stored offset on
 * later calls. OutLine removes one NPC and renumbers all the remaining entries from zero.
 * ClearLine empties the line and resets the running offset.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Controllers.Game
{
    public class LineController
    {
        public class LineNpc
        {
            public int distance;
            public NpcBaseAi npc;
        }

        private static readonly LineController _instance = new LineController();
        private int _currentDistance = 0;

		private Dictionary<int, int> _LineList = new Dictionary<int, int>();

        private bool beasy=false;

        public static LineController Instance
        {
            get
            {
                return _instance;
            }
        }

        public static int LineCount()
        {
            return _instance._LineList.Count;
        }

        public static void ClearLine()
        {
            _instance._LineList.Clear();
            _instance._currentDistance = 0;
        }

        public static void OutLine(NpcBaseAi npc)
        {
            _instance.beasy = true;

            int d = 0;

            _instance._currentDistance = 0;

            // An NPC that is not in the line is ignored, but the rest are still renumbered below.
            if (_instance._LineList.TryGetValue(npc.GetInstanceID(), out d))
			{
	            _instance._LineList.Remove(npc.GetInstanceID());
			}

            // The keys are copied to a list first, so the loop below does not rewrite the
            // dictionary it is enumerating.
            List<int> iDs=new List<int>() ;
            foreach (int id in _instance._LineList.Keys)
            {
                iDs.Add(id);
            }

            // Renumbering uses a step of 8. Example: three NPCs left get 0, 8 and 16, and
            // _currentDistance ends at 24 for the next newcomer.
            foreach (int id in iDs)
            {
                _instance._LineList[id] = _instance._currentDistance;
                _instance._currentDistance += 8;
            }

            _instance.beasy = false;
        }

        public static int GetDistance(NpcBaseAi npc)
        {
            int d=0;
            int d1 = _instance._currentDistance;
            if (_instance._LineList.TryGetValue(npc.GetInstanceID(), out d))
			{
				d1= d;
			}
            else
            {
                // A new NPC gets the current offset and the next one is placed 6 further: three
                // new NPCs in a row get 0, 6 and 12.
                _instance._LineList.Add(npc.GetInstanceID(), _instance._currentDistance);
				d1 = _instance._currentDistance;
                _instance._currentDistance += 6;
            }

            return d1;
        }
    }
}
