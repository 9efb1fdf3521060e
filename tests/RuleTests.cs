/*
 * Checks the rules beneath the jobs: rewards by level band and headshots, paying again for a kill
 * past the total, unlocking through the video callback, the twelve-hour spin countdown, the
 * five-gold spin price, singletons across scene changes, and frozen time stalling delayed steps.
 * Like the jobs, each test starts from a reset engine and reaches its state by setting prefs,
 * loading scenes and typing commands.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The rules the jobs rest on, where a fault would hide behind a passing job.
/// </summary>
public class RuleTests : Play
{
    /// <summary>
    /// Each row gives mode, level, headshots, the expected cash and gold from empty balances, a
    /// mode key and its expected value. Finishing level 20 of mode 2 unlocks mode 3, while level 5
    /// of mode 1 and level 30 of mode 3 leave that key at 0.
    /// </summary>
    [Theory]
    [InlineData(1, 5, 3, 275, 20, "MODE-2", 0)]
    [InlineData(2, 20, 0, 350, 42, "MODE-3", 1)]
    [InlineData(3, 30, 1, 525, 72, "MODE-3", 0)]
    public void Reward_FollowsTheLevelInEachBandPlusTheHeadshotBonus(int mode, int level, int headShots, int cash, int gold, string nextMode, int nextModeUnlocked)
    {
        StartMission(mode, level);
        Do("GameManager.headShots " + headShots);
        // The kill count is set one short of the total, so the single kill after it completes the
        // level.
        Do("GameManager.enemyKilled " + (GameManager.Instance.totalEnemies - 1));
        Do("GameManager.OnEnemyKilled");
        Assert.Equal(new[] { cash, gold, 1, nextModeUnlocked }, new[] { "CASH", "GOLD", "LEVEL-" + (level + 1), nextMode }.Select(Pref));
    }

    [Fact]
    public void KillPastTheTotal_PaysTheLevelAgain()
    {
        // Level 21 of mode 3 activates Level1 with 3 enemies; the fourth kill pays the 360 cash a
        // second time, giving 720.
        StartMission(3, 21);
        Assert.Equal(new[] { "Level1" }, Go("LevelLoadingManager").GetComponent<LevelLoadingManager>().levels.Where(level => level.activeSelf).Select(level => level.name));
        for (int i = 0; i < 4; i++)
        {
            Do("GameManager.OnEnemyKilled");
        }
        Assert.Equal("4/3", Text("KillsText"));
        Assert.Equal(2 * 360, Pref("CASH"));
    }

    [Theory]
    [InlineData(2, 15, "Level11_20Panel")]
    [InlineData(3, 27, "Level21_30Panel")]
    public void LockedLevelAndMode_UnlockThroughTheVideoCallback(int mode, int level, string panel)
    {
        // Modes 2 and 3 start locked, so the first press unlocks by video and the second opens the
        // panel holding the level button: 11 to 20 for mode 2, 21 to 30 for mode 3.
        Load("MainMenu");
        Do("MainMenuManager._PlayButton");
        Do("ModeSelectionManager._ModeButton " + mode);
        Assert.Equal(1, Pref("MODE-" + mode));
        Assert.False(Go("Mode" + mode).transform.GetChild(0).gameObject.activeSelf);
        Do("ModeSelectionManager._ModeButton " + mode);
        Assert.True(Shown(panel));
        Do("LevelSelectionManager._LevelButton " + level);
        Assert.Equal(1, Pref("LEVEL-" + level));
        Assert.False(Go("Level" + level).transform.Find("LockImage").gameObject.activeSelf);
    }

    [Fact]
    public void SpinCountdown_ShowsTheTimeLeftAndReturnsTheFreeSpinAfterTwelveHours()
    {
        Load("MainMenu");
        Do("MainMenuManager._SpinWheelButton");
        PlayerPrefs.SetInt("FREESPIN", 0);
        // Twelve hours minus 3:20:10 leaves 8:39:50; the pattern allows 49 or 48 because a second
        // or two passes before the frame.
        PlayerPrefs.SetString("SPINTIME", DateTime.Now.AddHours(-3).AddMinutes(-20).AddSeconds(-10).ToString());
        Engine.Frame();
        Assert.Matches("^08:39:(49|48)$", Text("TimeText"));
        Assert.Equal(0, Pref("FREESPIN"));
        // A stamp twelve hours old restores the free spin within one frame, and the next frame
        // shows zeros.
        PlayerPrefs.SetString("SPINTIME", DateTime.Now.AddHours(-12).ToString());
        Engine.Frame();
        Assert.Equal(1, Pref("FREESPIN"));
        Engine.Frame();
        Assert.Equal("00:00:00", Text("TimeText"));
    }

    [Fact]
    public void PaidSpin_UnderFiveGold_DoesNothing()
    {
        // With four gold the paid spin spends nothing, leaves the wheel at 0 degrees and shows no
        // reward.
        PlayerPrefs.SetInt("GOLD", 4);
        Load("MainMenu");
        Do("MainMenuManager._SpinWheelButton");
        Do("SpinWheelManager._SpinButton");
        Engine.Wait(5);
        Assert.Equal(4, Pref("GOLD"));
        Assert.Equal(0, Go("Wheel").transform.eulerAngles.z);
        Assert.False(Shown("RewardPanel"));
    }

    [Fact]
    public void ReturningToTheMenu_ReplacesItsSingletonsAndKeepsOneMusicController()
    {
        PlayerPrefs.SetInt("SELECTEDMODEINDEX", 1);
        PlayerPrefs.SetInt("SELECTEDLEVELINDEX", 1);
        PlayerPrefs.SetInt("GOLD", 10);
        Load("MainMenu");
        // The music controller must survive the trip to the Game scene and back as the same single
        // object, while the menu singletons point at the reloaded scene's objects.
        MusicController music = MusicController.Instance;
        Do("MainMenuManager._SpinWheelButton");
        Do("LoadingPanel.SetActive true");
        Engine.Wait(0.4f);
        Assert.Same(music, MusicController.Instance);
        Do("GameManager._MainMenuButton");
        Assert.Same(music, MusicController.Instance);
        Assert.Single(Engine.All(), go => go.GetComponent<MusicController>() != null);
        Assert.Same(Go("Canvas").GetComponent<MainMenuManager>(), MainMenuManager.Instance);

        Do("MainMenuManager._SpinWheelButton");
        Assert.Same(Go("Wheel").GetComponent<SpinWheelManager>(), SpinWheelManager.Instance);
        Do("SpinWheelManager._SpinButton");
        Assert.Equal("5", Text("GoldText"));
        Assert.Contains("Sound: ButtonClick", output.ToString());
    }

    [Fact]
    public void FrozenTime_StallsWaitForSecondsUntilResumed()
    {
        StartMission(1, 1);
        // While paused, a level fail waits out a full second without saving the death; after
        // resuming, half a second is enough.
        Do("GameManager._PauseButton");
        Do("GameManager.ShowLevelFail");
        Engine.Wait(1);
        Assert.Equal(0, Pref("PLAYERDEATH"));
        Do("GameManager._ResumeButton");
        Engine.Wait(0.5f);
        Assert.Equal(1, Pref("PLAYERDEATH"));
        Assert.True(Shown("LevelFailPanel"));
    }
}
