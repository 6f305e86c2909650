// Stand-in for the Steam client (Steamworks): the host-side SteamManager script that starts the API and pumps its callbacks.
using Steamworks;
using UnityEngine;

/// <summary>
/// Made on first use (kept across scenes): Awake starts the Steam API, Update runs its callbacks each frame.
/// </summary>
public class SteamManager : MonoBehaviour
{
    private static SteamManager s_instance;
    private bool m_bInitialized;

    private static SteamManager Instance
    {
        get
        {
            if (s_instance == null) new GameObject("SteamManager").AddComponent<SteamManager>();
            return s_instance;
        }
    }

    public static bool Initialized
    {
        get { return Instance.m_bInitialized; }
    }

    private void Awake()
    {
        if (s_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        s_instance = this;
        DontDestroyOnLoad(gameObject);
        m_bInitialized = SteamAPI.Init();
    }

    private void Update()
    {
        if (m_bInitialized) SteamAPI.RunCallbacks();
    }

    private void OnDestroy()
    {
        if (s_instance != this) return;
        s_instance = null;
        if (m_bInitialized) SteamAPI.Shutdown();
    }
}
