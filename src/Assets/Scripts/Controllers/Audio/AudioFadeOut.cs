/*
 * Fades an AudioSource down by 0.04 per FixedUpdate. Once the volume reaches zero, it asks
 * AudioController to destroy the audio stored under the given name and removes this component.
 * SetProppertiesFadeOut must run before the first FixedUpdate, which uses the channel without a
 * null check.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers.Audio
{
    [AddComponentMenu("Scripts/AudioController/AudioFadeOut")]
    public class AudioFadeOut : MonoBehaviour
    {
        private AudioSource _fadeChannel;
        string _fadeChannelName;

        public AudioFadeOut()
        {
        }

        public void SetProppertiesFadeOut(AudioSource channel, string channel_name = "")
        {
            this._fadeChannel = channel;
            this._fadeChannelName = channel_name;
        }

        void FixedUpdate()
        {
            bool done = true;
            // From a volume of 1 this takes 25 ticks.
            _fadeChannel.volume = _fadeChannel.volume - 0.04f;
            if (_fadeChannel.volume <= 0.0f)
            {
                AudioController.Instance.DestructAudio(_fadeChannelName,false);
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
