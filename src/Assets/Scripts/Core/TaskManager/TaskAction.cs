using System;

namespace Assets.Scripts.Core.TaskManager
{
    /// <summary>
    /// One step for TaskExecutor.AddInstantTask: an action, optionally with the argument to call it
    /// with.
    /// </summary>
    public class TaskAction
    {
        private readonly Action _action;

        public TaskAction(Action action)
        {
            _action = action;
        }

        public TaskAction(Action<double> action, double value)
        {
            _action = () => action(value);
        }

        public TaskAction(Action<string> action, string value)
        {
            _action = () => action(value);
        }

        internal void Invoke()
        {
            _action();
        }
    }

    /// <summary>
    /// A wait for TaskExecutor.AddTask: holds the queue until the check returns true.
    /// </summary>
    public class TaskFunction
    {
        private readonly Func<bool> _check;

        public TaskFunction(Func<bool> check)
        {
            _check = check;
        }

        internal bool Invoke()
        {
            return _check();
        }
    }
}
