/*
 * Fades every tk2d sprite, tk2d text mesh and GeneratedMesh under a GameObject by rewriting the
 * alpha of their colors while keeping the RGB. The constructor collects those components
 * recursively; UpdateChilds rebuilds the lists, and AddChild and RemoveChild adjust them. FadeIn
 * and FadeOut queue SetAlpha steps on a TaskExecutor. Fade instead registers a FrameCreator fixed
 * callback that applies one step per call and removes itself when done. The last alpha set is kept
 * so that new fades and rebuilt lists start from it.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Utilites.MeshGenerator;
using System;
using UnityEngine;

namespace Assets.Scripts.Core.Effects
{
    public class Alpha
    {
        private GameObject _clip;

        private List<tk2dBaseSprite> _spriteList = new List<tk2dBaseSprite>();
        private List<tk2dTextMesh> _textList = new List<tk2dTextMesh>();
        private List<GeneratedMesh> _meshList = new List<GeneratedMesh>();

        public Action OnFadeOut;
        public Action OnFadeIn;
        /// <summary>
        /// Last alpha passed to SetAlpha; the fades derive their step size from it.
        /// </summary>
        private double _alpha = 1.0;

        private TaskExecutor _taskExecutor = new TaskExecutor();

        public Alpha(GameObject clip)
        {
            _clip = clip;

            if (_clip == null)
                return;

            InitLists(_clip);
        }

        public void UpdateChilds()
        {
            _spriteList = new List<tk2dBaseSprite>();
            _textList = new List<tk2dTextMesh>();

            _meshList = new List<GeneratedMesh>();

            InitLists(_clip);

            SetAlpha(_alpha);
        }

        public void AddChild(GameObject child)
        {
            InitLists(child);
        }

        /// <summary>
        /// Takes at most one component per object, preferring a sprite over a text mesh over a
        /// generated mesh, then recurses into every child, so the parent itself is included.
        /// </summary>
        private void InitLists(GameObject parent)
        {
            tk2dBaseSprite baseSprite = parent.GetComponent<tk2dBaseSprite>();
            tk2dTextMesh textMesh = parent.GetComponent<tk2dTextMesh>();
            GeneratedMesh genertedMesh = parent.GetComponent<GeneratedMesh>();

            if (baseSprite != null)
            {
                _spriteList.Add(baseSprite);
            }
            else if (textMesh != null)
            {
                _textList.Add(textMesh);
            }
            else if (genertedMesh != null)
            {
                _meshList.Add(genertedMesh);
            }

            foreach (Transform child in parent.transform)
            {
                InitLists(child.gameObject);
            }
        }

        public double GetCurrAlpha()
        {
            return _alpha;
        }

        /// <summary>
        /// Removes only the first matching entry in each list; the break is needed because changing
        /// a List during foreach makes the next iteration throw.
        /// </summary>
        public void RemoveChild(GameObject instance)
        {
            foreach (tk2dBaseSprite sprite in _spriteList)
            {
                if (sprite.gameObject.GetInstanceID() == instance.GetInstanceID())
                {
                    _spriteList.Remove(sprite);
                    break;
                }
            }

            foreach (tk2dTextMesh text in _textList)
            {
                if (text.gameObject.GetInstanceID() == instance.GetInstanceID())
                {
                    _textList.Remove(text);
                    break;
                }
            }

            foreach (GeneratedMesh meshItem in _meshList)
            {
                if (meshItem.gameObject.GetInstanceID() == instance.GetInstanceID())
                {
                    _meshList.Remove(meshItem);
                    break;
                }
            }
        }

        /// <summary>
        /// Null entries, such as destroyed components, are skipped, and only text meshes need
        /// Commit to show the new color.
        /// </summary>
        public void SetAlpha(double alpha)
        {
            _alpha = alpha;

            Color currColor = new Color(0, 0, 0);

            foreach (tk2dBaseSprite sprite in _spriteList)
            {
                if (sprite == null)
                    continue;

                currColor = sprite.color;
                sprite.color = new Color(currColor.r, currColor.g, currColor.b, (float)alpha);
            }

            foreach (GeneratedMesh meshItem in _meshList)
            {
                if (meshItem == null)
                    continue;

                currColor = meshItem.ColorVerts;

                meshItem.ColorVerts = new Color(currColor.r, currColor.g, currColor.b, (float)alpha);
            }

            foreach (tk2dTextMesh text in _textList)
            {
                if (text == null)
                    continue;

                currColor = text.color;
                text.color = new Color(currColor.r, currColor.g, currColor.b, (float)alpha);
                text.Commit();
            }
        }

        /// <summary>
        /// With zero set, alpha drops to 0 first. Fading to 1 over 4 frames then queues delay + 1
        /// steps at 0, then 0.25, 0.5, 0.75 and 1, then OnFadeIn if it is set.
        /// </summary>
        public void FadeIn(double finishAlpha, int frames, bool zero = true, int delay = 0)
        {
            if (zero)
                SetAlpha(0);

            // Returns before clearing the executor when already at the target, so steps queued
            // earlier keep running and OnFadeIn is not queued.
            if (finishAlpha == _alpha)
                return;

            // Drops any steps still queued from an earlier fade before the new ones are added.
            _taskExecutor.Clean();

            double dx = (double) (finishAlpha - _alpha)/frames;

            for (int j = 0; j <= delay; j++)
            {
                _taskExecutor.AddInstantTask(new TaskAction(SetAlpha, _alpha));
            }

            for (int i = 1; i <= frames; i++)
            {
                _taskExecutor.AddInstantTask(new TaskAction(SetAlpha, _alpha + (dx * i)));
            }

            if (OnFadeIn != null)
            {
                _taskExecutor.AddInstantTask(new TaskAction(OnFadeIn));
            }
        }

        /// <summary>
        /// Queues the same way as FadeIn, without the reset to zero. From 1 to 0 over 2 frames it
        /// queues delay + 1 steps at 1, then 0.5 and 0, then OnFadeOut if it is set.
        /// </summary>
        public void FadeOut(double finishAlpha, int frames, int delay = 0)
        {

            if (finishAlpha == _alpha)
                return;

            _taskExecutor.Clean();

            double dx = (double) (finishAlpha - _alpha)/frames;
            for (int j = 0; j <= delay; j++)
            {
                _taskExecutor.AddInstantTask(new TaskAction(SetAlpha, _alpha));
            }

            for (int i = 1; i <= frames; i++)
            {
                _taskExecutor.AddInstantTask(new TaskAction(SetAlpha, _alpha + (dx*i)));
            }

            if (OnFadeOut != null)
            {
                _taskExecutor.AddInstantTask(new TaskAction(OnFadeOut));
            }
        }

        /// <summary>
        /// Runs on FrameCreator rather than the TaskExecutor, so Clean and Destruct do not stop it;
        /// dx is fixed from the alpha at call time.
        /// </summary>
        public void Fade(double alpha, int frames, int delay, Action OnComplete = null)
        {
            double dx = (alpha - GetCurrAlpha()) / frames;


            Action fadeAction = null;

            int i = 0;
            // Each call first uses up the delay, then passes the remaining frame count to
            // ProcessFade before decrementing it. Going from 0 to 1 over 4 frames sets 0.25, 0.5,
            // 0.75 and 1, and the fifth call completes.
            fadeAction = delegate ()
            {

                if (delay > 0)
                {
                    delay--;
                }
                else
                {
                    i++;
                    ProcessFade(i, dx, alpha, frames, () =>
                    {
                        // Removing itself from FrameCreator stops further calls; OnComplete
                        // therefore runs one call after the final alpha is set.
                        FrameCreator.RemoveFixed(fadeAction);

                        if (OnComplete != null)
                        {
                            OnComplete();
                        }
                    });
                    frames--;
                }

            };

            FrameCreator.AddFixed(fadeAction);
        }

        private void ProcessFade(int i, double dx, double alpha, int frames, Action OnComplete)
        {
            if (frames > 0)
            {
                // Counts back from the target by the frames still to run, so each step moves
                // by dx from the alpha the fade started at.
                double alf = alpha - (dx * (frames - 1));
                SetAlpha(alf);
            }
            else
            {
                if (OnComplete != null)
                {
                    OnComplete();
                }
            }
        }

        /// <summary>
        /// Restores full alpha on every collected object before dropping the clip and destroying
        /// the executor.
        /// </summary>
        public void Destruct()
        {
            SetAlpha(1);

            _clip = null;

            if (_taskExecutor != null)
            {
                _taskExecutor.Destruct();
            }
            _taskExecutor = null;
        }

        public void SetActive(bool value)
        {
            GOManager.SetActive(_clip, value);
        }
    }
}
