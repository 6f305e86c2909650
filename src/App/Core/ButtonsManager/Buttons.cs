/*
 * Keeps a static registry of SimpleButton wrappers for scene GameObjects. Once Init has hooked
 * EnterFrame into FrameCreator, it polls Unity input and sends mouse and Escape events to them. A
 * left-button press or release is raycast from the main camera against 3D colliders, and the hit
 * object is matched against each registered button through EqualsBg. Escape goes to the most
 * recently pushed escape listener, or to the default listener when none is pushed. All state is
 * static, so every caller shares one button list and one escape stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.FrameManager;
using UnityEngine;

namespace App.Core.ButtonsManager
{
    public class Buttons
    {
        /// <summary>
        /// Registered buttons. Add keeps at most one entry per clip, as judged by
        /// SimpleButton.Equals, because it removes any existing match before adding.
        /// </summary>
        private static List<SimpleButton> _list = new List<SimpleButton>();

        public static SimpleButton Add(GameObject clip, Action<object> response, object data = null)
        {

            // A null clip registers nothing, and the caller gets null back.
            if (clip == null)
            {
                return null;
            }
            var button = new SimpleButton(clip, response, data);
            // Destructs and unregisters any button already bound to this clip, so re-adding a clip
            // replaces its old handlers instead of leaving both active.
            Remove(clip);
            _list.Add(button);

            return button;
             
        }

        public static void Remove(GameObject clip)
        {
            // ToList copies the matches first, because removing from _list while enumerating a
            // live Where query over it would throw.
            var list = _list.Where(button => button.Equals(clip)).ToList();
            foreach(var v in list)
            {
                v.Destruct();
                _list.Remove(v);
            }
            list.Clear();
        }

        public static void Remove(SimpleButton button)
        {
            if (button == null)
            {
                return;
            }
            button.Destruct();
            _list.Remove(button);
        }

        public static void SetEnable(GameObject clip, bool value)
        {
            var list = _list.Where(button => button.Equals(clip));
            foreach (var v in list)
            {
                v.SetEnable(value);
            }
        }

        public static void SetVisible(GameObject clip, bool value)
        {
            var list = _list.Where(button => button.Equals(clip));
            foreach (var v in list)
            {
                v.SetVisible(value);
            }
        }


        public static void Init()
        {
            FrameCreator.AddFixed(EnterFrame);
        }

        private static void EnterFrame()
        {
            // Listeners are collected first and run only after the scans, so a listener that adds
            // or removes buttons does not change _list while it is being enumerated.
            var funcList = new List<Action>();
            if (Input.GetKeyDown(KeyCode.Return))
            {
                Debug.Log(1);
            }
            if (Input.GetKeyDown((KeyCode.Escape)))
            {
                Action func = null;
                if (_stackEscape.Count > 0)
                {
                    // Peek leaves the listener on the stack, so the same top listener keeps
                    // handling Escape until RemoveEscapeListener takes it off.
                    func = _stackEscape.Peek();
                }
                else
                {
                    // Used only when no listener is stacked. It may be null, in which case Escape
                    // does nothing.
                    func = _escapeListener;
                }
                if (func != null)
                {
                    func();
                }
            }
            if (Input.GetMouseButtonDown(0))
            {
                var go = GetMouseOnSprite();
                foreach (var button in _list.Where(button => button.EqualsBg(go)))
                {
                    funcList.Add(button.DownListener);
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                var go = GetMouseOnSprite();
                // On release every registered button gets exactly one callback: ClickListener if
                // the pointer is over its background, UpListener otherwise.
                foreach (var button in _list)
                {
                    if (button.EqualsBg(go))
                    {
                        funcList.Add(button.ClickListener);
                    }
                    else
                    {
                        funcList.Add(button.UpListener);
                    }
                }

                
            }
            funcList.ForEach(act => act());
            funcList.Clear();
            funcList = null;
        }

        private static GameObject GetMouseOnSprite()
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Casts up to 1000 units. When nothing is hit it returns null, and that null is what
            // EqualsBg is compared against.
            if (Physics.Raycast(ray, out hit, 1000f))
            {
                return hit.collider.gameObject;
            }
            else
            {
                return null;
            }
        }

        private static Action _escapeListener = null;
        public static void AddDefaultEscapeListener(Action act)
        {
            // Replaces any earlier default rather than stacking it.
            _escapeListener = act;
        }

        private static Stack<Action> _stackEscape = new Stack<Action>();
        public static void AddEscapeListener(Action act)
        {              
            _stackEscape.Push(act);
        }

        public static void RemoveEscapeListener(Action act)
        {
            // Enumerating a Stack goes top to bottom and Push reverses that, so newStack is upside
            // down; building a new Stack from it reverses again. For example, C,B,A (top first)
            // with B removed becomes A,C and then C,A, so the order is kept and every entry equal
            // to act is dropped.
            Stack<Action> newStack = new Stack<Action>();
            foreach (var a in _stackEscape)
            {
                if (a != act)
                {
                    newStack.Push(a);
                }
            }

            _stackEscape = new Stack<Action>(newStack);
        }
    }
}
