using Holoville.HOTween;
using UnityEngine;
using Holoville.HOTween.Core;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Core.GameObjectManager;

/// <summary>
/// Drives one quality star. DeActivate shows the plain sprite and stops its effects, and Activate
/// swaps to the active sprite with a flare flash, a scale pop and a particle burst. ActivateDelay
/// queues Activate on the star's own TaskExecutor after a pause, and Destruct stops that executor
/// and destroys the clip.
/// </summary>
public class StarQuality
{
    public GameObject clip;
    private UISprite _normal;
    private UISprite _active;
    private ParticleSystem _particle;
    private UITexture _flare;
    private System.Action _process;
    private TaskExecutor _taskManager;

    public StarQuality(GameObject Clip)
    {
        clip = Clip;
        _normal = GOManager.GetChildByName(clip, "Normal").GetComponent<UISprite>();
        _active = GOManager.GetChildByName(clip, "Active").GetComponent<UISprite>();
        _flare = GOManager.GetChildByName(clip, "Flare").GetComponent<UITexture>();
        _particle = GOManager.GetChildByName(clip, "Particle").GetComponent<ParticleSystem>();
        _taskManager = new TaskExecutor();
    }

    public void Activate()
    {
        _normal.cachedGameObject.SetActive(false);
        _active.cachedGameObject.SetActive(true);
        // The flare is reset to invisible before it is enabled, so each activation fades it in
        // from zero, even after an earlier one.
        _flare.alpha = 0;
        _flare.cachedGameObject.SetActive(true);
        HOTween.To(_flare, 0.1f, new TweenParms().Prop("alpha", (1f)).Ease(EaseType.Linear).OnComplete(() =>
        {
            HOTween.To(_flare, 0.3f, new TweenParms().Prop("alpha", 0f).Ease(EaseType.Linear));
        }));

        // The active sprite grows to 1.3 over 0.1 s, then settles back to 1 over 0.4 s.
        HOTween.To(_active.cachedTransform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.3f, 1.3f, 1.3f)).Ease(EaseType.Linear).OnComplete(() =>
        {
            HOTween.To(_active.cachedTransform, 0.4f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.Linear));
        }));

        _particle.Play();

    }

    public void DeActivate()
    {
        _normal.cachedGameObject.SetActive(true);
        _active.cachedGameObject.SetActive(false);
        _flare.cachedGameObject.SetActive(false);
        _particle.Stop();
    }

    public void ActivateDelay(int delay)
    {
        // The pause is queued before the task, so Activate waits behind it.
        _taskManager.Pause(delay);
        _taskManager.AddInstantTask(new TaskAction(Activate));
    }

    public void Destruct()
    {
        // The executor is torn down before the fields are nulled, because a queued Activate would
        // use them.
        _taskManager.Destruct();
        _normal = null;
        _active = null;
        _flare = null;
        _particle = null;
        NGUITools.Destroy(clip);
    }
}
