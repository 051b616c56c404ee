using System.Net;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as a player plays it: a working folder of its own, the web stand-in serving a
/// folder that the test lays out (HttpClient.DefaultProxy points at it), and the host fed a command script.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string Web, Work;
    readonly StringWriter requests = new StringWriter();
    readonly WebServer server;
    readonly string previousDirectory = Directory.GetCurrentDirectory();
    public string Requests { get { lock (requests) return requests.ToString(); } }

    public Play()
    {
        var root = Directory.CreateTempSubdirectory("pinball").FullName;
        Web = Path.Combine(root, "web");
        Work = Path.Combine(root, "work");
        Directory.CreateDirectory(Web);
        Directory.CreateDirectory(Work);
        Directory.SetCurrentDirectory(Work);
        server = new WebServer(Web, 0, requests);
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Port);
        Engine.Reset();
        // A new run of the game starts with the statics as the game's classes declare them.
        GUIAbout.unlocked = false; GUIAbout.koins = 0; GUIAbout.macappstore = null;
        GUISettingss.volumeFX = 1f; GUISettingss.volumeBG = 0.5f; GUISettingss.selectionPlayers = 0; GUISettingss.selectionTable = 0;
        GUISettingss.muteSound = false; GUISettingss.dynamicCamera = false; GUISettingss.bigWindow = false; GUISettingss.topCamera = true;
        GUISettingss.fasterBall = false; GUISettingss.ballTrail = false; GUISettingss.showInstructions = true;
        GUIScores.selectionList = 0; ScoreScript.points = 0; ScoreScript.posted = false; FastControl.allowthru = false;
        Serve("www.quabetix.com/MacPinball/downloads/version.txt", "7.6.0.0");
        Serve("www.quabetix.com/MacPinball/downloads/mayorversion.txt", "5");
    }

    public void Serve(string path, string text) => Serve(path, System.Text.Encoding.UTF8.GetBytes(text));

    public void Serve(string path, byte[] bytes)
    {
        var file = Path.Combine(Web, path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, bytes);
    }

    /// <summary>No server answers: every request fails as it does offline.</summary>
    public void Offline() => server.Stop();

    /// <summary>Runs the host from the scene on these commands, one a line; gives what it printed.</summary>
    public string Run(string commands, string scene = "Intro")
    {
        var output = new StringWriter();
        // A game that freezes fails the test instead of hanging the run.
        Assert.True(Task.Run(() => Host.Run(new StringReader(commands), output, scene)).Wait(TimeSpan.FromMinutes(1)), "the game froze");
        return output.ToString();
    }

    public static GameObject Object(string name) => Engine.Objects.First(o => o.name == name);

    public void Dispose()
    {
        server.Stop();
        Directory.SetCurrentDirectory(previousDirectory);
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
    }
}
