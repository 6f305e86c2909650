using System.Collections.Generic;

namespace Assets.Scripts.Controllers.Game.AchievementController
{
    /// <summary>
    /// The distinct themes, persons and character quests the player has collected; each Add
    /// answers true only the first time an id is seen, so achievements count each once.
    /// </summary>
    public class UserStats
    {
        private static readonly UserStats _instance = new UserStats();

        public static UserStats Instance
        {
            get { return _instance; }
        }

        private readonly HashSet<int> _themes = new HashSet<int>();
        private readonly HashSet<int> _persons = new HashSet<int>();
        private readonly HashSet<string> _arcusQuests = new HashSet<string>();
        private readonly HashSet<string> _keyfQuests = new HashSet<string>();
        private readonly HashSet<string> _marenaQuests = new HashSet<string>();
        private readonly HashSet<string> _marenaSethQuests = new HashSet<string>();
        private readonly HashSet<string> _prisQuests = new HashSet<string>();

        public bool AddThemeForUnique(int id) { return _themes.Add(id); }
        public bool AddPersonForUnique(int id) { return _persons.Add(id); }
        public bool AddArcusUniqueQuest(string id) { return _arcusQuests.Add(id); }
        public bool AddKeyfUniqueQuest(string id) { return _keyfQuests.Add(id); }
        public bool AddMarenaUniqueQuest(string id) { return _marenaQuests.Add(id); }
        public bool AddMarenaSethUniqueQuest(string id) { return _marenaSethQuests.Add(id); }
        public bool AddPrisUniqueQuest(string id) { return _prisQuests.Add(id); }

        /// <summary>
        /// Marena's eye counter shares its count with Keyf's quests: a Marena quest moves it only
        /// once a Keyf quest has been done too.
        /// </summary>
        public bool CheckMarenaEye()
        {
            return _marenaQuests.Count > 0 && _keyfQuests.Count > 0;
        }
    }
}
