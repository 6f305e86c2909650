/*
 * Runs a server connection as a per-frame state machine on a static singleton. Init registers
 * Update with FrameCreator, and each frame Update reads the pending action (Connect, Disconect,
 * Reconnect or Update) and starts the matching transition. Connect and Disconnect only move the
 * state to Connecting or Disconecting and call ServerRequest. Connected or Disconected is then set
 * through ChangeConnectionState, which runs and clears the queued one-shot callbacks. Those
 * callbacks set the next action, so a finished connect leads to the Update action.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.FrameManager;
using App.Server;

public class ServerInteractionController
{
    public enum ServerConnectionStateE
    {
        Disconected,
        Disconecting,
        Connected,
        Connecting
    }

    public enum ServerConnectionActionE
    {
        Default,
        Update,
        Connect,
        Disconect,
        Reconnect
    }

    private ServerConnectionActionE connectionAction;
    private ServerConnectionStateE connectionState;
    private List<Action> onConnectAction = new List<Action>();
    private List<Action> onDisconnectAction = new List<Action>();
    private bool isInit;

    public static ServerInteractionController Instance = new ServerInteractionController();

    public static void Init()
    {
        // A second Init returns here, so Update is never registered twice with FrameCreator.
        if (Instance.isInit)
        {
            return;
        }

        Instance.isInit = true;

        FrameCreator.AddNormal(Update, 0f, false);
    }

    public static void Destruct()
    {
        // isInit stays true, so a later Init returns early and does not register Update again.
        FrameCreator.RemoveNormal(Update);
    }

    private static void Update()
    {
        if (!Instance.isInit)
        {
            return;
        }

        if (Instance.connectionAction == ServerConnectionActionE.Connect)
        {
            // The action is cleared first so this branch runs once. The queued callback switches
            // to Update when the state becomes Connected. It is queued even if Connect returns
            // early, and then fires on the next Connected.
            Instance.connectionAction = ServerConnectionActionE.Default;

            SetOnConnectAction(() =>
            {
                ChangeConnectionAction(ServerConnectionActionE.Update);
            });

            Connect();
        }

        if (Instance.connectionAction == ServerConnectionActionE.Disconect)
        {
            Instance.connectionAction = ServerConnectionActionE.Default;

            SetOnDisconnectAction(() =>
                {
                    ChangeConnectionAction(ServerConnectionActionE.Default);
                });

            Disconnect();
        }

        // When connected, this disconnects and then sets the action to Connect, and the Connect
        // branch runs on a later frame. When not connected, the action is not reset. Each frame
        // until a callback changes it adds another on-connect callback, while Connect returns
        // early once the state has left Disconected.
        if (Instance.connectionAction == ServerConnectionActionE.Reconnect)
        {
            if (IsConnected())
            {
                Instance.connectionAction = ServerConnectionActionE.Default;
                SetOnDisconnectAction(() =>
                    {
                        SetOnConnectAction(() =>
                            {
                                ChangeConnectionAction(ServerConnectionActionE.Update);
                            });

                        ChangeConnectionAction(ServerConnectionActionE.Connect);
                    });

                Disconnect();
            }
            else
            {
                SetOnConnectAction(() =>
                    {
                        ChangeConnectionAction(ServerConnectionActionE.Update);
                    });

                Connect();
            }
        }

        // Update is never cleared here, so the user list is refreshed every frame while this
        // action holds.
        if (Instance.connectionAction == ServerConnectionActionE.Update)
        {
            UpdateInfo();
        }
    }
    // TWITCH ------------------------------
    private static void Connect()
    {
        // Connecting only starts from Disconected. In any other state the call does nothing.
        if (Instance.connectionState != ServerConnectionStateE.Disconected)
        {
            return;
        }

        Instance.connectionState = ServerConnectionStateE.Connecting;

        App.Server.ServerRequest.Init();
    }

    private static void Disconnect()
    {
        // Disconnecting only starts from Connected.
        if (Instance.connectionState != ServerConnectionStateE.Connected)
        {
            return;
        }

        Instance.connectionState = ServerConnectionStateE.Disconecting;

        App.Server.ServerRequest.CloseTwitchSession();
    }

    private static void UpdateInfo()
    {
        GameController.Instance.updateUserListController.UpdateUserList();
    }
    // ------------------------------- TWITCH

    public static void ChangeConnectionState(ServerConnectionStateE newState)
    {
        // The state is set before the callbacks run, so they see it. Connecting and Disconecting
        // run no callbacks.
        Instance.connectionState = newState;
        RunActionsOnChangeState();
    }

    public static void ChangeConnectionAction(ServerConnectionActionE newaction)
    {
        Instance.connectionAction = newaction;
    }

    public static void SetOnConnectAction(Action act)
    {
        Instance.onConnectAction.Add(act);
    }

    public static void SetOnDisconnectAction(Action act)
    {
        Instance.onDisconnectAction.Add(act);
    }

    public static bool IsConnected()
    {
        return Instance.connectionState == ServerConnectionStateE.Connected;
    }

    private static void RunActionsOnChangeState()
    {
        if (Instance.connectionState == ServerConnectionStateE.Connected)
        {
            if (Instance.onConnectAction.Count > 0)
            {
                // The callbacks run in the order they were added and are then cleared, so each
                // fires once.
                Instance.onConnectAction.ForEach((e) => e());
                Instance.onConnectAction.Clear();
            }
        }
        else if (Instance.connectionState == ServerConnectionStateE.Disconected)
        {
            if (Instance.onDisconnectAction != null)
            {
                Instance.onDisconnectAction.ForEach((e) => e());
                Instance.onDisconnectAction.Clear();
            }
        }
    }

    public static void Reset()
    {
        // Pending callbacks are dropped without running. isInit and the FrameCreator registration
        // are left as they are.
        Instance.onConnectAction.Clear();
        Instance.onDisconnectAction.Clear();

        Instance.connectionState = ServerConnectionStateE.Disconected;
        Instance.connectionAction = ServerConnectionActionE.Default;
    }
}
