/*
 * Counts calls and returns true on one call out of every max plus one, so a caller can act only
 * every so often.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class DelayActionController
    {
        private int index;
        private int max = 10000;

        public DelayActionController(int max)
        {
            this.max = max;
        }

        public bool ActionAvailable()
        {
            // With max 2, calls return false, false, true, then count again from zero; the
            // constructor always replaces the default of 10000.
            if (index < max)
            {
                index++;
                return false;
            }
            else
            {
                index = 0;
                return true;
            }
        }
    }
}
