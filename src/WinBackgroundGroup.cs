/*
 * Animates the "Gradient" texture under "BgPanel". It spins endlessly at one full turn every 20
 * seconds and keeps fading toward a new random alpha each second. Destruct kills the tweens whose
 * target is the texture.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;

public class WinBackgroundGroup
{
    public GameObject clip;

    UITexture _gradient;

    public WinBackgroundGroup(GameObject clip)
    {
        GameObject bgPanel = clip.GetChildByName("BgPanel");
        _gradient = bgPanel.GetChildByName("Gradient").GetComponent<UITexture>();

        TweenRotation();
        TweenAlpha();
    }

    void TweenRotation()
    {
        // The relative flag adds -360 degrees to the current rotation on each loop, and Loops(-1)
        // repeats without end. Linear easing keeps the speed constant across loop boundaries.
        HOTween.To(
            _gradient.cachedTransform, 
            20f, 
            new TweenParms()
            .Prop("rotation", new Vector3(0, 0, -360), true)
            .Loops(-1)
            .Ease(EaseType.Linear)
            );
    }

    void TweenAlpha()
    {
        // OnComplete calls this method again, so each 1-second hop picks a fresh target between
        // 0.3 and 1. The chain runs until the tween is killed.
        HOTween.To(_gradient, 1f, new TweenParms().Prop("alpha", Random.RandomRange(0.3f, 1f)).OnComplete(TweenAlpha));
    }

    public void Destruct()
    {
        HOTween.Kill(_gradient);
    }
}
