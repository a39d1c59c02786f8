using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's levels from a fresh save folder and fresh static slots, with
/// the log captured.
/// </summary>
public abstract class GameTest : IDisposable {

    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest() {
        Host.Reset();
        PlayGamesPlatform.Reset();
        StPlayer.slot0 = new Slot0();
        StPlayer.slot1 = new Slot1();
        StPlayer.slot3 = new Slot3();
        StPlayer.nos = 100;
        StGoogleMulti.isLogged = false;
        StGoogleMulti.isInRoom = false;
        StGoogleMulti.myNetworkOrder = 0;
        StGoogleMulti.participants.Clear();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "drift-tests", Guid.NewGuid().ToString("N"));
        Console.SetOut(log);
        Scenes.Register();
        Scenes.Start();
    }

    public void Dispose() {
        Console.SetOut(console);
    }

    protected static string Text(string name) {
        return Commands.Find(name).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// An offline drift race, past its warm-up.
    /// </summary>
    protected static void StartRace() {
        Run("click OfflineDrift", "click Ready");
        Host.Wait(7);
    }

    protected static void Run(params string[] commands) {
        foreach (string command in commands) {
            Commands.Run(command);
        }
    }
}
