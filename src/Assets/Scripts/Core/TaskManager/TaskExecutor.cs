using System;
using System.Collections.Generic;
using Assets.Scripts.Core.FrameManager;
using UnityEngine;

namespace Assets.Scripts.Core.TaskManager
{
    /// <summary>
    /// A queue of steps run in order, one step per tick of FrameCreator (normal or fixed update by
    /// updateType). An instant task runs in its tick; a function task holds the queue until it
    /// returns true; Pause(n) holds it for n ticks. The executor registers with FrameCreator when a
    /// step is added and leaves it once the queue is empty, so making one touches no engine object.
    /// </summary>
    public class TaskExecutor
    {
        public enum UpdateTypeE
        {
            Normal,
            Fixed
        }

        public UpdateTypeE updateType = UpdateTypeE.Normal;

        // Each step returns true once done; the head is dropped then.
        private readonly List<Func<bool>> _tasks = new List<Func<bool>>();
        private readonly Action _tick;
        private bool _registered;

        public TaskExecutor()
        {
            _tick = Tick;
        }

        public void AddInstantTask(TaskAction task, bool doDebug = false)
        {
            Add(() =>
            {
                if (doDebug)
                    Debug.Log("TaskExecutor: instant task, frame " + Time.frameCount);
                task.Invoke();
                return true;
            });
        }

        public void AddInstantTask(Action action, bool doDebug = false)
        {
            AddInstantTask(new TaskAction(action), doDebug);
        }

        public void AddTask(TaskFunction task, bool doDebug = false)
        {
            Add(() =>
            {
                if (doDebug)
                    Debug.Log("TaskExecutor: task, frame " + Time.frameCount);
                return task.Invoke();
            });
        }

        public void AddTask(Func<bool> check)
        {
            AddTask(new TaskFunction(check));
        }

        /// <summary>
        /// Holds the queue for this many ticks: after Pause(3) the next step runs on the fourth.
        /// </summary>
        public void Pause(int ticks)
        {
            int left = ticks;
            Add(() => --left <= 0);
        }

        /// <summary>
        /// Drops every waiting step.
        /// </summary>
        public void Clean()
        {
            _tasks.Clear();
        }

        /// <summary>
        /// Stops ticking; the steps stay and run once a new step is added.
        /// </summary>
        public void Stop()
        {
            FrameCreator.RemoveNormal(_tick);
            FrameCreator.RemoveFixed(_tick);
            _registered = false;
        }

        public void Destruct()
        {
            Clean();
            Stop();
        }

        private void Add(Func<bool> step)
        {
            _tasks.Add(step);
            if (_registered)
                return;
            _registered = true;
            if (updateType == UpdateTypeE.Fixed)
                FrameCreator.AddFixed(_tick);
            else
                FrameCreator.AddNormal(_tick);
        }

        private void Tick()
        {
            if (_tasks.Count == 0)
            {
                Stop();
                return;
            }
            Func<bool> step = _tasks[0];
            // A step may clean the queue or add steps while it runs, so the finished step is
            // removed by reference rather than by position.
            if (step())
                _tasks.Remove(step);
        }
    }
}
