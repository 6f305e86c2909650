// Stand-in for Behavior Designer (BehaviorDesigner.Runtime): shared variables, the BehaviorTree component
// that keeps them, and the external tree assets. No tree assets exist, so no tree is ticked.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        public abstract object GetValue();
        public abstract void SetValue(object value);
    }

    public abstract class SharedVariable<T> : SharedVariable
    {
        protected T mValue;
        public T Value { get { return mValue; } set { mValue = value; } }
        public override object GetValue() { return mValue; }
        public override void SetValue(object value) { mValue = (T)value; }
    }

    public class SharedFloat : SharedVariable<float> { }

    public class SharedBool : SharedVariable<bool> { }

    /// <summary>A tree asset. Resources.Load gives a blank placeholder for it.</summary>
    public abstract class ExternalBehavior : ScriptableObject { }

    public class ExternalBehaviorTree : ExternalBehavior { }

    public abstract class Behavior : MonoBehaviour
    {
        private sealed class Held : SharedVariable<object> { }

        private readonly Dictionary<string, SharedVariable> _variables = new Dictionary<string, SharedVariable>();

        public ExternalBehavior ExternalBehavior { get; set; }
        public bool StartWhenEnabled { get; set; } = true;

        public void Start()
        {
            if (StartWhenEnabled) EnableBehavior();
        }

        /// <summary>Would run the tree of ExternalBehavior; no tree asset holds tasks here.</summary>
        public void EnableBehavior() { }

        /// <summary>Would stop (or, with pause, suspend) the running tree; none runs here.</summary>
        public void DisableBehavior(bool pause = false) { }

        public SharedVariable GetVariable(string name)
        {
            SharedVariable v;
            return name != null && _variables.TryGetValue(name, out v) ? v : null;
        }

        public void SetVariable(string name, SharedVariable item) { _variables[name] = item; }

        /// <summary>Sets the named variable's value; a name the tree does not hold yet gets a variable of its own.</summary>
        public void SetVariableValue(string name, object value)
        {
            var v = GetVariable(name);
            if (v == null) _variables[name] = v = new Held();
            v.SetValue(value);
        }
    }

    public class BehaviorTree : Behavior { }
}
