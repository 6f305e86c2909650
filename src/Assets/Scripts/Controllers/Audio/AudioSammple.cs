/*
 * Records one sound's name, channel, AudioSource and host GameObject, and removes the sound by
 * destroying that object.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers.Audio
{
    public class AudioSammple
    {
        public string Name = string.Empty;
        public GameObject ObjContainer;
        public AudioController.ChannelTypeE ChannelType;
        public AudioSource AudioSourceCom;
        public bool isFadingOut;

        public void Destruct()
        {
            AudioSourceCom = null;
            // Unity destroys the object after the current frame's update, not immediately.
            UnityEngine.Object.Destroy(ObjContainer);
        }
    }
}
