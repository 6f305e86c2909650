/*
 * Keeps a pool of reusable like sprites that fly from the container's origin toward one shared
 * target. The constructor fills the pool and hooks UpdateLike into the frame manager's late update
 * so every busy like moves each frame, and Destruct unhooks it. A caller sets the target with
 * SetTargerAll and the arrival callback with OnArrivedLike, then launches likes with GoLike. Each
 * like carries a float that is handed back to the callback when it arrives.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Controllers.Audio;
using UnityEngine;

public class LikePool
{
    /// <summary>
    /// One pooled sprite. It is invisible while idle, is shown when marked busy, and is sent back
    /// to local origin on Reset.
    /// </summary>
    public class Like
    {
        private GameObject _clip;
        public Transform cachedTransform;
        private UISprite _sprite;
        private bool _isBusy;
        private Transform _targetTransform;
        private System.Action<float> _arrivedAction;
        public float parameter;

        public Like(GameObject clip)
        {
            _clip = clip;
            cachedTransform = clip.transform;
            _sprite = clip.GetComponent<UISprite>();
            _sprite.alpha = 0;
            // A busy like needs a target before its Update runs, because Update reads
            // _targetTransform without checking it.
            isBusy = false;
        }

        public void SetTargetTransform(Transform target)
        {
            _targetTransform = target;
        }

        public bool isBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                // Only the busy state changes alpha here. Going idle is hidden by Reset, which
                // sets alpha back to 0.
                if (value)
                {
                    _sprite.alpha = 1;
                }
            }
        }

        public void Reset()
        {
            isBusy = false;
            cachedTransform.localPosition = Vector3.zero;
            _sprite.alpha = 0;
        }

        public void Update()
        {
            if (isBusy)
            {
                // A busy like moves 1.6 world units per second. Once it is within 0.01 of the
                // target, it fires the callback with its parameter and returns to the pool in the
                // same frame.
                if (Vector3.Distance(cachedTransform.position, _targetTransform.position) > 0.01f)
                {
                    cachedTransform.position = Vector3.MoveTowards(cachedTransform.position, _targetTransform.position,
                        1.6f * Time.deltaTime);
                }
                else
                {
                    if (_arrivedAction != null)
                    {
                        _arrivedAction(parameter);
                    }

                    Reset();
                }
            }
        }

        public void OnArriveTarget(System.Action<float> act)
        {
            _arrivedAction = act;
        }
    }

    private List<Like> _likePoolList = new List<Like>();
    private const int _poolSize = 100;

    private GameObject _likePrefab;
    private GameObject _likeContainer;
    private Transform _target;

    public LikePool(GameObject likeContainer)
    {
        _likeContainer = likeContainer;

        // The child named Like is the template for the clones and is also pooled as the first
        // entry. If it is missing, the pool stays empty and the late update is never registered.
        _likePrefab = GOManager.GetChildByName(_likeContainer, "Like");
        if (_likePrefab == null)
        {
            return;
        }

        var firstLike = new Like(_likePrefab);
        _likePoolList.Add(firstLike);

        // The template plus 99 clones gives _poolSize, which is 100 entries.
        for (var i = 0; i < _poolSize - 1; i++)
        {
            CreateLike();
        }

        FrameCreator.AddLateUpdate(UpdateLike);
    }

    private Like CreateLike()
    {
        // Each clone copies the template's current state, and the Like constructor then hides it.
        var like = NGUITools.AddChild(_likeContainer, _likePrefab);
        like.name = "Like1";
        var likeObj = new Like(like);
        _likePoolList.Add(likeObj);
        return likeObj;
    }

    public void GoLike(float parameter = 0)
    {
        AudioController.Instance.PlayAudio("likes_winscreen");
        // The first idle entry is reused. If none is idle, the pool grows by one like that is
        // aimed at the stored _target.
        var like = _likePoolList.Find(e => !e.isBusy);
        if (like != null)
        {
            like.isBusy = true;
            like.parameter = parameter;
        }
        else
        {
            like = CreateLike();
            like.SetTargetTransform(_target);
            like.isBusy = true;
            like.parameter = parameter;
            Debug.Log("___LIKE__Pool is Empty");
        }
    }

    public int GetFreeCount()
    {
        // This counts the entries whose isBusy is true.
        return _likePoolList.Where(e => e.isBusy).ToList().Count;
    }

    public void SetFreeLike(Like like)
    {
        if (like == null)
        {
            return;
        }

        like.Reset();
    }

    public void UpdateLike()
    {
        for (var i = 0; i < _likePoolList.Count; i++)
        {
            _likePoolList[i].Update();
        }
    }

    public void OnArrivedLike(System.Action<float> act)
    {
        _likePoolList.ForEach((e) => { e.OnArriveTarget(act); });
    }

    public void SetTargerAll(Transform target)
    {
        // The target is stored so that likes created later by GoLike are aimed at it too.
        _target = target;
        _likePoolList.ForEach((e) => { e.SetTargetTransform(target); });
    }

    public void ResetAll()
    {
        _likePoolList.ForEach((e) => { e.Reset(); });
    }

    public void Destruct()
    {
        FrameCreator.RemoveLateUpdate(UpdateLike);
    }
}
