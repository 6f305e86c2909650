/*
 * Keeps one persistent achievement controller alive across scene loads and forwards game events to
 * a StatsAndAchievements component, which does the actual recording. Awake claims the singleton
 * slot and calls Init, which, for the Steam store type and only once the Steam manager is ready,
 * adds and synchronizes a SteamStatsAndAchievements component and starts SteamStats. Every
 * progress method is gated by CanProgressAchievements, so events are dropped until Init has
 * succeeded and save data is loaded. The unique-collection methods first record an id and raise
 * the matching game-state event only when that record call reports true.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game.AchievementController
{
    public class AchievementController : MonoBehaviour
    {
        /// <summary>
        /// Backing field for Instance; set once by the first Awake, and later copies destroy
        /// themselves.
        /// </summary>
        static AchievementController instance;
        /// <summary>
        /// Null until Init succeeds, because the component is added at runtime there.
        /// </summary>
        public StatsAndAchievements statsAndAchievements;

        bool isInitAchievements = false;

        bool isInited = false;

        /// <summary>
        /// Chooses the store branch in Init; only Steam has one, so with GOG isInited stays false
        /// and CanProgressAchievements rejects every call.
        /// </summary>
        public StoreType type;

        public static AchievementController Instance
        {
            get
            {
                return AchievementController.instance;
            }
        }

        public void Awake()
        {
            // A second controller, for example from reloading the scene that holds one, removes
            // its own GameObject so the first stays the only one.
            if (AchievementController.instance != null)
            {
                GameObject.Destroy(this.gameObject);
                return;
            }

            if (isInited == true)
            {
                return;
            }

            AchievementController.instance = this;
            GameObject.DontDestroyOnLoad(this.gameObject);
            this.Init ();
        }

        /// <summary>
        /// The flag is set last, so an early return while Steam is not ready leaves Init free to be
        /// called again later.
        /// </summary>
        public void Init(bool resetStats = false)
        {
            if (isInited == true)
            {
                return;
            }
            if(type == StoreType.Steam)
            {
                if(SteamManager.Initialized == false)
                {
                    return;
                }
                // The component must exist before SynchronizeAchievements and SteamStats init run,
                // since both follow on from it.
                statsAndAchievements = (SteamStatsAndAchievements)this.gameObject.AddComponent(typeof(SteamStatsAndAchievements));
                statsAndAchievements.SynchronizeAchievements();

                SteamStats.Instance.Init();

                isInited = true;
            }
            
        }

        /// <summary>
        /// Not gated like the other methods, so it needs Init to have set statsAndAchievements.
        /// </summary>
        public void ClearAchievements()
        {
            statsAndAchievements.ClearAchievements();
        }

        public void ProcessAchievement(StatsAndAchievements.EClientGameState id)
        {
            if (this.CanProgressAchievements() == false)
            {
                return;
            }
            
            statsAndAchievements.OnGameStateChange(id);
        }

        /// <summary>
        /// Maps an enum member name to the typed overload, e.g. "ArcusSuccess" becomes
        /// EClientGameState.ArcusSuccess; a name that is not a member, including an empty string,
        /// is only logged.
        /// </summary>
        public void ProcessAchievement(string id)
        {
            if (this.CanProgressAchievements() == false)
            {
                return;
            }
            try{
                StatsAndAchievements.EClientGameState achievement = (StatsAndAchievements.EClientGameState) System.Enum.Parse(typeof(StatsAndAchievements.EClientGameState), id);

                ProcessAchievement(achievement);
            }
            catch(ArgumentException)
            {
                Debug.Log("Can't progress achievement due to Enum.Parse Error: " + id);
            }
        }

        /// <summary>
        /// The CollectTheme event fires only when AddThemeForUnique returns true, so a repeated id
        /// does not raise it again.
        /// </summary>
        public void AddThemeForUnique(int id)
        {
            if (this.CanProgressAchievements() == false)
            {
                return;
            }

            if (statsAndAchievements.AddThemeForUnique(id))
            {
                ProcessAchievement(StatsAndAchievements.EClientGameState.CollectTheme);
            }
        }

        public void AddArcusUniqueQuest(string id)
        {
            if (this.CanProgressAchievements() == false)
            {
                return;
            }
            if (statsAndAchievements.AddArcusUniqueQuest(id))
            {
                ProcessAchievement(StatsAndAchievements.EClientGameState.ArcusSuccess);
            }
        }

        public void AddPrisUniqueQuest(string id)
        {
            if (this.CanProgressAchievements() == false)
            {
                return;
            }
            if (statsAndAchievements.AddPrisUniqueQuest(id))
            {
                ProcessAchievement(StatsAndAchievements.EClientGameState.PrisSuccess);
            }
        }

        public void AddMarenaSethUniqueQuest(string id)
        {
            if (this.CanProgressAchievements() == false)
            {
                return;
            }

            if (statsAndAchievements.AddMarenaSethUniqueQuest(id))
            {
                ProcessAchievement(StatsAndAchievements.EClientGameState.MarenaSethSuccess);
            }
        }

        public void AddMarenaUniqueQuest(string id)
        {
            if (this.CanProgressAchievements() == false)
            {
                return;
            }

            // MarenaEyeCounter is checked only after a quest id was newly recorded, and only if
            // CheckMarenaEye returns true.
            if (statsAndAchievements.AddMarenaUniqueQuest(id))
            {
                ProcessAchievement(StatsAndAchievements.EClientGameState.MarenaSuccess);
                if(statsAndAchievements.CheckMarenaEye())
                {
                    ProcessAchievement(StatsAndAchievements.EClientGameState.MarenaEyeCounter);
                }
            }
        }

        public void AddKeyfUniqueQuest(string id)
        {
            if (this.CanProgressAchievements() == false)
            {
                return;
            }
            if (statsAndAchievements.AddKeyfUniqueQuest(id))
            {
                ProcessAchievement(StatsAndAchievements.EClientGameState.MarenaEyeCounter);
            }
        }

        /// <summary>
        /// The person's grade string is parsed into a CalendarDay.ColorE and mapped to a collect
        /// event; e.g. grade "Common" raises CollectGreenPerson and "Velvet" raises
        /// CollectVelvetPerson. A parsed colour with no case here raises nothing.
        /// </summary>
        public void AddPersonForUnique(int id)
        {
            if (this.CanProgressAchievements() == false)
            {
                return;
            }
            if (statsAndAchievements.AddPersonForUnique(id))
            {
                // The grade must be the name of a ColorE member; this Enum.Parse has no catch
                // around it.
                switch((CalendarDay.ColorE)System.Enum.Parse(typeof(CalendarDay.ColorE),Assets.Scripts.Windows.ThemeSelectionWindow.Data.PartyData.GetPersonData(id).grade))
                {
                    case CalendarDay.ColorE.Blue:
                        ProcessAchievement(StatsAndAchievements.EClientGameState.CollectBluePerson);
                        break;
                    case CalendarDay.ColorE.Common:
                        ProcessAchievement(StatsAndAchievements.EClientGameState.CollectGreenPerson);
                        break;
                    case CalendarDay.ColorE.Yellow:
                        ProcessAchievement(StatsAndAchievements.EClientGameState.CollectYellowPerson);
                        break;
                    case CalendarDay.ColorE.Red:
                        ProcessAchievement(StatsAndAchievements.EClientGameState.CollectRedPerson);
                        break;
                    case CalendarDay.ColorE.Velvet:
                        ProcessAchievement(StatsAndAchievements.EClientGameState.CollectVelvetPerson);
                        break;
                }
            }

        }

        public void ProcessAchievement(StatsAndAchievements.EClientGameState id , int value)
        {
            if (this.CanProgressAchievements() == false)
            {
                return;
            }

            statsAndAchievements.OnGameStateChange(id, value);
        }

        /// <summary>
        /// Passes a value of 0 through the valued OnGameStateChange call.
        /// </summary>
        public void ResetAchievement(StatsAndAchievements.EClientGameState id)
        {
            if (this.CanProgressAchievements() == false)
            {
                return;
            }

            statsAndAchievements.OnGameStateChange(id, 0);

        }

        public bool IsInited()
        {
            return isInited;
        }

        /// <summary>
        /// All three must hold: loaded save data, a registered singleton and a successful Init; the
        /// save check runs first and the rest are short-circuited if it fails.
        /// </summary>
        private bool CanProgressAchievements()
        {
            return Scripts.Controllers.Game.SaveGame.SaveGameController.Instance.GetSaveGameData() != null && AchievementController.instance != null && isInited == true;
        }

        public enum StoreType
        {
            Steam,
            GOG
        }
    }
}
