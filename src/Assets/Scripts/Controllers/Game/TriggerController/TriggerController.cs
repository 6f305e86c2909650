using System.Collections.Generic;
using Assets.Scripts.Core.FrameManager;

namespace Assets.Scripts.Controllers.Game.TriggerController
{
    /// <summary>
    /// Listeners keyed by type and value: ProcessTriggerListener counts toward a listener's
    /// needed count and, when it is reached, the listener runs its TriggerActions action once. A
    /// listener with a delay also fires by itself that many frames after StartTriggerListener.
    /// </summary>
    public class TriggerController
    {
        private class TriggerListener
        {
            public string Id;
            public string Type;
            public string Value;
            public int NeedCount;
            public int Count;
            public TriggerActions.TrigerActionType Action;
            public int Delay;
            public bool IsComplete;
        }

        private static readonly TriggerController _instance = new TriggerController();

        public static TriggerController Instance
        {
            get { return _instance; }
        }

        private readonly List<TriggerListener> _listeners = new List<TriggerListener>();
        private int _randomId;

        /// <summary>
        /// The tycoon party's own listeners: a fire left burning on a table calls the firemen.
        /// </summary>
        public void CreateTriggerListenersTycoon()
        {
            _listeners.Clear();
            var fire = TriggerActions.TrigerActionType.FireEmergencyEvent.ToString();
            CreateTriggerListener(fire, fire, fire, 1, TriggerActions.TrigerActionType.FireEmergencyEvent, 0);
        }

        public void CreateTriggerListener(string id, string type, string value, int needCount, TriggerActions.TrigerActionType action, int delay)
        {
            _listeners.RemoveAll(e => e.Id == id);
            _listeners.Add(new TriggerListener { Id = id, Type = type, Value = value ?? string.Empty, NeedCount = needCount, Action = action, Delay = delay });
        }

        /// <summary>
        /// Same as CreateTriggerListener under a fresh id, so several may wait on one type.
        /// </summary>
        public void CreateRandomListener(string id, string type, string value, int needCount, TriggerActions.TrigerActionType action, int delay)
        {
            CreateTriggerListener(id + "_random_" + (++_randomId), type, value, needCount, action, delay);
        }

        public void StartTriggerListener()
        {
            foreach (var listener in _listeners)
            {
                if (listener.Delay > 0)
                {
                    var l = listener;
                    FrameCreator.AddDelayedTask(() => Complete(l), l.Delay, "TriggerListener " + l.Id);
                }
            }
        }

        /// <summary>
        /// True when an open listener of this type and value took the count.
        /// </summary>
        public bool ProcessTriggerListener(string type, string value = "", int count = 1)
        {
            bool found = false;
            foreach (var listener in _listeners.ToArray())
            {
                if (listener.IsComplete || listener.Type != type || listener.Value != (value ?? string.Empty))
                    continue;
                found = true;
                listener.Count += count;
                if (listener.Count >= listener.NeedCount)
                    Complete(listener);
            }
            return found;
        }

        public void ResetTriggerListener(string type, string value)
        {
            foreach (var listener in _listeners)
            {
                if (listener.Type == type && listener.Value == (value ?? string.Empty))
                {
                    listener.Count = 0;
                    listener.IsComplete = false;
                }
            }
        }

        private void Complete(TriggerListener listener)
        {
            if (listener.IsComplete || !_listeners.Contains(listener))
                return;
            listener.IsComplete = true;
            TriggerActions.GetActionByType(listener.Action)();
        }
    }
}
