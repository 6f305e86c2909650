using System.Collections.Generic;
using App.Data;

namespace Assets.Scripts.AppData
{
    /// <summary>
    /// Data the running app shares between screens.
    /// </summary>
    public static class AppData
    {
        /// <summary>
        /// The viewers known to the game (Twitch users), as the server last sent them.
        /// </summary>
        public static List<FriendData> UserList = new List<FriendData>();
    }
}
