using System;
using System.Collections.Generic;
using UnityEngine;

namespace App.Core.InputManager
{
    /// <summary>
    /// What a gesture callback is told: the gesture and the object it happened on.
    /// </summary>
    public class GestureEvent
    {
        public TapGesture Gesture;
        public GameObject Target;
    }

    /// <summary>
    /// A tap on Target: OnStart when pressed, then OnFinish when released on it (OnCancel when a
    /// press ends elsewhere).
    /// </summary>
    public class TapGesture
    {
        public GameObject Target;
        public Action<GestureEvent> OnStart;
        public Action<GestureEvent> OnFinish;
        public Action<GestureEvent> OnCancel;

        internal void Fire(Action<GestureEvent> callback)
        {
            if (callback != null)
                callback(new GestureEvent { Gesture = this, Target = Target });
        }

        public void Destruct()
        {
            Target = null;
            OnStart = null;
            OnFinish = null;
            OnCancel = null;
        }
    }

    /// <summary>
    /// Registry of the live gestures. A click on a gesture's target (the host's "click", which
    /// sends OnClick to the object) is a press and a release on it: start, then finish.
    /// </summary>
    public static class Gestures
    {
        private static readonly List<TapGesture> _list = new List<TapGesture>();

        public static void Add(TapGesture gesture)
        {
            if (gesture == null || gesture.Target == null || _list.Contains(gesture))
                return;
            _list.Add(gesture);
            if (gesture.Target.GetComponent<GestureReceiver>() == null)
                gesture.Target.AddComponent<GestureReceiver>();
        }

        public static void Remove(TapGesture gesture)
        {
            _list.Remove(gesture);
        }

        /// <summary>
        /// Drops every gesture, as a new scene starts with none.
        /// </summary>
        public static void Reset()
        {
            _list.Clear();
        }

        internal static void Tap(GameObject target)
        {
            foreach (TapGesture gesture in _list.ToArray())
            {
                if (gesture.Target != target || !_list.Contains(gesture))
                    continue;
                gesture.Fire(gesture.OnStart);
                gesture.Fire(gesture.OnFinish);
            }
        }
    }

    /// <summary>
    /// Sits on a gesture's target and hands the clicks it receives to Gestures.
    /// </summary>
    public class GestureReceiver : MonoBehaviour
    {
        private void OnClick()
        {
            Gestures.Tap(gameObject);
        }
    }
}
