/*
 * Entry component for the game scene. Awake resets the time scale, turns off LogNpc outside the
 * editor, and starts loading party data, passing BrisaZo.Init as the completion callback so it
 * runs once loading finishes.
 */
using UnityEngine;

using Assets.Scripts.Windows.ThemeSelectionWindow.Data;


public class EnterPoint : MonoBehaviour
{
    private bool _needRescan = true;

    public Vector2 ScreenOverride = new Vector2(1280f, 720f);
    public bool Override = true;

    public Assets.Scripts.Controllers.Game.LevelManager.Levels Level;

    public static bool appIsInit = false;

    public bool Vibration = false;

    public static bool LogNpc = true;

    void Awake()
    {
        Time.timeScale = 1f;
        if (!Application.isEditor)
        {
            LogNpc = false;
        }

        // Loading the party data comes first; BrisaZo.Init runs only in its callback.
        PartyData.Load(() => BrisaZo.Init(), true);

        Debug.Log("____Start ENTERPOIN.cs");
    }
}
