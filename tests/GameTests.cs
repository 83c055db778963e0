using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the example does, from a clean save, and drives it with typed commands.</summary>
public class GameTests : IDisposable
{
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Host.Start();
    }

    // Any exception a script threw during the test fails it.
    public void Dispose() => Assert.Equal(0, Engine.Errors);

    /// <summary>Runs the commands and returns what the game wrote meanwhile.</summary>
    static string Run(params string[] lines)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { foreach (string line in lines) Host.Do(line); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    static bool Active(string name) => Host.Find(name).activeInHierarchy;

    [Fact]
    public void TimerLabelReadsMinutesSecondsHundredths()
    {
        Run("click MenuMgr.Play", "click MenuMgr.Levels", "click MenuMgr.PlayLevel1");
        Assert.Equal("01:15:42", LevelMGr.instance.timer_label(75.42f));
    }

    [Fact]
    public void DriftScoresASlideButNotStraightDrivingOrStanding()
    {
        Run("click MenuMgr.Play", "click MenuMgr.Levels", "click MenuMgr.PlayLevel1", "frames 30", "drive 60 0 20");
        Assert.Equal(0, DriftManager.instance.totalDriftScore);
        Run("drive 60 10 10");
        Assert.True(DriftManager.instance.totalDriftScore > 500);
    }
}
