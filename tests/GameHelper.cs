using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

// Starts the game as the program does: in this process through the host's scenes, or as processes
// (the host and the game server stand-in on a free loopback port).
static class GameHelper
{
    public static string TempDir(string name)
    {
        string dir = Path.Combine(Path.GetTempPath(), "aceofsky-" + name + "-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>A Resources folder whose GameServer setting points at the port.</summary>
    public static string ServerSetting(string dir, int port)
    {
        string resources = Path.Combine(dir, "Resources");
        Directory.CreateDirectory(Path.Combine(resources, "Settings"));
        File.WriteAllText(Path.Combine(resources, "Settings", "GameServer.txt"), "http://127.0.0.1:" + port + "/");
        return resources;
    }

    /// <summary>The game server's port for the games in this process (Resources keeps the setting it read first):
    /// no server answers there unless a test starts one.</summary>
    public static readonly int InProcessPort = FreePort();

    /// <summary>In this process: from the logo to the lobby, logging in to the game server at InProcessPort.</summary>
    public static void StartToLobby(string dir)
    {
        Application.persistentDataPath = dir;
        PlayerPrefs.FilePath = Path.Combine(dir, "prefs.json");
        Resources.Folders.Insert(0, ServerSetting(dir, InProcessPort));
        Scenes.Register();
        Time.timeScale = 1f;
        // what a new start of the program has: no popup waiting, nobody signed in, no invites counted
        WaitPopup.state = WaitPopup.STATE.None;
        MainUIMgr.state = MainUIMgr.STATE.Main;
        Facebook.Unity.FB.LogOut();
        PrefsMgr._InviteCnt = 0;
        PrefsMgr._InviteFirend.Clear();
        DifficultyBtn.DifficultyLevel = 0;
        MainUIMgr.isTutorial = false;
        TableMgr.LastSelMission = -1;
        if (TagMgr.NetworkMgr != null) UnityEngine.Object.Destroy(TagMgr.NetworkMgr.gameObject);
        TagMgr.NetworkMgr = null;
        Engine.StartScene("LogoUIScene");
        FramesUntilScene("MainUIScene");
        Resources.Folders.RemoveAt(0);
    }

    public static void FramesUntilScene(string scene)
    {
        for (int i = 0; i < 3000 && Application.loadedLevelName != scene; i++) Frames(1);
        Frames(2);
    }

    /// <summary>Frames at the host's pace (1/30 s of real time each): the game's network time-outs count frames,
    /// and a game server answers in real time.</summary>
    public static bool Paced;

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Frame(1f / 30f);
            System.Threading.Thread.Sleep(Paced ? 33 : 1);
        }
    }

    /// <summary>Press and release a key, a frame each (as the host's key command).</summary>
    public static void Key(KeyCode key) { Hold(key, 1); }

    /// <summary>Hold a key down for some frames, then release it for a frame.</summary>
    public static void Hold(KeyCode key, int frames)
    {
        Input.PressKey(key);
        Frames(frames);
        Input.ReleaseKey(key);
        Frames(1);
    }

    /// <summary>A tap on a button that shows (send BUTTON OnClick in the host).</summary>
    public static void Tap(GameObject button)
    {
        Xunit.Assert.True(button.activeInHierarchy);
        button.SendMessage("OnClick");
        Frames(2);
    }

    /// <summary>The game server stand-in on InProcessPort while run runs, at the host's pace.</summary>
    public static void WithInProcessServer(string dir, Action run)
    {
        using (Process server = StartServer(dir, InProcessPort))
        {
            try
            {
                Paced = true;
                run();
            }
            finally
            {
                Paced = false;
                server.Kill();
            }
        }
    }

    /// <summary>The newest popup of the scene (the game's UI, or else the lobby's).</summary>
    public static Popup LastPopup()
    {
        Transform anchor = TagMgr.GameUIMgr != null ? TagMgr.GameUIMgr.Anchor : TagMgr.MainUIMgr.Anchor;
        return anchor.GetChild(anchor.childCount - 1).GetComponent<Popup>();
    }

    public static string PopupText() { return LastPopup().text.text; }

    /// <summary>The player's data as the encrypted save on the device holds it (as a restart reads it).</summary>
    public static Constant Reloaded()
    {
        Constant.Instance.SetNewUser();
        TableMgr.LoadForDecrypt(true);
        return Constant.Instance;
    }

    /// <summary>A player who has chosen a camp before: the camp choice is closed and the hangar shows the camp.</summary>
    public static void HasCamp(int group)
    {
        Constant.Instance.userGroup = group;
        TagMgr.CampChoice.Back();
        TagMgr.MainPivot.ReSet();
        Frames(1);
    }

    /// <summary>In this process: a player of the Allies starts the first mission of an episode and touches the
    /// screen; the battle runs when this returns.</summary>
    public static void StartMission(string dir, int episode, Action inLobby = null)
    {
        StartToLobby(dir);
        HasCamp(1);
        if (inLobby != null) inLobby();
        TagMgr.MainUIMgr.Main_GoMissionEp();
        TagMgr.MainUIMgr.GetComponentsInChildren<EpisodeOnClick>(true)[episode].SendMessage("OnClick");
        Frames(2);
        TagMgr.MainUIMgr.MissionInfo_StartMission();
        FramesUntilScene(LoadingMgr.SCENE_GAME);
        Key(KeyCode.Return);
        Frames(40);
    }

    public static Process StartServer(string dir, int port)
    {
        Process server = Start("GameServer.dll", "--port " + port + " --users " + Path.Combine(dir, "users.json"));
        if (!server.StandardOutput.ReadLine().StartsWith("game server on")) throw new InvalidOperationException("the game server did not start");
        System.Threading.Tasks.Task.Run(() => server.StandardOutput.ReadToEnd());   // its log must not fill the pipe
        return server;
    }

    /// <summary>Runs the game with the commands and returns what it printed.</summary>
    public static string RunGame(string dir, string resources, string commands)
    {
        using (Process game = Start("AceOfSky.dll", "--data " + Path.Combine(dir, "data") + " --resources " + resources))
        {
            game.StandardInput.Write(commands);
            game.StandardInput.Close();
            string output = game.StandardOutput.ReadToEnd();
            if (!game.WaitForExit(60000)) game.Kill();
            return output;
        }
    }

    static Process Start(string dll, string args)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, dll) + " " + args)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
            StandardOutputEncoding = System.Text.Encoding.UTF8,
        };
        return Process.Start(info);
    }
}
