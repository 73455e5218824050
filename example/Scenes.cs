using System;
using System.Collections.Generic;
using System.Reflection;
using Framework;
using Game.Sdk;
using Game.Sockets;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes as the start program fills them: Unity would load them from the build; here each
/// scene gets the game's own scripts it holds, on objects named and placed as the code looks them
/// up, with the inspector values the scripts read. Nothing else of a scene (art, layout) is made.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Build index to scene name; index 0 is the first scene.
    /// </summary>
    public static readonly string[] Build = { "GameLogin", "GameStart" };

    /// <summary>
    /// Marks the method that fills a scene; each part of the game keeps its scenes in its own file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SceneAttribute : Attribute
    {
        public readonly string Name;
        public SceneAttribute(string name) { Name = name; }
    }

    static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>();

    static bool sdkStarted;

    static Scenes()
    {
        foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
        {
            SceneAttribute a = m.GetCustomAttribute<SceneAttribute>();
            if (a != null)
            {
                Table.Add(a.Name, (Action)Delegate.CreateDelegate(typeof(Action), m));
            }
        }
    }

    /// <summary>
    /// What Unity does at start: the engine is told how to fill each scene, then the first scene
    /// is loaded. The client's first request goes to 127.0.0.1:10080 (the code's "evvonex" mode).
    /// </summary>
    public static void Start()
    {
        GameVersion.strEMode = "evvonex";
        EngineHost.BuildScenes.Clear();
        EngineHost.BuildScenes.AddRange(Build);
        EngineHost.SceneLoading = Fill;
        EngineHost.PrefabMade = Prefabs.Made;
        EngineHost.SheetSprites = Prefabs.Sheet;
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        EngineHost.Step();
    }

    public static void Fill(string scene)
    {
        Action fill;
        if (Table.TryGetValue(scene, out fill))
        {
            fill();
        }
        else
        {
            Debug.LogWarning("The start program has no scripts for scene " + scene);
        }
    }

    /// <summary>
    /// Server discovery, version check, notice and sign-in.
    /// </summary>
    [Scene("GameLogin")]
    static void GameLogin()
    {
        // The persistent root: UI layers, the request loop, server time, sounds, the back key.
        GameObject root = new GameObject("GameObjectDont");
        root.AddComponent<HttpLoop>();
        Host.Set(root.AddComponent<ServerTime>(), "_text", Host.Make("ServerTime", root.transform).AddComponent<Text>());
        root.AddComponent<PlaySounds>();
        GameObject dialog = Host.Make("ExitDialog", root.transform);
        Host.Make("OK", dialog.transform).AddComponent<Button>();
        Host.Make("Cancel", dialog.transform).AddComponent<Button>();
        dialog.SetActive(false);
        Host.Set(root.AddComponent<AndroidBackButtonController>(), "_dialog", dialog);
        root.AddComponent<GameObjectDont>();
        // what the code asks to show by name (InitCreat: the loading mark, the lottery's egg...)
        root.AddComponent<Game.Tool.HttpInitCreat>();

        // The native bridges; SDKBridge renames its object "sdkBridge" for the native callbacks.
        GameObject bridge = new GameObject("AppBridge");
        bridge.AddComponent<AppBridge>();
        bridge.AddComponent<SdkManage>();
        bridge.AddComponent<SDKBridge>();

        // BackGround: 0 login/register frame, 2..4 version and notice widgets, 3 the start button.
        GameObject background = Host.Make("Canvas/BackGround");
        GameObject frames = Host.Make("LoginRegist", background.transform);
        GameObject login = LoginFrame("LoginFrame", frames.transform, "Login");
        GameObject regist = LoginFrame("RegistFrame", frames.transform, "Regist");
        Host.Make("Back", regist.transform).AddComponent<Button>().onClick.AddListener(regist.transform.Find("Regist").GetComponent<NewRegist>().GoToLoginFrame);
        Host.Make("Key", regist.transform).AddComponent<InputField>();
        NewRegist loginRegist = login.transform.Find("Login").GetComponent<NewRegist>();
        Host.Make("GoRegist", login.transform).AddComponent<Button>().onClick.AddListener(loginRegist.GoToRegistFrame);
        login.transform.Find("Login").gameObject.AddComponent<NewLogin>();
        foreach (NewRegist r in new[] { loginRegist, regist.transform.Find("Regist").GetComponent<NewRegist>() })
        {
            r.LoginFrame = login;
            r.RegistFrame = regist;
        }
        regist.SetActive(false);
        frames.SetActive(false);
        Host.Make("Title", background.transform).AddComponent<Text>();
        Host.Make("Version", background.transform).AddComponent<Text>();
        GameObject start = Host.Make("StartGame", background.transform);
        start.AddComponent<Button>();
        start.AddComponent<NonDrawingGraphic>();
        Host.Make("Account", start.transform);
        Host.Make("Seat", start.transform);
        Host.Make("UserCenter", start.transform).AddComponent<Button>();
        Host.Make("Loading", background.transform).AddComponent<Text>();

        new GameObject("HttpServerIp").AddComponent<HttpServerIp>();

        // The device's SDK reports that it started, as it does on a phone, once per run.
        if (!sdkStarted)
        {
            sdkStarted = true;
            bridge.SendMessage("OnAppMsg", "SDKInit:0,0");
        }
    }

    /// <summary>
    /// A login or register frame as NewRegist reads it: inputs at siblings 0, 1, 2 (and 5 where
    /// it registers), then the button that holds NewRegist.
    /// </summary>
    static GameObject LoginFrame(string name, Transform parent, string button)
    {
        GameObject frame = Host.Make(name, parent);
        Host.Make("Account", frame.transform).AddComponent<InputField>();
        Host.Make("Password", frame.transform).AddComponent<InputField>();
        Host.Make("Confirm", frame.transform).AddComponent<InputField>();
        GameObject go = Host.Make(button, frame.transform);
        NewRegist r = go.AddComponent<NewRegist>();
        go.AddComponent<Button>().onClick.AddListener(button == "Login" ? (UnityEngine.Events.UnityAction)r.Login : r.Regist);
        return frame;
    }
}
