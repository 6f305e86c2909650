// Stand-in for the TwitchIRC client of Twitch's chat server: no connection is made.
using UnityEngine;

public class TwitchIRC : MonoBehaviour
{
    /// <summary>Would connect to the chat server; the stand-in stays offline.</summary>
    public void Init()
    {
        Debug.Log("TwitchIRC: offline, no chat connection");
    }
}
