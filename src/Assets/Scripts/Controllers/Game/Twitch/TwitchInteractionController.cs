using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Core.FrameManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game.Twitch
{
    /// <summary>
    /// Runs the Twitch chat votes of a level: while a vote is open each chat user's last "1", "2"
    /// or "3" (or "!1".."!3") counts for that action; when the vote duration of the options is
    /// over the action with most votes wins (none without votes), and after the pause duration the
    /// next vote opens. On after Init, off on levels without the integration and after Destruct.
    /// </summary>
    public class TwitchInteractionController
    {
        public const int ActionsCount = 3;

        private static readonly TwitchInteractionController _instance = new TwitchInteractionController();

        public static TwitchInteractionController Instance
        {
            get { return _instance; }
        }

        private bool _isEnabled;
        private bool _isVoting;
        private float _timeLeft;
        private TwitchIRC _irc;
        // Chat user -> index of the action voted for.
        private readonly Dictionary<string, int> _votes = new Dictionary<string, int>();

        public bool IsVoting { get { return _isEnabled && _isVoting; } }

        /// <summary>
        /// Index of the action that won the last closed vote, -1 when it had no votes.
        /// </summary>
        public int LastWinner { get; private set; }

        public void Init()
        {
            _isEnabled = true;
            _irc = GameController.Instance.twitchIRC;
            _irc.messageRecievedEvent.RemoveListener(OnChatMessage);
            _irc.messageRecievedEvent.AddListener(OnChatMessage);
            FrameCreator.AddNormal(Update);
            OpenVote();
        }

        public void Disable()
        {
            _isEnabled = false;
        }

        public void Destruct()
        {
            _isEnabled = false;
            FrameCreator.RemoveNormal(Update);
            if (_irc != null)
                _irc.messageRecievedEvent.RemoveListener(OnChatMessage);
            _irc = null;
        }

        public int GetVotes(int action)
        {
            return _votes.Values.Count(e => e == action);
        }

        private void OpenVote()
        {
            _votes.Clear();
            _isVoting = true;
            _timeLeft = GameOptionsController.Instance.GetTwitchVoteDurationInt();
        }

        private void CloseVote()
        {
            _isVoting = false;
            LastWinner = -1;
            int best = 0;
            for (int i = 0; i < ActionsCount; i++)
            {
                if (GetVotes(i) > best)
                {
                    best = GetVotes(i);
                    LastWinner = i;
                }
            }
            _timeLeft = GameOptionsController.Instance.GetTwitchPauseDurationInt();
        }

        private void Update()
        {
            if (!_isEnabled)
                return;
            _timeLeft -= Time.deltaTime;
            if (_timeLeft > 0f)
                return;
            if (_isVoting)
                CloseVote();
            else
                OpenVote();
        }

        /// <summary>
        /// A chat line as the server sends it: ":user!user@user.tmi.twitch.tv PRIVMSG #channel :text".
        /// </summary>
        private void OnChatMessage(string line)
        {
            int msg = line.IndexOf(" PRIVMSG #");
            int bang = line.IndexOf('!');
            if (!IsVoting || msg < 0 || bang < 1)
                return;
            int text = line.IndexOf(" :", msg);
            if (text < 0)
                return;
            string vote = line.Substring(text + 2).Trim().TrimStart('!');
            int action;
            if (int.TryParse(vote, out action) && action >= 1 && action <= ActionsCount)
                _votes[line.Substring(1, bang - 1)] = action - 1;
        }
    }
}
