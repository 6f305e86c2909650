// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour (coroutines, Invoke, lifecycle state).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        internal override string GetName() { return go == null ? base.GetName() : go.name; }
        internal override void SetName(string v) { if (go == null) base.SetName(v); else go.name = v; }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            go.BroadcastMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool en = true;

        public bool enabled
        {
            get { return en; }
            set
            {
                if (en == value) return;
                en = value;
                var mb = this as MonoBehaviour;
                if (mb != null && go != null && mb.awoke && go.activeInHierarchy)
                {
                    if (value) Life.Activate(mb); else Life.Deactivate(mb);
                }
            }
        }
        public bool isActiveAndEnabled { get { return en && go != null && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        // awoke: Awake has run; started: Start has run; live: OnEnable has run without its OnDisable.
        internal bool awoke, started, live;

        /// <summary>
        /// The first step runs even when the object is inactive, unlike Unity, which logs an error
        /// and starts no coroutine on an inactive object; here the next frame pass ends it, because
        /// its owner is inactive.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var r = Life.CallNamed(this, methodName, value) as IEnumerator;
            return r == null ? null : Coroutine.Start(this, r, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { Coroutine.Stop(this, c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Coroutine.Stop(this, c => c == routine); }
        public void StopCoroutine(string methodName) { Coroutine.Stop(this, c => c.method == methodName); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.invokes.Add(new EngineLoop.Inv { mb = this, method = methodName, at = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => i.mb == (object)this); }
        public void CancelInvoke(string methodName) { EngineLoop.invokes.RemoveAll(i => i.mb == (object)this && i.method == methodName); }
        public bool IsInvoking() { return EngineLoop.invokes.Exists(i => i.mb == (object)this); }
        public bool IsInvoking(string methodName) { return EngineLoop.invokes.Exists(i => i.mb == (object)this && i.method == methodName); }
    }
}
