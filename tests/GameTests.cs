/*
 * Drives the game through Host with typed commands (click, slide, key, drive, enter, frames, get),
 * then checks scene objects, saved preferences and what the game printed. xUnit builds a fresh
 * instance per test, so each test begins in the constructor with wiped preferences and a started
 * game, and ends in Dispose with the engine's error count checked. Values a test seeds with
 * PlayerPrefs reach the game only after Restart, which saves them and calls Host.Start again. Game
 * state is read back through the static GuiMGR, MenuMgr, LevelMGr and DriftManager instances.
 */
using System;
using System.IO;
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using State = GuiMGR.MainStates;

// The engine stand-in is one world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the example does, from a clean save, and drives it with typed commands.</summary>
public class GameTests : IDisposable
{
    public GameTests()
    {
        // Clearing and saving before Host.Start keeps any coins, unlocks or settings from an
        // earlier test out of this one.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Host.Start();
    }

    // Any exception a script threw during the test fails it.
    public void Dispose() => Assert.Equal(0, Engine.Errors);

    /// <summary>What the game wrote while the action ran.</summary>
    static string Capture(Action action)
    {
        // Console.Out is put back in finally, so an action that throws still leaves later output
        // going to the real console.
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// The commands run in order and their output comes back as one string.
    /// </summary>
    static string Run(params string[] lines) => Capture(() => Array.ForEach(lines, Host.Do));

    /// <summary>Saves the preferences and starts the game anew, as the next start of the program.</summary>
    static string Restart()
    {
        // Saving first writes the values the test has just set, so the restarted game reads them.
        PlayerPrefs.Save();
        return Capture(Host.Start);
    }

    /// <summary>
    /// activeInHierarchy makes an object under an inactive parent count as inactive.
    /// </summary>
    static bool Active(string name) => Host.Find(name).activeInHierarchy;
    static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    static State Now => GuiMGR.Instance.mainstate;
    /// <summary>
    /// From the menu, this goes through the car panel and the level select into level 1.
    /// </summary>
    static void PlayLevel1() => Run("click MenuMgr.Play", "click MenuMgr.Levels", "click MenuMgr.PlayLevel1");
    /// <summary>
    /// The 155 frames after the finish match
    /// FinishPaysTheDriftScoreInSlowMotionThenCompletesOrFails, where that count reaches
    /// MISSIONCOMPLETE from the 0.2 time scale.
    /// </summary>
    static void SlideToTheFinish() => Run("drive 600 10 10", "enter Finish Car0", "frames 155");

    [Fact]
    public void StartOpensTheMenuWithMusicBannerAndSavedBalance()
    {
        PlayerPrefs.SetFloat("Coins", 1234.9f);
        PlayerPrefs.SetInt("Gems", 7);
        // The seeded 1234.9 coins show as ":1234", so the label drops the fraction rather than
        // rounding it.
        string output = Restart();
        Assert.Equal(State.MENU, Now);
        Assert.True(Active("Menu"));
        Assert.True(MenuMgr.instance.BGaudio.isPlaying);
        Assert.Contains("Heyzap: banner shown at the bottom", output);
        Assert.Equal(":1234", Get<Text>("MenuCoins").text);
        Assert.Equal("7", Get<Text>("MenuGems").text);
    }

    [Fact]
    public void VolumeSlidersSetTheVolumesAndMusicVolumeIsRestored()
    {
        Run("click MenuMgr.Setting");
        Assert.True(Active("Option"));
        Run("slide GameMusic 0.3", "slide BGMusic 0.4");
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.4f, MenuMgr.instance.BGaudio.volume);
        Run("click MenuMgr.settingBack");
        Assert.Equal(State.MENU, Now);
        Assert.False(Active("Option"));
        // Only the music slider is checked after the restart: 0.4 must come back both as the music
        // volume and as the slider's value.
        Restart();
        Assert.Equal(0.4f, MenuMgr.instance.BGaudio.volume);
        Assert.Equal(0.4f, Get<Slider>("BGMusic").value);
    }

    [Fact]
    public void ControlSchemeIsSavedAndItsButtonDisabled()
    {
        Run("click MenuMgr.Setting", "click MenuMgr.GayroSetting");
        Assert.Equal(2, PlayerPrefs.GetInt("SetCar"));
        // The button of the chosen scheme is the one that gets disabled, so SetCar 2 belongs to
        // Gyro and 1 to Buttons.
        Assert.False(Get<Button>("Gyro").interactable);
        Run("click MenuMgr.ButtonSetting");
        Assert.Equal(1, PlayerPrefs.GetInt("SetCar"));
        Restart();
        Assert.Equal(new[] { true, false, true }, new[] { "Steering", "Buttons", "Gyro" }.Select(b => Get<Button>(b).interactable));
    }

    [Fact]
    public void QualityChoiceSetsTheLevelAndIsRestored()
    {
        Run("click MenuMgr.Setting", "click MenuMgr.Qualitylow");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Run("click MenuMgr.Qualityhigh");
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        // The saved value is not the engine level: choosing high gives quality level 4 but saves
        // 2, and after the restart the High button is the disabled one.
        Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
        Restart();
        Assert.Equal(new[] { true, true, false }, new[] { "Low", "Medium", "High" }.Select(b => Get<Button>(b).interactable));
    }

    [Fact]
    public void ShowroomCameraAndSpotlightFollowThePickedCar()
    {
        Run("click MenuMgr.Play");
        Assert.Equal(State.WEAPONS, Now);
        Assert.True(Active("CarPanel"));
        Run("click MenuMgr.Carsel 3");
        Transform camera = Host.Find("Camera").transform, car = Host.Find("ShowCar3").transform;
        float distance = Vector3.Distance(camera.position, car.position);
        Quaternion turn = car.rotation;
        Run("frames 30");
        // After 30 frames the camera has to be nearer the picked car and the car has to have
        // turned.
        Assert.True(Vector3.Distance(camera.position, car.position) < distance);
        Assert.NotEqual(turn, car.rotation);
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 7).Where(i => Active("Spotlight" + i)));
        // The bar shows 100 out of 300, compared to four decimal places, about 0.3333.
        Assert.Equal(100f / 300f, Get<Image>("RANGE1911").fillAmount, 4);
    }

    [Fact]
    public void BuyingACarSpendsTheBalanceElseTellsWhatIsMissing()
    {
        PlayerPrefs.SetFloat("Coins", 6200);
        Restart();
        Run("click MenuMgr.Play", "click CarManager.CarUnlock1OnClick");
        // Starting from 6200 coins, car 1 leaves 1200, so it costs 5000.
        Assert.Equal(1200, PlayerPrefs.GetFloat("Coins"));
        Assert.False(Active("Car1Lock") || Active("Car1Buy"));
        Assert.True(Active("Purchased"));
        Run("click CarManager.CarUnlock2OnClick", "click CarManager.CarUnlock5OnClick");
        // Cars 2 and 5 are out of reach, so both shortage messages show and car 2 stays locked.
        Assert.True(Active("NoCoin") && Active("NoGem") && Active("Car2Lock"));
        Run("frames 90");
        Assert.False(Active("Purchased") || Active("NoCoin") || Active("NoGem"));
        Restart();
        // One frame runs before the lock icons are checked.
        Run("click MenuMgr.Play", "frames 1");
        Assert.False(Active("Car1Lock"));
        Assert.True(Active("Car2Lock"));
    }

    [Fact]
    public void LevelSelectShowsOpenAndCompletedLevels()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 3);
        Restart();
        Run("click MenuMgr.Play", "click MenuMgr.Levels", "frames 1");
        // With UnlockedLevels 3, levels 4 and 5 keep their padlocks, and only levels 1 and 2,
        // below the highest open one, are marked done.
        Assert.Equal(new[] { 4, 5 }, new[] { 1, 2, 3, 4, 5 }.Where(i => Active("Padlock" + i)));
        Assert.Equal(new[] { 1, 2 }, new[] { 1, 2, 3 }.Where(i => Active("Done" + i)));
        Run("click MenuMgr.LevelBack");
        Assert.Equal(State.WEAPONS, Now);
        Assert.True(Active("Car"));
        // Finishing the last level, the highest open, leaves the level select whole.
        PlayerPrefs.SetInt("UnlockedLevels", 15);
        Run("click MenuMgr.Levels", "click MenuMgr.PlayLevel15");
        SlideToTheFinish();
        Restart();
        Run("click MenuMgr.Play", "click MenuMgr.Levels", "frames 1");
        Assert.True(Active("Done10"));
    }

    [Fact]
    public void PlayingALevelDrivesTheSavedCarAgainstTheClock()
    {
        Run("click MenuMgr.Play", "click MenuMgr.Carsel 2", "click MenuMgr.Levels", "click MenuMgr.PlayLevel1");
        // The car picked in the showroom (Car2) becomes the level's player, and Car0 is left
        // inactive.
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.False(Active("Loading"));
        Assert.Same(Host.Find("Car2"), LevelMGr.instance.Player);
        Assert.False(Active("Car0"));
        Run("drive 89 0 10");
        // The clock counts down from 02:00:00. With 01:58 left, the time bar is about 118 / 120 =
        // 0.983, inside the 0.98 to 0.99 range.
        Assert.Matches(@"^01:58:\d\d$", Get<Text>("Timer").text);
        Assert.InRange(Get<Image>("TimeBar").fillAmount, 0.98f, 0.99f);
        Assert.True(Host.Find("Camera").transform.position.z > 5);
    }

    [Fact]
    public void TimerLabelReadsMinutesSecondsHundredths()
    {
        PlayLevel1();
        // 75.42 s is 1 minute, 15 seconds and 42 hundredths.
        Assert.Equal("01:15:42", LevelMGr.instance.timer_label(75.42f));
    }

    [Fact]
    public void CourseFlagsTheStartAndHandsEachCheckpointOn()
    {
        PlayLevel1();
        Run("enter Start Car0");
        // Car0 entering the start trigger does not set start; Body does.
        Assert.False(LevelMGr.instance.start);
        Run("enter Start Body");
        Assert.True(LevelMGr.instance.start);
        // Checkpoint1 starts with a green tint. Once it is entered it hides, and Checkpoint2 reads
        // a red tint.
        Assert.Contains("_TintColor RGBA(0.000, 1.000", Run("get Checkpoint1 MeshRenderer.material"));
        Run("enter Checkpoint1 Car0");
        Assert.False(Active("Checkpoint1"));
        Assert.Contains("_TintColor RGBA(1.000, 0.000", Run("get Checkpoint2 MeshRenderer.material"));
    }

    [Fact]
    public void ASlideScoresUntilTheObjectiveShowsButStandingAndStraightDrivingDoNot()
    {
        PlayLevel1();
        Run("frames 30", "drive 60 0 20");
        // Thirty frames of standing and a straight drive must both score nothing.
        Assert.Equal(0, DriftManager.instance.totalDriftScore);
        Run("drive 60 10 10");
        Assert.True(DriftManager.instance.totalDriftScore > 500);
        Assert.False(Active("Objective"));
        Run("drive 540 10 10");
        Assert.True(Active("Objective"));
    }

    [Fact]
    public void FinishPaysTheDriftScoreInSlowMotionThenCompletesOrFails()
    {
        PlayLevel1();
        // A second entry into the finish pays nothing more.
        Run("drive 600 10 10", "enter Finish Car0", "enter Finish Car0");
        // The constructor cleared the balance, so after the first payout the coins equal the drift
        // score.
        Assert.Equal(DriftManager.instance.totalDriftScore, MenuMgr.instance.Coins);
        Assert.Equal(0.2f, Time.timeScale);
        Run("frames 155");
        Assert.Equal(State.MISSIONCOMPLETE, Now);
        // Restarting and entering the finish with no driving ends in GAMEOVER, not completion.
        Run("click MenuMgr.RestartGame", "enter Finish Car0", "frames 155");
        Assert.Equal(State.GAMEOVER, Now);
        Assert.True(Active("Fail"));
    }

    [Fact]
    public void CompletingTheHighestLevelUnlocksTheNextAndPays()
    {
        PlayLevel1();
        SlideToTheFinish();
        Assert.True(Active("Complete"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.Equal(100, PlayerPrefs.GetInt("Gems"));
        // The balance is the drift score paid at the finish plus a 1000 completion reward, and the
        // gems show 100 for this first completion.
        Assert.Equal(DriftManager.instance.totalDriftScore + 1000, PlayerPrefs.GetFloat("Coins"));
        Run("click MenuMgr.NextMission");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        SlideToTheFinish();
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels"));
        // Replaying an older level pays but unlocks nothing.
        Run("click MenuMgr.Home", "click MenuMgr.Play", "click MenuMgr.Levels", "click MenuMgr.PlayLevel1");
        SlideToTheFinish();
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels"));
        // Three completions at 100 gems each give 300, while the replay of level 1 leaves
        // UnlockedLevels at 3.
        Assert.Equal(300, PlayerPrefs.GetInt("Gems"));
    }

    [Fact]
    public void RunningOutOfTimeFailsThenRestartOrHome()
    {
        PlayLevel1();
        // At 60 frames a second, 7205 frames is just over the 120 s on the clock.
        Run("frames 7205");
        Assert.Equal(State.GAMEOVER, Now);
        Assert.True(Active("Fail"));
        Run("click MenuMgr.RestartGame");
        Assert.Equal(State.GAME, Now);
        // Restarting resets the clock to the full two minutes and hides the fail panel.
        Assert.Equal("02:00:00", Get<Text>("Timer").text);
        Assert.False(Active("Fail"));
        Run("click MenuMgr.Home");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.True(Active("Menu"));
    }

    [Fact]
    public void PauseStopsTimeWithMusicAndResumeGoesOn()
    {
        PlayLevel1();
        Run("click LevelMGr.Pause");
        Assert.Equal(State.PAUSE, Now);
        // The time scale drops to 0, yet the background music keeps playing.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("Pause") && MenuMgr.instance.BGaudio.isPlaying);
        Run("click MenuMgr.Resume");
        Assert.Equal(State.GAME, Now);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("Pause"));
        // Escape opens the pause panel again during play.
        Run("key Escape");
        Assert.True(Active("Pause"));
    }

    [Fact]
    public void EscapeTogglesTheQuitDialogAndLeavesOptions()
    {
        Run("key Escape");
        // On the menu, Escape opens the quit dialog over the menu, and a second press closes it.
        Assert.True(Active("Quit") && Active("Menu"));
        Run("key Escape");
        Assert.Equal(State.MENU, Now);
        Assert.False(Active("Quit"));
        Run("click MenuMgr.Setting", "key Escape");
        Assert.False(Active("Option"));
        Run("click MenuMgr.QuitPanel");
        Assert.True(Active("Quit"));
        Run("click MenuMgr.QuitNo");
        Assert.False(Active("Quit"));
        Run("click MenuMgr.QuitYes");
        // Engine.Quit records the quit request.
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void DeleteKeyWipesSavedProgress()
    {
        PlayerPrefs.SetFloat("Coins", 300);
        PlayerPrefs.SetInt("UnlockedLevels", 5);
        Restart();
        Run("key Delete");
        Restart();
        Assert.Equal(":0", Get<Text>("MenuCoins").text);
        // GetInt with a default of 1 returns 1 here, so the wipe left no higher unlock saved.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels", 1));
    }

    [Fact]
    public void InterstitialsStopAfterNoAdsAndRewardedVideoPays()
    {
        // Opening the settings shows an interstitial while NoAds has not been bought.
        Assert.Contains("Heyzap: interstitial ad shown", Run("click MenuMgr.Setting"));
        Run("click MenuMgr.settingBack", "click MenuMgr.Play", "click CarManager.NoAds", "click MenuMgr.Levels");
        Assert.DoesNotContain("interstitial", Run("click MenuMgr.LevelBack"));
        Assert.Contains("100 rewarded", Run("click AdsPlugin.ShowRewarded"));
        Assert.Contains("Heyzap: video ad shown", Run("click AdsPlugin.ShowVideoAd"));
        Assert.Contains("mediation test suite", Run("click AdsPlugin.TestMediation"));
        HeyzapAds.NoFill = true;
        // NoFill is reset in finally so that later tests still get ads when this assertion fails.
        try { Assert.Contains("video not available", Run("click AdsPlugin.ShowRewarded")); }
        finally { HeyzapAds.NoFill = false; }
    }

    [Fact]
    public void ShareAndMoreGamesHandOnTheLinks()
    {
        string output = Run("click MenuMgr.Share", "click MenuMgr.MoreGames");
        // Only the printed share and store-page output is checked.
        Assert.Contains("Share: ", output);
        Assert.Contains("https://play.google.com/store/apps/details?id=com.example.placeholder", output);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Sample+Studio", output);
    }

    [Fact]
    public void FrameRateShowsTheSmoothedFrameTime()
    {
        PlayLevel1();
        Run("frames 120");
        // The frame-rate display is the only GUI label, and 60 fps is 1000 / 60 = 16.7 ms a frame.
        Assert.Equal("16.7 ms (60 fps)", Assert.Single(GUI.Labels));
    }

    [Fact]
    public void ScrollingTextureMovesAtItsRate()
    {
        PlayLevel1();
        Run("frames 59");
        // After 59 frames the arrow's texture offset has moved along x only.
        Assert.Contains("_MainTex (1.00, 0.00)", Run("get Arrow MeshRenderer.material"));
    }

    [Fact]
    public void MenuCanvasSurvivesLoadsAndTheFirstStaysInCharge()
    {
        MenuMgr first = MenuMgr.instance;
        PlayLevel1();
        // The menu's Canvas is still the same object once the level has loaded.
        Assert.Same(first.gameObject, Host.Find("Canvas"));
        Run("click MenuMgr.Home", "frames 1");
        // After returning to the menu and one more frame, only one Canvas is live, and the first
        // MenuMgr and GuiMGR are still the instances.
        Assert.Single(Engine.Live, o => o.name == "Canvas");
        Assert.Same(first, MenuMgr.instance);
        Assert.Same(first.GetComponent<GuiMGR>(), GuiMGR.Instance);
        Assert.Equal(State.MENU, Now);
        Assert.True(Active("Menu"));
    }
}
