// The start: plays the Unity player's part. It builds the named scene's "EnterPoint" object with
// that scene's enter-point component, lets the engine stand-in run the frames, follows
// SceneManager.LoadScene, and reads typed commands so that a person can drive the menus.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    // Scene name -> enter-point component, as each scene's "EnterPoint" object holds it.
    public static readonly Dictionary<string, string> Scenes = new Dictionary<string, string>
    {
        { "MainMenu", "Assets.Scripts.Core.EnterPointMainMenu" },
        { "WorldMapRes", "Assets.Scripts.Core.EnterPointWorldMap" },
        { "Workshop", "EnterPointWorskshop" },
        { "Workshop1", "EnterPointWorskshop" },
        { "WinTest", "EnterPointWinScreen" },
        { "DiscoBallTest", "EnterPoinDiscoBall" },
        { "test2", "EnterPoint" },
    };

    // The other objects that a scene holds and no game code creates: scene name -> (object, component).
    public static readonly Dictionary<string, string[]> SceneObjects = new Dictionary<string, string[]>
    {
        { "MainMenu", new[] { "AchievementController", "Assets.Scripts.Controllers.Game.AchievementController.AchievementController" } },
    };

    // What a scene does not hold that a placeholder would grow when asked: scene name -> paths. The editor's
    // launcher has no "Starting party" banner and no party summary (the party room's has both):
    // WorkshopLevelLauncher.ExitPlayMode hides the launcher where it has the banner, and the summary
    // shows the chosen party's theme, which the editor has not.
    public static readonly Dictionary<string, string[]> SceneAbsent = new Dictionary<string, string[]>
    {
        { "Workshop", new[] { "AssetRoot/Gui/NguiRoot/Launcher/DragContent/StartingParty", "AssetRoot/Gui/NguiRoot/Launcher/DragContent/PartyData" } },
    };

    static readonly Assembly Game = typeof(Localisator).Assembly;

    public static Type EnterPointType(string scene)
    {
        string name;
        if (!Scenes.TryGetValue(scene, out name)) return null;
        return Game.GetTypes().FirstOrDefault(t => t.FullName == name || t.Name == name);
    }

    // Builds a scene: the "EnterPoint" object with the scene's enter-point component.
    public static void BuildScene(string scene)
    {
        Type t = EnterPointType(scene);
        if (t == null)
        {
            Console.WriteLine(Scenes.ContainsKey(scene)
                ? "scene " + scene + ": its enter point " + Scenes[scene] + " is not in the build yet"
                : "scene " + scene + ": unknown (known: " + string.Join(", ", Scenes.Keys) + ")");
            return;
        }
        Console.WriteLine("scene " + scene + ": EnterPoint with " + t.Name);
        string[] other;
        if (SceneObjects.TryGetValue(scene, out other))
            new GameObject(other[0]).AddComponent(Game.GetType(other[1]));
        if (SceneAbsent.TryGetValue(scene, out other)) EngineLoop.Absent.UnionWith(other);
        new GameObject("EnterPoint").AddComponent(t);
    }

    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "MainMenu";
        // The game's server is the stand-in on this machine's loopback; the game reads its
        // address from GAME_SERVER_URL.
        var server = new GameServer.GameServerStandIn();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Start());
        EngineLoop.SceneNames.AddRange(Scenes.Keys);
        EngineLoop.SceneBuilder = BuildScene;
        EngineLoop.LoadScene(scene);
        EngineLoop.RunFrames(1);
        Console.WriteLine("commands: frames N, click NAME, type NAME TEXT, key KEYCODE, show, scene NAME, quit");
        string line;
        while (!EngineLoop.QuitRequested && (line = Prompt()) != null)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, 2);
            string arg = w.Length > 1 ? w[1].Trim() : "";
            try
            {
                switch (w[0])
                {
                    case "": break;
                    case "quit": return 0;
                    case "frames": EngineLoop.RunFrames(arg == "" ? 1 : int.Parse(arg)); break;
                    case "show": Console.Write(Show()); break;
                    case "scene": SceneManager.LoadScene(arg); EngineLoop.RunFrames(1); break;
                    case "key":
                        KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
                        Input.SetKey(k, true); EngineLoop.RunFrame(); Input.SetKey(k, false); EngineLoop.RunFrame();
                        break;
                    case "click":
                        GameObject go = Find(arg);
                        if (go == null) { Console.WriteLine("no active object named " + arg); break; }
                        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                        EngineLoop.RunFrames(2);
                        break;
                    case "type":
                        string[] pt = arg.Split(new[] { ' ' }, 2);
                        GameObject field = Find(pt[0]);
                        UIInput input = field == null ? null : field.GetComponent<UIInput>();
                        if (input == null) { Console.WriteLine("no active input named " + pt[0]); break; }
                        input.value = pt.Length > 1 ? pt[1] : "";
                        EngineLoop.RunFrames(2);
                        break;
                    default: Console.WriteLine("unknown command " + w[0]); break;
                }
            }
            catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
        }
        return 0;
    }

    // The active object of that name, or whose path ends with NAME when it holds '/'.
    static GameObject Find(string name)
    {
        return EngineLoop.AllObjects.FirstOrDefault(o => o != null && o.activeInHierarchy && ("/" + PathOf(o.transform)).EndsWith("/" + name));
    }

    static string Prompt()
    {
        Console.Write("> ");
        return Console.ReadLine();
    }

    // The active objects, indented by depth, with the text their labels show.
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (GameObject root in EngineLoop.AllObjects.Where(o => o != null && o.transform.parent == null && o.activeInHierarchy))
            Show(root.transform, 0, sb);
        return sb.ToString();
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    // A window that NGUI has faded out (its panel's alpha at 0) is not on the screen.
    static bool Hidden(Transform t)
    {
        Component panel = t.GetComponents<Component>().FirstOrDefault(c => c != null && c.GetType().Name == "UIPanel");
        PropertyInfo alpha = panel == null ? null : panel.GetType().GetProperty("alpha", typeof(float));
        return alpha != null && (float)alpha.GetValue(panel) <= 0f;
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf || Hidden(t)) return;
        sb.Append(' ', depth * 2).Append(t.name);
        foreach (Component c in t.GetComponents<Component>())
        {
            PropertyInfo p = c == null ? null : c.GetType().GetProperty("text", typeof(string));
            string text = p == null ? null : p.GetValue(c) as string;
            if (!string.IsNullOrEmpty(text)) sb.Append(" \"").Append(text.Replace("\n", " ")).Append('"');
        }
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1, sb);
    }
}
