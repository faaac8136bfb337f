using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh through the host, as its README start does, and plays it with
/// the host's typed commands; a script error that Unity would only log fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected Session session;

    protected GameTest() => Restart();

    /// <summary>A fresh start with these ints already saved, as from an earlier play.</summary>
    protected void Restart(params (string key, int value)[] saved)
    {
        Engine.Reset();
        // A new start of the program also begins with the game's statics unset.
        typeof(GameManager).GetField("previousModeLevel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        session = new Session(output);
    }

    protected void Do(params string[] lines) => session.Do(lines);

    protected static int Int(string key) => PlayerPrefs.GetInt(key);

    protected static GameObject Find(string name) => GameObject.Find(name);

    public void Dispose() => Assert.Empty(Engine.errors);
}
