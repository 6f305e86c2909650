/*
 * Runs registered callbacks from a single hidden MonoBehaviour, FrameCreatorScript, through
 * Unity's Update, FixedUpdate and LateUpdate. FrameCreator is a singleton that holds three lists
 * of repeating callbacks, each throttled by a minimum interval in seconds, and one list of
 * one-shot tasks that wait either for a target frame or for a seconds countdown. Any Add method
 * except AddDelayedTask calls Init, which lazily creates the driver object under the object named
 * "EnterPoint". Each Add first removes the same delegate, so a delegate appears at most once per
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Core.FrameManager
{
    /// <summary>
    /// Repeating callback: CurrDelayCnt gathers deltaTime until it reaches Delay, then Act runs and
    /// the counter returns to zero.
    /// </summary>
    internal class ActionMethod
    {
        public System.Action Act;
        public float Delay;
        public float CurrDelayCnt;
        public bool DoDebug;

        public ActionMethod(System.Action act, float delay, bool doDebug)
        {
            Act = act;
            Delay = delay;
            CurrDelayCnt = 0f;
            DoDebug = doDebug;
        }
    }

    /// <summary>
    /// One-shot task; the overload is chosen by argument type, so an int gives an absolute frame
    /// target and a float gives a seconds countdown.
    /// </summary>
    internal class DelayedMethod
    {
        public System.Action Act;
        public bool IsDelayInSec;
        public int DelayFrame;
        public float DelaySec;
        public string Info;

        public DelayedMethod(System.Action act, int delayFrames, string info = "Delayed task")
        {
            Act = act;
            IsDelayInSec = false;
            DelayFrame = delayFrames;
            DelaySec = 0f;
            Info = info;
        }

        public DelayedMethod(System.Action act, float delaySec, string info = "Delayed task")
        {
            Act = act;
            IsDelayInSec = true;
            DelayFrame = 0;
            DelaySec = delaySec;
            Info = info;
        }
    }

    public class FrameCreator
    {
        private static readonly FrameCreator instance = new FrameCreator();
        private GameObject _object;
        private GameObject _parent;
        /// <summary>
        /// When true, each tick rebuilds the driver component's string lists so pending callbacks
        /// can be inspected; this needs Init to have run first.
        /// </summary>
        public static bool DebugList = false;
        private static float _timeLeft = 0f;
        private FrameCreatorScript _frameCreator;

        private List<ActionMethod> _actionListNormal = new List<ActionMethod>();
        private List<ActionMethod> _actionListFixed = new List<ActionMethod>();
        private List<ActionMethod> _actionListLateUpdate = new List<ActionMethod>();
        private List<DelayedMethod> _actionListDelayed = new List<DelayedMethod>();

        private string _parentName = "EnterPoint";
        private string _objectName = "FrameCreator";

        private FrameCreator()
        {
        }

        public static FrameCreator Instance
        {
            get { return instance; }
        }

        public static void Init()
        {
            // Unity's null check is also true for a destroyed object, so after a scene unloads the
            // driver, the next Init builds a new one.
            if (Instance._object == null)
            {
                Instance._parent = GameObject.Find(instance._parentName);
                Instance._object = new GameObject(instance._objectName);

                GameObjectManager.GOManager.SetParent(instance._parent, instance._object, true);

            }
            // A separate check, so a driver object that exists without its component still gets
            // one.
            if (Instance._object != null && Instance._frameCreator == null)
                Instance._frameCreator = Instance._object.AddComponent<FrameCreatorScript>();
        }

        public static void InvokeDelayedActs()
        {
            if (DebugList)
                Instance._frameCreator.DelayedList.Clear();
            for (int i = 0; i < Instance._actionListDelayed.Count; i++)
            {
                var act = Instance._actionListDelayed[i];
                if (DebugList)
                    Instance._frameCreator.DelayedList.Add(act.Info + (!act.IsDelayInSec ? "  frms:" + (act.DelayFrame - Time.frameCount) : "  secs:" + act.DelaySec));
                // A seconds task made with a delay of zero or less skips this branch and, with
                // DelayFrame 0, runs on the frame check below.
                if (act.IsDelayInSec && act.DelaySec > 0)
                {
                    act.DelaySec -= Time.deltaTime;
                    if (act.DelaySec <= 0)
                    {
                        try
                        {
                            act.Act();
                        }
                        catch
                        {
                            Debug.Log("Can`t invoke: " + act.Info);
                        }
                        // The task is removed even if its call threw, so a failing task is never
                        // retried.
                        Instance._actionListDelayed.Remove(act);
                    }
                    continue;
                }
                if (Time.frameCount >= act.DelayFrame)
                {
                    try
                    {
                        act.Act();
                    }
                    catch (System.Exception e)
                    {
                        Debug.Log("Can`t invoke: " + act.Info + "__exeption =" + e);
                    }
                    Instance._actionListDelayed.Remove(act);
                }
            }
        }

        public static void InvokeFixed()
        {
            if (DebugList)
                Instance._frameCreator.FixedList.Clear();
            // Walks a copy of the list, so callbacks that add or remove registrations don't change
            // the list being enumerated.
            new List<ActionMethod>(Instance._actionListFixed).ForEach(delegate(ActionMethod act)
            {
                if (DebugList)
                    Instance._frameCreator.FixedList.Add(act.Act.Method.Name + " c:" + Time.frameCount);
                // Example: with Delay 0.5 and deltaTime 0.2 the counter reads 0.2, 0.4, then 0.6,
                // so Act runs on the third call; the reset discards the extra 0.1. With Delay 0 it
                // runs on every call. Inside FixedUpdate, Unity returns the fixed timestep as
                // deltaTime.
                act.CurrDelayCnt += Time.deltaTime;
                if (act.Delay <= act.CurrDelayCnt)
                {
                    if (act.DoDebug)
                        Debug.Log("Invoke Method Name:" + act.Act.Method.Name + " Frame:" + Time.frameCount);

                    act.Act();
                    // Reset after Act returns; if Act throws, the counter is not reset and the
                    // exception leaves the whole pass.
                    act.CurrDelayCnt = 0f;
                }
            });
        }

        public static void InvokeNormal()
        {
            if (DebugList)
                Instance._frameCreator.UpdateList.Clear();
            new List<ActionMethod>(Instance._actionListNormal).ForEach(delegate(ActionMethod act)
            {
                if (DebugList)
                    Instance._frameCreator.UpdateList.Add(act.Act.Method.Name + " c:" + Time.frameCount);
                act.CurrDelayCnt += Time.deltaTime;
                if (act.Delay <= act.CurrDelayCnt)
                {
                    if (act.DoDebug)
                        Debug.Log("Invoke Method Name:" + act.Act.Method.Name + " Frame:" + Time.frameCount);

                    act.Act();
                    act.CurrDelayCnt = 0f;
                }
            });
        }

        public static void InvokeLateUpdate()
        {
            if (DebugList)
                Instance._frameCreator.LateList.Clear();

            new List<ActionMethod>(Instance._actionListLateUpdate).ForEach(delegate(ActionMethod act)
            {
                if (DebugList)
                    Instance._frameCreator.LateList.Add(act.Act.Method.Name + " c:" + Time.frameCount);
                act.CurrDelayCnt += Time.deltaTime;
                if (act.Delay <= act.CurrDelayCnt)
                {
                    if (act.DoDebug)
                        Debug.Log("Invoke: " + act.Act.Method.Name + " Frame:" + Time.frameCount);

                    act.Act();
                    act.CurrDelayCnt = 0f;
                }
            });
        }

        /// <summary>
        /// Stores an absolute frame: called on frame 100 with 3, the task fires in the first Update
        /// where frameCount is 103 or more. Re-adding the same delegate restarts its delay. Unlike
        /// AddNormal and the others, this does not call Init.
        /// </summary>
        public static void AddDelayedTask(System.Action act, int delayFrames, string info = "DelayedTask Frames")
        {
            RemoveDelayedTask(act);
            Instance._actionListDelayed.Add(new DelayedMethod(act, Time.frameCount + delayFrames, info));
        }

        public static void AddDelayedTask(System.Action act, float delaySecs, string info = "DelayedTask Secs")
        {
            RemoveDelayedTask(act);
            Instance._actionListDelayed.Add(new DelayedMethod(act, delaySecs, info));
        }

        /// <summary>
        /// A delegate that is added again replaces its earlier entry, which also resets its
        /// accumulated delay.
        /// </summary>
        public static void AddFixed(System.Action act, float delay = 0.0f, bool doDebug = false)
        {
            Init();
            RemoveFixed(act);
            if (doDebug)
            {
                Debug.Log("AddFixed: " + act.Method.Name + " Frame:" + Time.frameCount);
                Debug.Log("Delay: " + delay + " Frame:" + Time.frameCount);
            }
            Instance._actionListFixed.Add(new ActionMethod(act, delay, doDebug));
        }

        public static void AddNormal(System.Action act, float delay = 0.0f, bool doDebug = false)
        {
            Init();
            RemoveNormal(act);
            if (doDebug)
            {
                Debug.Log("AddNormal: " + act.Method.Name + " Frame:" + Time.frameCount);
                Debug.Log("Delay: " + delay);
            }
            Instance._actionListNormal.Add(new ActionMethod(act, delay, doDebug));
        }

        public static void AddLateUpdate(System.Action act, float delay = 0.0f, bool doDebug = false)
        {
            Init();
            RemoveLateUpdate(act);
            if (doDebug)
            {
                Debug.Log("AddLateUpdate: " + act.Method.Name + " Frame:" + Time.frameCount);
                Debug.Log("Delay: " + delay);
            }
            Instance._actionListLateUpdate.Add(new ActionMethod(act, delay, doDebug));
        }

        /// <summary>
        /// Matching uses delegate equality, so a new lambda with the same body does not match an
        /// entry that is already registered.
        /// </summary>
        public static void RemoveDelayedTask(System.Action act)
        {
            Instance._actionListDelayed.RemoveAll(delegate(DelayedMethod e)
            {
                return e.Act == act;
            });
        }

        /// <summary>
        /// Removes every task with that label; tasks added without an explicit info share the
        /// default label and are all removed together.
        /// </summary>
        public static void RemoveDelayedTaskByInfo(string info)
        {
            Instance._actionListDelayed.RemoveAll(delegate(DelayedMethod e)
            {
                return e.Info == info;
            });
        }

        public static void RemoveFixed(System.Action act)
        {
            Instance._actionListFixed.RemoveAll(delegate(ActionMethod e)
            {
                return e.Act == act;
            });
        }

        public static void RemoveNormal(System.Action act)
        {
            Instance._actionListNormal.RemoveAll(delegate(ActionMethod e)
            {
                return e.Act == act;
            });
        }

        public static void RemoveLateUpdate(System.Action act)
        {
            Instance._actionListLateUpdate.RemoveAll(delegate(ActionMethod e)
            {
                return e.Act == act;
            });
        }

        /// <summary>
        /// Only the repeating lists have Clean methods; pending delayed tasks are removed by
        /// delegate or by info.
        /// </summary>
        public static void CleanFixed()
        {
            Instance._actionListFixed.Clear();
        }

        public static void CleanNormal()
        {
            Instance._actionListNormal.Clear();
        }

        public static void CleanLateUpdate()
        {
            Instance._actionListLateUpdate.Clear();
        }
    }

    public class FrameCreatorScript : MonoBehaviour
    {
        public List<string> UpdateList = new List<string>();
        public List<string> FixedList = new List<string>();
        public List<string> LateList = new List<string>();
        public List<string> DelayedList = new List<string>();
        public static bool isDebug = true;

        /// <summary>
        /// Repeating callbacks run before delayed tasks within the same Update.
        /// </summary>
        private void Update()
        {
            FrameCreator.InvokeNormal();
            FrameCreator.InvokeDelayedActs();
        }

        private void FixedUpdate()
        {
            FrameCreator.InvokeFixed();
        }

        private void LateUpdate()
        {
            FrameCreator.InvokeLateUpdate();
        }
    }
}
