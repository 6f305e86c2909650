/*
 * Holds the game's player settings in one shared instance, loads them from PlayerPrefs and from a
 * save-slot INI text resource, and applies them to the screen, vsync, scaling and audio.
 * LoadGameOptions reads each stored key, or writes the field default when the key is missing, then
 * reads the slot id, slot labels and tips flag from the INI. It ends by calling UpdateGameOptions,
 * which saves everything through SaveGameOptions before applying it. Setters only change fields,
 * so nothing shows on screen until UpdateGameOptions runs. The save-slot methods keep a rolling
 * slot id from 1 to 3 plus three labels, and each slot method that changes them saves at once.
 */
using UnityEngine;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Controllers.Engine
{
	public class GameOptionsController
	{
		/// <summary>
		/// Created eagerly and returned by Instance, so every caller reads and changes the same
		/// fields.
		/// </summary>
		private static GameOptionsController instance = new GameOptionsController();
		/// <summary>
		/// Shared by LoadGameOptions and SaveGameOptions; each of them opens it on the resource
		/// asset and closes it before returning.
		/// </summary>
		private INIParser iniParser = new INIParser();
		
		/// <summary>
		/// Language codes; the Language property works with plain strings and does not check them
		/// against this enum.
		/// </summary>
		public enum LanguageE
		{
			en,
			ru,
			de,
			ro,
		}
		
		/// <summary>
		/// PlayerPrefs keys; the scaling and vsync keys are the separate constants SCALING and
		/// VSYNC below.
		/// </summary>
		private const string RESOLUTION_KEY = "resolution";
		private const string FULLSCREEN_KEY = "fullscreen";
		private const string MUSIC_VOLUME_KEY = "musicVolume";
		private const string SOUND_VOLUME_KEY = "soundVolume";
		private const string VOICEOVER_VOLUME_KEY = "voiceoverVolume";
		private const string LANGUAGE_KEY = "language";
		private const string TWITCH_KEY = "twitch";
		private const string TWITCH_OAUTH_KEY = "twitch_oauth";
		private const string TWITCH_NICKNAME_KEY = "twitch_nickname";
		private const string TWITCH_CHAT_KEY = "twitch_chat";
		private const string TWITCH_VOTE_DURATION_KEY = "twitch_vote_duration";
		private const string TWITCH_PAUSE_DURATION_KEY = "twitch_pause_duration";
		
		/// <summary>
		/// Slot count for callers; the label fields and slot methods below handle ids 1 to 3.
		/// </summary>
		public static int MAX_SAVEGAME_SLOT = 3;
		private const string SAVEGAME_SLOT_ID_SECTION = "CurrentSaveSlotId";
		private const string SAVEGAME_SLOT_ID_KEY = "savegame_slot_id";
		private const string SAVEGAME_SLOT_SECTION = "SaveSlotLabel";
		private const string SAVEGAME_SLOT_1_LABEL_KEY = "save_slot_1_label";
		private const string SAVEGAME_SLOT_2_LABEL_KEY = "save_slot_2_label";
		private const string SAVEGAME_SLOT_3_LABEL_KEY = "save_slot_3_label";
		/// <summary>
		/// Id of the slot handed out last, read from and written to the INI; 0 means none yet,
		/// otherwise 1 to 3.
		/// </summary>
		private int savegame_slot_id = 0;
		
		private const string SCALING = "scaling"; //pixel_perfect, stretch_to_fit
		private const string VSYNC = "v_sync";
		
		public static GameOptionsController Instance
		{
			get { return instance; }
		}
		
		/// <summary>
		/// Format "WIDTHxHEIGHT", split on 'x' by ParseScreenWidth and ParseScreenHeights. These
		/// defaults are written to PlayerPrefs on the first load.
		/// </summary>
		private string resolution = "1280x720";
		/// <summary>
		/// Counts as fullscreen only when it is "yes" or "YES" (see ParseFullscreen).
		/// </summary>
		private string fullscreen = "no";
		/// <summary>
		/// "stretch_to_fit" turns ResolutionController scaling on; any other value leaves it off.
		/// </summary>
		private string scaling = "pixel_perfect";
		/// <summary>
		/// Only "yes" sets a vSyncCount of 1; anything else gives 0.
		/// </summary>
		private string vsync = "no";
		private int musicVolume = 100;
		private int soundVolume = 100;
		private int voiceoverVolume = 100;
		/// <summary>
		/// "platform" is a marker that the Language getter resolves through
		/// GetLanguageFromPlatform.
		/// </summary>
		private string language = "platform";
		/// <summary>
		/// "on"/"off" strings; the Is...Enable methods compare them with "on", case-sensitively.
		/// </summary>
		private string twitch = "off";
		/// <summary>
		/// Held only in memory: LoadGameOptions and SaveGameOptions never read or write it, so it
		/// starts as "off" on every run.
		/// </summary>
		private string twitchOffline = "off";
		private string twitchOauth = string.Empty;
		private string twitchNickname = string.Empty;
		private string twitch_chat = "off";
		/// <summary>
		/// Durations in seconds; 60 is shown as "01:00" by the Get...Duration methods.
		/// </summary>
		private int twitch_vote_duration = 60;
		private int twitch_pause_duration = 60;
		/// <summary>
		/// Stored in the INI SaveSlotLabel section and indexed by slot id 1 to 3.
		/// </summary>
		public string savegame_slot_1_label = string.Empty;
		public string savegame_slot_2_label = string.Empty;
		public string savegame_slot_3_label = string.Empty;

		
		public const string TIPS_ENABLE_KEY = "TipEnable";
		private const string OTHER_SETTINGS_KEY = "OtherSettings";

		/// <summary>
		/// Change it through TipsEnable so that TipController.IsShowTips follows.
		/// </summary>
		public bool tipsEnable = true;
		
		/// <summary>
		/// Cheat and start-value fields: this class never reads them and never loads or saves them.
		/// </summary>
		public bool UseCheats = false;
		public bool AllThemesOpen = false;
		public bool AllLocationsOpen = false;
		public bool AllPersonsOpen = false;

		public int LevelOnStart = 0;
		public int StartFansCount = 0;
		public int StartMoneyCount = 0;

		public string Resolution
		{
			get { return resolution; }
			set { resolution = value; }
		}
		
		public string Fullscreen
		{
			get { return fullscreen; }
			set { fullscreen = value; }
		}
		
		public string VSync
		{
			get { return vsync; }
			set { vsync = value; }
		}
		
		public string Scaling
		{
			get { return scaling; }
			set { scaling = value; }
		}
		
		/// <summary>
		/// The getter resolves "platform" and the setter stores the raw value, so after setting
		/// "platform" the getter returns "en".
		/// </summary>
		public string Language
		{
			get { 
				return GetLanguageFromPlatformOrOptions(); 
			}
			set { 
				language = value;				
			}
		}
		
		/// <summary>
		/// int.Parse throws FormatException on non-numeric text; the value is not range-checked.
		/// </summary>
		public void SetMusicVolume(string vol)
		{
			musicVolume = int.Parse(vol);
		}
		
		/// <summary>
		/// Returns the stored integer as a float, for example 100 gives 100f; it is not scaled to
		/// 0..1.
		/// </summary>
		public float GetMusicVolume()
		{
			return musicVolume;
		}
		
		public void SetSoundVolume(string vol)
		{
			soundVolume = int.Parse(vol);
		}
		
		public float GetSoundVolume()
		{
			return soundVolume;
		}
		
		public void SetVoiceoverVolume(string vol)
		{
			voiceoverVolume = int.Parse(vol);
		}
		
		public float GetVoiceoverVolume()
		{
			return voiceoverVolume;
		}
		
		public void SetTwitchEnable(bool enable)
		{
			if (enable)
			{
				twitch = "on";
			}
			else
			{
				twitch = "off";
			}
		}
		
		public void SetTwitchOfflineEnable(bool enable)
		{
			if (enable)
			{
				twitchOffline = "on";
			}
			else
			{
				twitchOffline = "off";
			}
		}
		
		public bool IsTwitchEnable()
		{
			if (twitch.Equals("on"))
			{
				return true;
			}
			return false;
		}
		
		public bool IsTwitchOfflineEnable()
		{
			if (twitchOffline.Equals("on"))
			{
				return true;
			}
			return false;
		}
		
		public void SetTwitchChatEnable(bool enable)
		{
			if (enable)
			{
				twitch_chat = "on";
			}
			else
			{
				twitch_chat = "off";
			}
		}
		
		public bool IsTwitchChatEnable()
		{
			if (twitch_chat.Equals("on"))
			{
				return true;
			}
			return false;
		}
		
		public string TwitchOauth
		{
			get { return twitchOauth; }
			set { twitchOauth = value; }
		}
		
		public string TwitchNickName
		{
			get { return twitchNickname; }
			set { twitchNickname = value; }
		}
		
		/// <summary>
		/// Parses "mm:ss" into seconds: "02:30" gives 2*60+30 = 150.
		/// </summary>
		public void SetTwitchVoteDuration(string value)
		{
			string[] arr = value.Split(':');
			if (arr.Length > 0)
			{
				twitch_vote_duration = int.Parse(arr[0])*60 + int.Parse(arr[1]);
			}
		}
		
		public void SetTwitchPauseDuration(string value)
		{
			string[] arr = value.Split(':');
			if (arr.Length > 0)
			{
				twitch_pause_duration = int.Parse(arr[0])*60 + int.Parse(arr[1]);
			}
		}
		
		/// <summary>
		/// Splits the seconds into minutes and seconds, pads the seconds to two digits and puts one
		/// "0" before the minutes: 90 gives "01:30", 65 gives "01:05".
		/// </summary>
		public string GetTwitchVoteDuration()
		{
			int mins = twitch_vote_duration / 60;
			int secs = twitch_vote_duration - (mins * 60);
			string secs_str = secs + string.Empty;
			
			if (secs<10)
			{
				secs_str = "0" + secs;
			}
			
			return ("0" + mins + ":" + secs_str);
		}
		
		public int GetTwitchVoteDurationInt()
		{
			return twitch_vote_duration;
		}
		
		public string GetTwitchPauseDuration()
		{
			int mins = twitch_pause_duration / 60;
			int secs = twitch_pause_duration - (mins * 60);
			string secs_str = secs + string.Empty;
			
			if (secs<10)
			{
				secs_str = "0" + secs;
			}
			
			return ("0" + mins + ":" + secs_str);
		}
		
		public int GetTwitchPauseDurationInt()
		{
			return twitch_pause_duration;
		}
		
		/// <summary>
		/// For each key, a stored value overwrites the field, and a missing key gets the current
		/// default written. The first run therefore seeds PlayerPrefs.
		/// </summary>
		public void LoadGameOptions()
		{
			if(PlayerPrefs.HasKey(RESOLUTION_KEY))
				resolution = PlayerPrefs.GetString(RESOLUTION_KEY);
			else
				PlayerPrefs.SetString(RESOLUTION_KEY, resolution);
			
			if(PlayerPrefs.HasKey(FULLSCREEN_KEY))
				fullscreen = PlayerPrefs.GetString(FULLSCREEN_KEY);
			else
				PlayerPrefs.SetString(FULLSCREEN_KEY, fullscreen);
					
			if(PlayerPrefs.HasKey(SCALING))
				scaling = PlayerPrefs.GetString(SCALING);
			else
				PlayerPrefs.SetString(SCALING, scaling);
				
			if(PlayerPrefs.HasKey(VSYNC))
				vsync = PlayerPrefs.GetString(VSYNC);
			else
				PlayerPrefs.SetString(VSYNC, vsync);			
			
			if(PlayerPrefs.HasKey(MUSIC_VOLUME_KEY))
				musicVolume = PlayerPrefs.GetInt(MUSIC_VOLUME_KEY);
			else
				PlayerPrefs.SetInt(MUSIC_VOLUME_KEY, musicVolume);
			
			if(PlayerPrefs.HasKey(SOUND_VOLUME_KEY))
				soundVolume = PlayerPrefs.GetInt(SOUND_VOLUME_KEY);
			else
				PlayerPrefs.SetInt(SOUND_VOLUME_KEY, soundVolume);
			
			if(PlayerPrefs.HasKey(VOICEOVER_VOLUME_KEY))
				voiceoverVolume = PlayerPrefs.GetInt(VOICEOVER_VOLUME_KEY);
			else
				PlayerPrefs.SetInt(VOICEOVER_VOLUME_KEY, voiceoverVolume);
			
			if(PlayerPrefs.HasKey(LANGUAGE_KEY))
				language = PlayerPrefs.GetString(LANGUAGE_KEY);
			else
				PlayerPrefs.SetString(LANGUAGE_KEY, language);
			
			
			if(PlayerPrefs.HasKey(TWITCH_KEY))
				twitch = PlayerPrefs.GetString(TWITCH_KEY);
			else
				PlayerPrefs.SetString(TWITCH_KEY, twitch);
			
			if(PlayerPrefs.HasKey(TWITCH_OAUTH_KEY))
				twitchOauth = PlayerPrefs.GetString(TWITCH_OAUTH_KEY);
			else
				PlayerPrefs.SetString(TWITCH_OAUTH_KEY, twitchOauth);
			
			if(PlayerPrefs.HasKey(TWITCH_NICKNAME_KEY))
				twitchNickname = PlayerPrefs.GetString(TWITCH_NICKNAME_KEY);
			else
				PlayerPrefs.SetString(TWITCH_NICKNAME_KEY, twitchNickname);
			
			if(PlayerPrefs.HasKey(TWITCH_CHAT_KEY))
				twitch_chat = PlayerPrefs.GetString(TWITCH_CHAT_KEY);
			else
				PlayerPrefs.SetString(TWITCH_CHAT_KEY, twitch_chat);
			
			if(PlayerPrefs.HasKey(TWITCH_VOTE_DURATION_KEY))
				twitch_vote_duration = PlayerPrefs.GetInt(TWITCH_VOTE_DURATION_KEY);
			else
				PlayerPrefs.SetInt(TWITCH_VOTE_DURATION_KEY, twitch_vote_duration);
			
			if(PlayerPrefs.HasKey(TWITCH_PAUSE_DURATION_KEY))
				twitch_pause_duration = PlayerPrefs.GetInt(TWITCH_PAUSE_DURATION_KEY);
			else
				PlayerPrefs.SetInt(TWITCH_PAUSE_DURATION_KEY, twitch_pause_duration);
			
			#region INI
			// The INI comes from the text asset "savegamefilesinfo" in Resources; ReadValue falls
			// back to the given default when a key is missing.
			TextAsset asset = Resources.Load("savegamefilesinfo") as TextAsset;
			iniParser.Open(asset);
			savegame_slot_id = iniParser.ReadValue(SAVEGAME_SLOT_ID_SECTION, SAVEGAME_SLOT_ID_KEY, 0);			
			savegame_slot_1_label = iniParser.ReadValue(SAVEGAME_SLOT_SECTION, SAVEGAME_SLOT_1_LABEL_KEY, string.Empty);
			savegame_slot_2_label = iniParser.ReadValue(SAVEGAME_SLOT_SECTION, SAVEGAME_SLOT_2_LABEL_KEY, string.Empty);
			savegame_slot_3_label = iniParser.ReadValue(SAVEGAME_SLOT_SECTION, SAVEGAME_SLOT_3_LABEL_KEY, string.Empty);
			// Goes through the property, not the field, so TipController.IsShowTips is updated
			// too.
			TipsEnable = iniParser.ReadValue(OTHER_SETTINGS_KEY, TIPS_ENABLE_KEY, true);
			iniParser.Close();
			#endregion

			// Saves the loaded values back and applies resolution, vsync, scaling and audio.
			UpdateGameOptions();
		}
		
		/// <summary>
		/// Writes every PlayerPrefs key and the INI slot and tips values. twitchOffline and the
		/// cheat and start fields are not written.
		/// </summary>
		public void SaveGameOptions()
		{		
			PlayerPrefs.SetString(RESOLUTION_KEY,resolution);
			PlayerPrefs.SetString(FULLSCREEN_KEY, fullscreen);
			PlayerPrefs.SetInt(MUSIC_VOLUME_KEY, musicVolume);
			PlayerPrefs.SetInt(SOUND_VOLUME_KEY, soundVolume);
			PlayerPrefs.SetInt(VOICEOVER_VOLUME_KEY, voiceoverVolume);
			PlayerPrefs.SetString(LANGUAGE_KEY, language);
			PlayerPrefs.SetString(TWITCH_KEY, twitch);
			PlayerPrefs.SetString(TWITCH_OAUTH_KEY, twitchOauth);
			PlayerPrefs.SetString(TWITCH_NICKNAME_KEY, twitchNickname);
			PlayerPrefs.SetString(TWITCH_CHAT_KEY, twitch_chat);
			PlayerPrefs.SetInt(TWITCH_VOTE_DURATION_KEY, twitch_vote_duration);
			PlayerPrefs.SetInt(TWITCH_PAUSE_DURATION_KEY, twitch_pause_duration);


			#region INI
			TextAsset asset = Resources.Load("savegamefilesinfo") as TextAsset;
			iniParser.Open(asset);
			
			iniParser.WriteValue(SAVEGAME_SLOT_ID_SECTION, SAVEGAME_SLOT_ID_KEY, savegame_slot_id);
			iniParser.WriteValue(SAVEGAME_SLOT_SECTION, SAVEGAME_SLOT_1_LABEL_KEY, savegame_slot_1_label);
			iniParser.WriteValue(SAVEGAME_SLOT_SECTION, SAVEGAME_SLOT_2_LABEL_KEY, savegame_slot_2_label);
			iniParser.WriteValue(SAVEGAME_SLOT_SECTION, SAVEGAME_SLOT_3_LABEL_KEY, savegame_slot_3_label);
			iniParser.WriteValue(OTHER_SETTINGS_KEY, TIPS_ENABLE_KEY, TipsEnable);

			iniParser.Close();
			#endregion
						
			PlayerPrefs.SetString(SCALING, scaling);
			PlayerPrefs.SetString(VSYNC, vsync);
		}
		
		/// <summary>
		/// Call this after changing fields, because it both saves them and applies them. It saves
		/// first, then sets the resolution, vsync and scaling, and refreshes audio last.
		/// </summary>
		public void UpdateGameOptions()
		{
			SaveGameOptions();
				
			// "1920x1080" with fullscreen "yes" becomes SetResolution(1920, 1080, true).
			Screen.SetResolution(ParseScreenWidth(),ParseScreenHeights(),ParseFullscreen());

			QualitySettings.vSyncCount = vsync.Equals("yes") ? 1 : 0;
			ResolutionController.IsScalling = scaling.Equals("stretch_to_fit");

			AudioController.Instance.ChangeAudioVolume();
		}

		/// <summary>
		/// The setter also sets TipController.IsShowTips, so the tip display follows this flag.
		/// </summary>
		public bool TipsEnable
		{
			get
			{
				return tipsEnable;
			}
			set
			{
				tipsEnable = value;
				TipController.IsShowTips = value;
			}
		}
		
		private int ParseScreenWidth()
		{
			string[] size_arr = resolution.Split('x');
			return int.Parse(size_arr[0]);			
		}
		
		private int ParseScreenHeights()
		{
			string[] size_arr = resolution.Split('x');
			return int.Parse(size_arr[1]);			
		}
		
		/// <summary>
		/// Only "yes" and "YES" match; "Yes" returns false.
		/// </summary>
		private bool ParseFullscreen()
		{
			if (fullscreen.Equals("yes")||fullscreen.Equals("YES"))
			{
				return true;
			}
			
			return false;
		}
		
		private string GetLanguageFromPlatformOrOptions()
		{
			if (language.Equals("platform"))
			{
				return GetLanguageFromPlatform();
			}
			return language;
		}
		
		/// <summary>
		/// Returns "en" whatever the platform.
		/// </summary>
		private string GetLanguageFromPlatform()
		{ 
			return "en";
		}
		
		/// <summary>
		/// Works one way only: when the window is fullscreen but the option is off, the option
		/// becomes "yes" and is saved and applied; a windowed screen is left as it is.
		/// </summary>
		public void CheckFullscreen()
		{
			if (Screen.fullScreen)
			{
				if (!ParseFullscreen())
				{
					Fullscreen = "yes";
					UpdateGameOptions();
				}
			}
		}
		
		/// <summary>
		/// Cycles 1, 2, 3, 1…: 3 wraps to 0 and then increments to 1, 0 gives 1, 1 gives 2. It
		/// saves at once, so the next call continues from the stored id.
		/// </summary>
		public int RetrieveAndIncrementSaveSlotId()
		{
			if (savegame_slot_id == 3)
			{
				savegame_slot_id = 0;
			}
			savegame_slot_id += 1;
			int temp_slot_id = savegame_slot_id;
			
			SaveGameOptions();
			
			return temp_slot_id;
		}
		
		/// <summary>
		/// Returns the id handed out last, not MAX_SAVEGAME_SLOT.
		/// </summary>
		public int GetMaxSaveSlotId()
		{
			return savegame_slot_id;
		}
		
		/// <summary>
		/// Changes only the field; it is stored on the next SaveGameOptions.
		/// </summary>
		public void ResetSaveGameSlotCount()
		{
			savegame_slot_id = 0;
		}
		
		/// <summary>
		/// Acts only while the id is 0. With current_count 2 the id becomes 2; a nonzero id, or a
		/// count of 0 or less, leaves it unchanged.
		/// </summary>
		public void CheckCorrectSaveGameSlotCount(int current_count)
		{
			if (savegame_slot_id != 0)
			{
				return;
			}
			
			if (savegame_slot_id<current_count)
			{
				savegame_slot_id = current_count;
			}
		}

		/// <summary>
		/// Ids outside 1 to 3 change no label, but the options are still saved.
		/// </summary>
		public void SetSlotNameEmpty(int id, string value)
		{
			if (id == 1)
			{
				savegame_slot_1_label = value;
			}

			if (id == 2)
			{
				savegame_slot_2_label = value;
			}

			if (id == 3)
			{
				savegame_slot_3_label = value;
			}
			SaveGameOptions();
		}

		/// <summary>
		/// Takes the slot id and label from the current player data and stores the label in the
		/// matching field, then saves.
		/// </summary>
		public void UpdateSaveSlotLabel()
		{
			int id = PlayerDataController.GetPlayerData().SlotId;
			string label = PlayerDataController.GetPlayerData().GetSaveSlotLabel();
			
			if (id == 1)
			{
				savegame_slot_1_label = label;
			}
			
			if (id == 2)
			{
				savegame_slot_2_label = label;
			}
			
			if (id == 3)
			{
				savegame_slot_3_label = label;
			}
			SaveGameOptions();
		}
		
		/// <summary>
		/// Returns an empty string for any id outside 1 to 3.
		/// </summary>
		public string GetSaveSlotLabelById(int slotId)
		{
			if (slotId == 1)
			{
				return savegame_slot_1_label;
			}
			
			if (slotId == 2)
			{
				return savegame_slot_2_label;
			}
			
			if (slotId == 3)
			{
				return savegame_slot_3_label;
			}
			return string.Empty;
		}
		
	}
}
