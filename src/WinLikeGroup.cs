/*
 * Wraps a like counter: a LikePool built on "LikeContainer", a text label and an icon. Callers set
 * the label's text and scale and trigger short pulse tweens, and can reach the pool through the
 * public field or GetLikePool. Destruct releases the pool.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

using Object = UnityEngine.Object;
using UnityEngine;

public class WinLikeGroup
{
    public GameObject clip;
    public Transform cachedTransform;

    public LikePool _likePool;

    UILabel _likeLabel;
    UISprite _likeIcon;

    public WinLikeGroup(GameObject Clip)
    {
        clip = Clip;
        cachedTransform = clip.transform;

        _likePool = new LikePool(clip.GetChildByName("LikeContainer"));

        _likeLabel = clip.GetChildByName("LikeLabel").GetComponent<UILabel>();

        _likeIcon = clip.GetChildByName("LikeIcon").GetComponent<UISprite>();
    }

    public void TweenIcon()
    {
        // Resetting the scale first makes repeated calls pulse from 1.0 rather than from a
        // half-finished size. After growing to 1.1 in 0.1 s, the callback snaps the icon back to
        // 1.0 without a tween.
        _likeIcon.cachedTransform.localScale = new Vector3(1.0f, 1.0f, 0);

        Holoville.HOTween.HOTween.To(_likeIcon.cachedTransform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.1f, 1.1f, 0)).OnComplete(() =>
        {
            _likeIcon.cachedTransform.localScale = new Vector3(1.0f, 1.0f, 0);
        }));
    }

    public void TweenLabel()
    {
        // The label grows to 1.2 and returns to 1.0, 0.05 s each way with linear easing. It does
        // not reset the scale first, so the pulse starts from whatever SetLabelScale left.
        Holoville.HOTween.HOTween.To(_likeLabel.cachedTransform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 0)).Ease(EaseType.Linear).OnComplete(() =>
        {
            Holoville.HOTween.HOTween.To(_likeLabel.cachedTransform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 0)).Ease(EaseType.Linear));
        }));
    }

    public void SetLabelScale(Vector3 scale)
    {
        _likeLabel.cachedTransform.localScale = scale;
    }

    public void SetLikeLabel(string text)
    {
        _likeLabel.text = text;
    }

    public LikePool GetLikePool()
    {
        return _likePool;
    }

    public void Destruct()
    {
        _likePool.Destruct();

        // After this the label reference is null, so the label methods can no longer be used.
        _likeLabel = null;
    }
}
