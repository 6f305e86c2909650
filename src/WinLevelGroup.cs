/*
 * Drives a level display: a "LevelContainer" holding the level number and a translated,
 * upper-cased "Level" caption, plus a particle system with a child flare texture. SetLevelLabel
 * writes the number, and LevelShowEffect pops the container, plays the particles and flashes the
 * flare. SetActive shows or hides the whole group.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Holoville.HOTween;
using UnityEngine;
using Holoville.HOTween.Plugins;

public class WinLevelGroup
{
    public GameObject clip;
    public Transform cachedTransform;

    UILabel _levelNameLabel;
    UILabel _levelLabel;
    UITexture _levelFlare;
    ParticleSystem _levelParticle;

    GameObject _levelContainer;

    public WinLevelGroup(GameObject Clip)
    {
        clip = Clip;
        cachedTransform = clip.transform;

        _levelContainer = clip.GetChildByName("LevelContainer");
        _levelLabel = _levelContainer.GetChildByName("Level").GetComponent<UILabel>();
        _levelNameLabel = _levelContainer.GetChildByName("LevelLabel").GetComponent<UILabel>();

        // Unity's GetComponent gives null when the child has no UILabel, in which case the caption
        // is left as it is.
        if (_levelNameLabel != null)
        {
            _levelNameLabel.text = Lang.Transl("Level").ToUpper();
        }
        
        _levelParticle = clip.GetChildByName("Particle").GetComponent<ParticleSystem>();

        _levelFlare = _levelParticle.gameObject.GetChildByName("Flare").GetComponent<UITexture>();

        // The flare starts invisible and only shows during LevelShowEffect.
        _levelFlare.alpha = 0;
    }

    public void SetActive(bool value)
    {
        clip.SetActive(value);
    }

    public void SetLevelLabel(int level)
    {
        _levelLabel.text = level.ToString();
    }

    public void TweenLevel()
    {
        // Grows the container to 1.2 in 0.1 s and then settles back to 1.0 over 0.5 s. Both
        // targets set the z scale to 0.
        Holoville.HOTween.HOTween.To(_levelContainer.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 0)).OnComplete(() =>
        {
            Holoville.HOTween.HOTween.To(_levelContainer.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 0)));
        }));
    }

    public void LevelShowEffect()
    {
        TweenLevel();

        _levelParticle.Play(); 
        
        // Resetting alpha first makes every flash start from invisible, even if an earlier flash
        // was cut short. The flash rises over 0.2 s and fades over 0.8 s, one second in total.
        _levelFlare.alpha = 0;

        HOTween.To(_levelFlare, 0.2f, new TweenParms().Prop("alpha", 1f).Ease(EaseType.EaseInSine).OnComplete(() =>
        {
            HOTween.To(_levelFlare, 0.8f, new TweenParms().Prop("alpha", 0f).Ease(EaseType.EaseInSine).OnComplete(() =>
            {
                
            }));
        }));
    }
}
