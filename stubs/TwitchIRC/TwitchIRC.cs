// Stand-in for the TwitchIRC client of Twitch's chat server: no connection is made; a chat message arrives only when something raises messageRecievedEvent.
using System;
using UnityEngine;

public class TwitchIRC : MonoBehaviour
{
    /// <summary>The chat-message event; Invoke raises it, as the client does for each line the server sends.</summary>
    public class MsgEvent
    {
        private Action<string> _listeners;

        public void AddListener(Action<string> listener)
        {
            _listeners += listener;
        }

        public void RemoveListener(Action<string> listener)
        {
            _listeners -= listener;
        }

        public void Invoke(string message)
        {
            if (_listeners != null) _listeners(message);
        }
    }

    public MsgEvent messageRecievedEvent = new MsgEvent();

    /// <summary>Would connect to the chat server; the stand-in stays offline.</summary>
    public void Init()
    {
        Debug.Log("TwitchIRC: offline, no chat connection");
    }
}
