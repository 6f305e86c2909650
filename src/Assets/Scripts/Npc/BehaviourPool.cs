using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;

namespace Assets.Scripts.Npc
{
    /// <summary>
    /// Spare copies of the behaviour trees, kept by tree name, so a launch can take a copy instead
    /// of instantiating a new one.
    /// </summary>
    public static class BehaviourPool
    {
        private static readonly Dictionary<string, Stack<ExternalBehavior>> _pool = new Dictionary<string, Stack<ExternalBehavior>>();

        /// <summary>Empties the pool and puts one fresh copy of every tree that exists into it.</summary>
        public static void Fill()
        {
            _pool.Clear();
            foreach (BehaviourController.TreeBehE tree in Enum.GetValues(typeof(BehaviourController.TreeBehE)))
            {
                Add(BehaviourFarm.GetNew(tree));
            }
        }

        /// <summary>Takes a pooled copy of the named tree, or null when none is left.</summary>
        public static ExternalBehavior Get(string name)
        {
            Stack<ExternalBehavior> stack;
            while (_pool.TryGetValue(name, out stack) && stack.Count > 0)
            {
                ExternalBehavior beh = stack.Pop();
                if (beh != null)
                    return beh;
            }
            return null;
        }

        public static void Add(ExternalBehavior beh)
        {
            if (beh == null)
                return;
            Stack<ExternalBehavior> stack;
            if (!_pool.TryGetValue(beh.name, out stack))
                _pool.Add(beh.name, stack = new Stack<ExternalBehavior>());
            if (!stack.Contains(beh))
                stack.Push(beh);
        }
    }
}
