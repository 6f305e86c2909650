/*
 * Reports unhandled exceptions to the game server. A lazily created singleton persists across
 * scenes and hooks Unity's log callback. For each distinct stack trace it builds a text report
 * with the Steam player id, a profile link, the client version from the "version" text asset, and
 * the message and trace. Reports are capped at ten per session.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ErrorReporting : MonoBehaviour
{
    int counter = 0;
    public ulong SteamPlayerId;
    public string Version;

    static ErrorReporting s_instance = null;

    /// <summary>
    /// The first access creates a GameObject with this component, and Unity runs Awake during
    /// AddComponent.
    /// </summary>
    public static ErrorReporting Instance {
        get {
            if (s_instance == null) {
                GameObject obj = new GameObject("ErrorReporting");
                s_instance = obj.AddComponent<ErrorReporting>();
            }
            return s_instance;
        }
    }

    public static bool Initialized {
        get {
            return Instance.m_bInitialized;
        }
    }

    /// <summary>
    /// Keyed by stack trace, so an exception that repeats from the same place is reported only
    /// once.
    /// </summary>
    private Dictionary<string, string> sendErrorList = new Dictionary<string, string>();

    bool m_bInitialized = false;

    void Awake()
    {
        Application.RegisterLogCallback(HandleException);
        DontDestroyOnLoad(gameObject);


        m_bInitialized = true;

        var txt = Resources.Load<TextAsset>("version");

        // Reads the bundled "version" text resource; the report includes it as the client version.
        Version = txt.text;

    }

    void HandleException(string message, string stackTrace, LogType type)
    {
        if(type != LogType.Exception)
            return;

        // Example: if the same exception is thrown twice with the same trace, the second call is
        // ignored. After ten distinct reports, counter blocks any further reports.
        if(!sendErrorList.ContainsKey(stackTrace) && counter < 10){
            sendErrorList.Add(stackTrace, message);
            var str = string.Empty;

            str += "Player id " + SteamPlayerId + "\n";
            str += "Steam profile http://steamcommunity.com/profiles/" + SteamPlayerId + "\n";

            str += "Client version " + Version + "\n";

            str += message + stackTrace;
            SendMessage(str);
            counter++;
        }
    }

    private void SendMessage(string message)
    {
        // Failures while sending are swallowed, so an error in reporting does not escape from
        // inside Unity's log callback.
        try
        {
            App.Server.ServerRequest.SendError(message);
        }
        catch (Exception)
        {

        }
    }
}
