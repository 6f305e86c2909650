// Stand-in for Behavior Designer (BehaviorDesigner.Runtime.Tasks): the task base classes, TaskStatus and the task attributes.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    /// <summary>A node of a behaviour tree. No tree assets exist here, so nothing ticks tasks.</summary>
    public abstract class Task
    {
        /// <summary>The behaviour tree component that runs this task.</summary>
        public Behavior Owner { get; set; }

        protected GameObject gameObject { get { return Owner != null ? Owner.gameObject : null; } }

        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
    }

    public abstract class Action : Task { }

    public abstract class Conditional : Task { }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskCategoryAttribute : Attribute
    {
        public readonly string Category;
        public TaskCategoryAttribute(string category) { Category = category; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskIconAttribute : Attribute
    {
        public readonly string IconPath;
        public TaskIconAttribute(string iconPath) { IconPath = iconPath; }
    }
}
