/*
 * Forwards AnimationFinished on this component to DiscoBallController, enabling card input.
 */
using Assets.Scripts.Controllers.Audio;
using UnityEngine;
using Assets.Scripts.View.Interface.DiscoBall;

public class DiscoBallEvents : MonoBehaviour {
    public void AnimationFinished()
    {
        DiscoBallController.AnimationFinished();
    }
}
