/*
 * Manages game audio through one shared AudioController. Init creates persistent container and
 * listener objects in play mode and reads the audio catalogue into _dataDict, keyed by clip name.
 * PlayAudio looks a name up in _audioDict of loaded samples; on a miss, LoadAudio builds a child
 * GameObject with an AudioSource under the container from a Resources clip. A sample's volume is
 * its channel's base field times the player's option value divided by 100, applied when it plays
 * and again in ChangeAudioVolume.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Controllers.Audio
{
    /// <summary>
    /// Catalogue entry for one clip. Its type must be a ChannelTypeE member name, because it serves
    /// both as the Resources subfolder and as the parsed channel.
    /// </summary>
    public class AudioData
    {
        public int id;
        public string name;
        public string type;
        public bool isFadingOut;
    }

    [AddComponentMenu("Scripts/AudioController/AudioController")]
    public class AudioController
    {
        /// <summary>
        /// LoadAudio parses these member names from AudioData.type and PlayPartyMusic compares
        /// against them, so renaming a member breaks the catalogue entries that use the old name.
        /// </summary>
        public enum ChannelTypeE
        {
            UI = 0,
            Music,
            Ambient,
            Npc,
            Item,
            Other
        }

        /// <summary>
        /// Parent of every loaded sample. It is static and created only by Init in play mode, so it
        /// is null before that.
        /// </summary>
        private static GameObject _audioController;
        private GameObject _audioListener;
        private AudioFixedListener _fixedListenerComp;
        /// <summary>
        /// Samples already loaded, keyed by name; LoadAudio adds to it, and DestructAudio and
        /// ResetController remove from it.
        /// </summary>
        private Dictionary<string, AudioSammple> _audioDict = new Dictionary<string, AudioSammple>();
        /// <summary>
        /// Static catalogue filled once by PreloadAudio. ResetController does not clear it, so
        /// clips can be loaded again after a reset.
        /// </summary>
        private static Dictionary<string, AudioData> _dataDict = new Dictionary<string, AudioData>();
        private bool isInit;

        /// <summary>
        /// Created by the static initializer; because the constructor is private, this is the only
        /// instance.
        /// </summary>
        private static AudioController _instance = new AudioController();
        public static readonly string path = "Audio/Tycoon/";
        public static int IsMusic = 1;
        public static int IsSound = 1;

        /// <summary>
        /// Base volumes per channel, multiplied by the matching player option and divided by 100
        /// when applied.
        /// </summary>
        public float MusicVolume = 0.3f;
        public float UIVolume = 0.5f;
        public float NpcVolume = 0.1f;
        public float ItemVolume = 0.5f;
        public float OtherVolume = 0.5f;

        private AudioController()
        {

        }

        public static AudioController Instance
        {
            get
            {
                return _instance;
            }
        }

        public void Init()
        {
            // isInit turns later calls into no-ops, so the objects and the catalogue are created
            // only once.
            if (!isInit)
            {
                // Outside play mode no objects are made, which leaves the container and the
                // listener component null.
                if (Application.isPlaying)
                {
                    _audioController = new GameObject();
                    _audioController.name = "AudioController";
                    // DontDestroyOnLoad keeps the container, with every sample parented under it,
                    // across scene loads.
                    Object.DontDestroyOnLoad(_audioController.gameObject);

                    _audioListener = new GameObject();
                    _audioListener.name = "FixedListener";
                    _fixedListenerComp = _audioListener.AddComponent<AudioFixedListener>();
                    Object.DontDestroyOnLoad(_audioListener.gameObject);
                }

                _instance = this;
                isInit = true;
                PreloadAudio();
            }
        }

        public static GameObject GetAudioContainer()
        {
            return _audioController;
        }

        private static void PreloadAudio()
        {
            List<AudioData> list = PartyData.GetAudioList();
            foreach (var el in list)
            {
                // Dictionary.Add throws ArgumentException if the list repeats a name.
                _dataDict.Add(el.name, el);
            }
        }

        public static AudioSammple LoadAudio(string audioName)
        {
            AudioData data = null;
            _dataDict.TryGetValue(audioName, out data);
            // Returns null when the name is not in the catalogue, when a sample of that name is
            // already loaded, or when no clip exists at the path.
            if (data != null && !_instance._audioDict.ContainsKey(data.name))
            {
                // E.g. type "Music" with name "theme" loads the Resources path
                // Audio/Tycoon/Music/theme.
                AudioClip clip = Resources.Load(path + data.type + "/" + data.name) as AudioClip;
                if (clip != null)
                {
                    GameObject obj = new GameObject(data.name);
                    AudioSource source = obj.AddComponent<AudioSource>();
                    Core.GameObjectManager.GOManager.SetParent(_audioController, obj, true);
                    Object.DontDestroyOnLoad(obj.gameObject);
                    source.clip = clip;

                    AudioSammple tmp = new AudioSammple();
                    // Enum.Parse is case-sensitive here and throws if type is not a ChannelTypeE
                    // name.
                    tmp.ChannelType = (ChannelTypeE)System.Enum.Parse(typeof(ChannelTypeE), data.type);
                    tmp.Name = data.name;
                    tmp.AudioSourceCom = source;
                    tmp.ObjContainer = obj;
                    // Starts silent; PlayAudio or ChangeAudioVolume sets the real volume.
                    tmp.AudioSourceCom.volume = 0;
                    _instance._audioDict.Add(data.name, tmp);
                    return tmp;
                }
            }
            return null;
        }

        public static AudioSource GetCurrentAudioMusic()
        {
            // Returns the first playing Music sample in enumeration order, or null when none is
            // playing.
            var tor = _instance._audioDict.GetEnumerator();
            while (tor.MoveNext())
            {
                var source = tor.Current.Value;
                if (source.ChannelType == ChannelTypeE.Music && source.AudioSourceCom.isPlaying)
                {
                    return source.AudioSourceCom;
                }
            }
            return null;
        }

        public void SetFixedListenerParent(GameObject parent)
        {
            // Needs Init to have run in play mode, because the listener component is created only
            // there.
            _fixedListenerComp.InitParent(parent);
        }

        public void ResetController()
        {
            // Stops every source, then destroys each sample and empties the dictionary; _dataDict
            // is kept, so clips can be loaded again.
            StopAllAudio();
            foreach (var sample in _audioDict.Values)
            {
                sample.Destruct();
            }
            _audioDict.Clear();
        }

        public void PlayInstantAudio(AudioData audioData, Vector3 pos, float volume)
        {
            // Loads the clip on every call and bypasses both _audioDict and the option volumes;
            // PlayClipAtPoint plays it from a temporary object at pos.
            AudioClip clip = Resources.Load(path + audioData.type + "/" + audioData.name) as AudioClip;
            AudioSource.PlayClipAtPoint(clip, pos, volume);
        }

        public void PlayPartyMusic()
        {
            List<string> musicNames = new List<string>();
            // Collects the catalogue names whose type string equals "Music".
            var tor = _dataDict.GetEnumerator();
            while (tor.MoveNext())
            {
                if (tor.Current.Value.type == ChannelTypeE.Music.ToString())
                {
                    musicNames.Add(tor.Current.Key);
                }
            }

            {
                // Random.Range with int arguments excludes the upper bound, so the index runs from
                // 0 to Count - 1.
                string randomName = musicNames[Random.Range(0, musicNames.Count)];
                PlayAudio(randomName);
            }
        }

        public void PlayAudio(string key, bool loop = true, bool fadeIn = false, bool oneAtTime = false, bool oneChannel = false)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            AudioSammple data = null;
            _audioDict.TryGetValue(key, out data);
            // A name is loaded lazily the first time it is played.
            if (data == null || data.AudioSourceCom == null)
            {
                data = LoadAudio(key);
                if (data == null || data.AudioSourceCom == null)
                {
                    Debug.Log("NO AUDIO FILE " + key);
                    return;
                }
            }

            // This runs before the oneAtTime check. Other samples on the same channel are
            // therefore stopped even when this one is already playing and the call then returns.
            if (oneChannel)
            {
                var tor = _audioDict.GetEnumerator();
                while (tor.MoveNext())
                {
                    var sample = tor.Current.Value;
                    if (sample.Name != data.Name && sample.ChannelType == data.ChannelType && sample.AudioSourceCom.isPlaying)
                    {
                        sample.AudioSourceCom.Stop();
                    }
                }
            }

            if (oneAtTime)
            {
                if (data.AudioSourceCom.isPlaying) return;
            }

            // E.g. MusicVolume 0.3 with a music option of 50 gives 0.3 * 50 / 100 = 0.15. Ambient
            // shares the music base and option, while Npc uses the voiceover option.
            if (data.ChannelType == ChannelTypeE.Music || data.ChannelType == ChannelTypeE.Ambient)
            {
                data.AudioSourceCom.volume = MusicVolume * GameOptionsController.Instance.GetMusicVolume() / 100;
            }
            else if (data.ChannelType == ChannelTypeE.UI)
            {
                data.AudioSourceCom.volume = UIVolume * GameOptionsController.Instance.GetSoundVolume() / 100;
            }
            else if (data.ChannelType == ChannelTypeE.Item)
            {
                data.AudioSourceCom.volume = ItemVolume * GameOptionsController.Instance.GetSoundVolume() / 100;
            }
            else if (data.ChannelType == ChannelTypeE.Npc)
            {
                data.AudioSourceCom.volume = NpcVolume * GameOptionsController.Instance.GetVoiceoverVolume() / 100;
            }
            else if (data.ChannelType == ChannelTypeE.Other)
            {
                data.AudioSourceCom.volume = OtherVolume * GameOptionsController.Instance.GetSoundVolume() / 100;
            }

            // Sets the 0.75 blend between 2D and 3D on every play, overriding what SetSoundProps
            // set.
            data.AudioSourceCom.spatialBlend = 0.75f;

            // The volume computed above is replaced with 0, and an AudioFadeIn component is
            // attached before Play.
            if (fadeIn)
            {
                data.AudioSourceCom.volume = 0;
                FadeInChannel(data.Name);
            }

            data.AudioSourceCom.loop = loop;
            data.AudioSourceCom.Play();
        }

        public void SetSoundProps(string key, Vector3 pos, float radius, float fadeoutDist, GameObject parent = null)
        {
            AudioSammple data = null;
            _audioDict.TryGetValue(key, out data);
            // Applies only to a sample already loaded, so PlayAudio or LoadAudio must run first.
            if (data != null && data.ObjContainer != null && data.ObjContainer.transform != null)
            {
                data.ObjContainer.transform.position = pos;
                data.AudioSourceCom.dopplerLevel = 0f;
                data.AudioSourceCom.maxDistance = radius;
                data.AudioSourceCom.spatialBlend = 0.75f;
                // minDistance takes fadeoutDist and maxDistance takes radius.
                data.AudioSourceCom.minDistance = fadeoutDist;
                if (parent != null)
                {
                    // The sample is moved out of the shared container and then moves with parent.
                    data.ObjContainer.transform.parent = parent.transform;
                }
            }
        }

        public void PauseAudio(string[] key)
        {
            // Only key[0] is used; an empty or null array throws inside the try and is logged.
            try
            {
                AudioSammple data = null;
                _audioDict.TryGetValue(key[0], out data);
                if (data != null)
                {
                    data.AudioSourceCom.Pause();
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex);
            }
        }

        /// <summary>
        /// Matches channel against the sample's Name, not its channel type, and sets the raw volume
        /// of the first match only.
        /// </summary>
        public void SetAudioVolume(float volume, string channel)
        {
            var tor = _audioDict.GetEnumerator();
            while (tor.MoveNext())
            {
                if (tor.Current.Value.Name == channel)
                {
                    tor.Current.Value.AudioSourceCom.volume = volume;
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the raw volume on every loaded sample of the channel, without the option scaling
        /// that PlayAudio applies.
        /// </summary>
        public void SetAudioVolumeAll(ChannelTypeE audioChannel, float volume)
        {
            var tor = _audioDict.GetEnumerator();
            while (tor.MoveNext())
            {
                if (tor.Current.Value.ChannelType == audioChannel)
                {
                    tor.Current.Value.AudioSourceCom.volume = volume;
                }
            }
        }

        public void StopAudio(string[] key)
        {
            try
            {
                AudioSammple data = null;
                // As in PauseAudio, only key[0] is used, and an empty or null array is logged.
                _audioDict.TryGetValue(key[0], out data);
                if (data != null)
                {
                    data.AudioSourceCom.Stop();
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex);
            }
        }

        public void StopAllAudio()
        {
            try
            {
                var tor = _audioDict.GetEnumerator();
                while (tor.MoveNext())
                {
                    AudioSammple data = tor.Current.Value;
                    // Unity's null check also catches a destroyed AudioSource, so such samples are
                    // skipped.
                    if (data.AudioSourceCom == null)
                    {
                        continue;
                    }

                    if (data.AudioSourceCom != null)
                    {
                        data.AudioSourceCom.Stop();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex);
            }
        }

        public void StopAllAudio(ChannelTypeE type)
        {
            try
            {
                var tor = _audioDict.GetEnumerator();
                while (tor.MoveNext())
                {
                    AudioSammple data = tor.Current.Value;
                    // Works like StopAllAudio but is limited to samples of the given channel type.
                    if (data.AudioSourceCom == null || data.ChannelType != type)
                    {
                        continue;
                    }

                    if (data.AudioSourceCom != null)
                    {
                        data.AudioSourceCom.Stop();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex);
            }
        }

        public void StopAllEffectAudio()
        {
            try
            {
                var tor = _audioDict.GetEnumerator();
                while (tor.MoveNext())
                {
                    AudioSammple data = tor.Current.Value;
                    // Stops Ambient, Npc, Item and Other samples and leaves Music and UI playing.
                    if (data.AudioSourceCom != null && data.ChannelType != ChannelTypeE.Music && data.ChannelType != ChannelTypeE.UI)
                    {
                        data.AudioSourceCom.Stop();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex);
            }
        }

        public void DestructAudio(string key, bool fadeOut = false)
        {
            AudioSammple data = null;
            _audioDict.TryGetValue(key, out data);
            // An unknown key does nothing.
            if (data != null)
            {
                data.AudioSourceCom.Stop();
                if (fadeOut)
                {
                    // In both branches the sample is then destructed and removed from _audioDict
                    // below.
                    FadeOutChannel(key, true);
                }
                else
                {
                    data.AudioSourceCom.Pause();
                }
            }

            if (data != null)
            {
                data.Destruct();

                _audioDict.Remove(key);
            }
        }

        public void FadeInChannel(string key)
        {
            AudioSammple data = null;
            _audioDict.TryGetValue(key, out data);
            if (data != null)
            {
                // Each call adds another AudioFadeIn component to the sample's object.
                data.ObjContainer.AddComponent<AudioFadeIn>().SetProppertiesFadeIn(data.AudioSourceCom, data.Name);
            }
        }

        public void FadeOutChannel(string key, bool destruct = false)
        {
            AudioSammple data = null;
            _audioDict.TryGetValue(key, out data);
            if (data != null)
            {
                // Each call adds another AudioFadeOut component and marks the sample as fading
                // out.
                data.ObjContainer.AddComponent<AudioFadeOut>().SetProppertiesFadeOut(data.AudioSourceCom, data.Name);
                data.isFadingOut = true;
            }
        }

        public void ChangeAudioVolume()
        {
            // Recomputes every loaded sample's volume from its base and the current option values,
            // so running it after options change brings loaded samples up to date.
            var tor = _audioDict.GetEnumerator();
            while (tor.MoveNext())
            {
                AudioSammple data = tor.Current.Value;
                if (data.ChannelType == ChannelTypeE.Music)
                {
                    data.AudioSourceCom.volume = MusicVolume * GameOptionsController.Instance.GetMusicVolume() / 100;
                }
                else if (data.ChannelType == ChannelTypeE.Ambient)
                {
                    data.AudioSourceCom.volume = MusicVolume * GameOptionsController.Instance.GetMusicVolume() / 100;
                }
                else if (data.ChannelType == ChannelTypeE.Item)
                {
                    data.AudioSourceCom.volume = ItemVolume * GameOptionsController.Instance.GetSoundVolume() / 100; ;
                }
                else if (data.ChannelType == ChannelTypeE.Npc)
                {
                    data.AudioSourceCom.volume = NpcVolume * GameOptionsController.Instance.GetSoundVolume() / 100; ;
                }
                else if (data.ChannelType == ChannelTypeE.Other)
                {
                    data.AudioSourceCom.volume = OtherVolume * GameOptionsController.Instance.GetSoundVolume() / 100; ;
                }
                else if (data.ChannelType == ChannelTypeE.UI)
                {
                    data.AudioSourceCom.volume = UIVolume * GameOptionsController.Instance.GetSoundVolume() / 100; ;
                }
            }
        }
    }
}
