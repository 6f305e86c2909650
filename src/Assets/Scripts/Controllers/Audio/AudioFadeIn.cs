/*
 * Fades an AudioSource up toward AudioController.Instance.MusicVolume by one step per FixedUpdate,
 * then removes this component once it reaches that target. Until SetProppertiesFadeIn supplies the
 * channel, FixedUpdate does nothing.
 */
using UnityEngine;


namespace Assets.Scripts.Controllers.Audio
{
    [AddComponentMenu("Scripts/AudioController/AudioFadeIn")]
    public class AudioFadeIn : MonoBehaviour
    {
        private AudioSource _fadeChannel;
        string _fadeChannelName;

        public AudioFadeIn()
        {
        }

        public void SetProppertiesFadeIn(AudioSource channel, string channel_name = "")
        {
            this._fadeChannel = channel;
        }

        void FixedUpdate()
        {
            bool done = true;
            if (_fadeChannel != null)
            {
                // The volume rises 0.02 per tick. From 0 to a MusicVolume of 0.5 this takes 25
                // ticks, and the branch below trims any overshoot back to the target.
                _fadeChannel.volume = _fadeChannel.volume + 0.02f;
                if (_fadeChannel.volume >= AudioController.Instance.MusicVolume)
                {
                    _fadeChannel.volume = AudioController.Instance.MusicVolume;
                }
                else
                {
                    done = false;
                }

                if (done)
                {
                    Destroy(this);
                }
            }
        }

    }
}
