using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the Player, as the README starts it, on a prefs file of its own: typed commands in,
/// what the Player prints out.
/// </summary>
public sealed class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    public readonly string PrefsPath;
    public readonly Session Session;

    public Play(string prefsPath = null)
    {
        PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        // The same draws every run, so that a test does not pass or fail by chance.
        UnityEngine.Random.InitState(1);
        Session = new Session(PrefsPath, output);
        Session.Start();
    }

    /// <summary>Runs the commands, one a line, and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int mark = output.GetStringBuilder().Length;
        foreach (string c in commands.SelectMany(c => c.Split('\n')))
        {
            output.WriteLine("> " + c);
            Session.Execute(c);
        }
        return output.ToString().Substring(mark);
    }

    public string Output { get { return output.ToString(); } }

    /// <summary>From Main through the loading scene to the lobby, with the tutorial marked done.</summary>
    public static Play ToLobby(string prefsPath = null)
    {
        Play p = new Play(prefsPath);
        PlayerPrefs.SetInt("Tutorial", 1);
        p.Run("wait 1.2", "wait 3.1");
        Assert.Equal("Lobby", Engine.ActiveScene);
        return p;
    }

    public static T Get<T>(string objectName) where T : Component
    {
        GameObject go = Engine.SceneObjects().FirstOrDefault(g => g.name == objectName && g.GetComponent<T>() != null);
        Assert.True(go != null, "no " + typeof(T).Name + " on " + objectName);
        return go.GetComponent<T>();
    }

    public static DataManagers.GameData Save { get { return Singleton<DataManagers>.Instance.gameData; } }

    /// <summary>The game data as the save file holds it.</summary>
    public static DataManagers.GameData Saved { get { return PlayerPrefsPro2.GetClass<DataManagers.GameData>("gameData"); } }

    public static string Text(string label) { return Get<UILabel>(label).text; }

    public static bool Shown(string path) { return GameObject.Find(path) != null; }

    public void Dispose()
    {
        Engine.Reset();
        if (File.Exists(PrefsPath)) File.Delete(PrefsPath);
    }
}
