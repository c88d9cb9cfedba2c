using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test starts the player afresh with the example's build list, and fails on any error the
// scripts logged.
public abstract class Play : IDisposable
{
    protected Play()
    {
        Scenes.Register();
        Player.Reset();
    }

    public void Dispose()
    {
        Assert.Empty(Player.Errors);
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Commands.Run(command);
    }

    protected static void Open(int scene)
    {
        Player.LoadScene(scene);
        Player.Frame();
    }

    protected static T Script<T>() where T : Component
    {
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }

    protected static bool Drawn(string kind, string name)
    {
        return Player.LastGUI.Any(r => r.kind == kind && (r.skin == name || r.text == name));
    }

    protected static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
}
