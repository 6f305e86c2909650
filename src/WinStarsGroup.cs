/*
 * Wraps a clip holding child objects Star1 to Star5 as StarQuality entries and lights a given
 * number of them one after another with a growing delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WinStarsGroup
{
    public GameObject clip;
    public Transform cachedTransform;

    private List<StarQuality> _starsList = new List<StarQuality>();

    public WinStarsGroup(GameObject Clip)
    {
        clip = Clip;
        cachedTransform = clip.transform;
        InitStars();
    }

    public void SetActive(bool value)
    {
        clip.SetActive(value);
    }

    private void InitStars()
    {
        for (int i = 0; i < 5; i++)
        {
            _starsList.Add(new StarQuality(Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(clip, "Star" + (i + 1))));
        }
    }

    /// <summary>
    /// Counts above 5 do nothing; for 3 the delays are 0, 24 and 48, staggering the stars.
    /// </summary>
    public void ActivateStars(int count)
    {
        if (count > _starsList.Count) return;
        for (int i = 0; i < count; i++ )
        {
            _starsList[i].ActivateDelay(24*i);
        }
    }

    public void DeActivateStars()
    {
        _starsList.ForEach(e=>e.DeActivate());
    }

    public void Destruct()
    {
        _starsList.ForEach(e => e.Destruct());
    }
}
