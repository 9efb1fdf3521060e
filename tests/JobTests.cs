/*
 * Drives the game through one scenario per job: each test loads a scene, types commands, advances
 * engine time, then checks saved prefs, visible panels, UI texts and printed log lines. Each test
 * inherits Play, so it begins after Engine.Reset with a fresh output buffer. The exact totals
 * asserted, such as 1000 cash after one free reward, rest on prefs being empty then. OnlyShown
 * pins the single visible menu panel. Several tests clear output just before an action, so the log
 * check sees only that action's lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job in JOBS.md, numbered as there.
/// </summary>
public class JobTests : Play
{
    /// <summary>
    /// Menu panels that OnlyShown compares; each must exist in the loaded scene, because Go returns
    /// null for a missing object and Shown would then throw.
    /// </summary>
    static readonly string[] menuPanels = { "MainMenuPanel", "FirstTimePanel", "SettingPanel", "QuitPanel", "ShopPanel", "DailyRewardPanel", "SpinWheelPanel", "LevelSelectionPanel", "ModeSelectionPanel", "ProfilePanel", "MegaBundlePanel" };

    /// <summary>
    /// Where keeps list order, so this passes only if the given panel is the one active panel in
    /// the list; FirstTimePanel with MainMenuPanel also active yields two items and fails.
    /// </summary>
    static void OnlyShown(string panel)
    {
        Assert.Equal(new[] { panel }, menuPanels.Where(Shown));
    }

    [Fact]
    public void Job01_StartUp_KeepsTheScreenAwakeAndLoadsTheMainMenuAfterOneSecond()
    {
        // Cleared first, so the next check proves the Preloader itself set NeverSleep rather than
        // reading a leftover value.
        Screen.sleepTimeout = 0;
        Load("Preloader");
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // The two waits bracket the scene change: at 0.9 s the menu is not loaded yet, and by 1.1
        // s the Preloader object is gone.
        Engine.Wait(0.9f);
        Assert.Null(Go("MainMenuPanel"));
        Engine.Wait(0.2f);
        Assert.Null(Go("Preloader"));
        Assert.True(Shown("Canvas"));
    }

    [Fact]
    public void Job02_FirstLaunch_SavesTheDefaultsAndShowsTheFirstTimePanelOnce()
    {
        Load("MainMenu");
        // The save message shown must be one of the strings the menu manager holds in saveTexts.
        Assert.Contains(Text("SaveText"), Go("Canvas").GetComponent<MainMenuManager>().saveTexts);
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, new[] { "FIRSTTIME", "MUSIC", "SOUND", "M1911Equipped", "SELECTEDWEAPON", "SHIELDCOUNT" }.Select(Pref));
        // Read from the raw saved dictionary because GetInt returns 0 for an absent key too, so
        // only this proves QUALITY was actually written.
        Assert.Equal(0, PlayerPrefs.saved["QUALITY"]);
        Assert.Equal("M1911", PlayerPrefs.GetString("SELECTEDWEAPONFORUPGRADE"));
        // The first launch writes exactly 48 keys whose names end in LEVEL.
        Assert.Equal(48, PlayerPrefs.saved.Keys.Count(key => key.EndsWith("LEVEL")));
        OnlyShown("FirstTimePanel");

        // FIRSTTIME is now saved, so the second load goes straight to the main menu panel.
        Load("MainMenu");
        OnlyShown("MainMenuPanel");
    }

    [Fact]
    public void Job03_FirstTimeReward_AddsToTheSavedBalances()
    {
        // CASH starts at 100 and ends at 350, so the reward's 250 is added to the balance rather
        // than replacing it.
        PlayerPrefs.SetInt("CASH", 100);
        Load("MainMenu");
        Do("MainMenuManager._CollectFirstTimeRewardButton");
        Assert.Equal(new[] { 350, 30, 4, 6, 50 }, new[] { "CASH", "GOLD", "GRENADE", "HEALTHKIT", "ENERGY" }.Select(Pref));
        Assert.Equal(new[] { "350", "30", "50" }, new[] { "CashText", "GoldText", "EnergyText" }.Select(Text));
        OnlyShown("MainMenuPanel");
        Assert.Contains("Sound: Bonus", output.ToString());
    }

    [Fact]
    public void Job04_MenuNavigation_OpensEachPanelAndComesBack()
    {
        Load("MainMenu");
        Do("MainMenuManager._PlayButton");
        OnlyShown("ModeSelectionPanel");
        // Each row is a menu button, the panel it must open alone, and whether opening it logs an
        // interstitial ad; only Quit shows none.
        foreach (var (button, panel, ad) in new[] { ("_SettingButton", "SettingPanel", true), ("_ProfileButton", "ProfilePanel", true), ("_DailyBonusButton", "DailyRewardPanel", true), ("_SpinWheelButton", "SpinWheelPanel", true), ("_QuitButton", "QuitPanel", false) })
        {
            Do("MainMenuManager._BackToMainMenu");
            OnlyShown("MainMenuPanel");
            // Cleared so the ad check sees only this button's output.
            output.GetStringBuilder().Clear();
            Do("MainMenuManager." + button);
            OnlyShown(panel);
            Assert.Equal(ad, output.ToString().Contains("Ad: interstitial"));
        }
        bool quit = false;
        // Quitting is observed through the Application.quitting event rather than by ending the
        // process.
        Application.quitting += () => quit = true;
        Do("MainMenuManager._YesButton");
        Assert.True(quit);
        // Back from the mega bundle returns to the main menu even though that panel was never
        // opened here.
        Do("MainMenuManager._BackFromMegaBundleButton");
        OnlyShown("MainMenuPanel");
    }

    [Fact]
    public void Job05_Settings_AreAppliedSavedAndRestoredOnTheNextLoad()
    {
        Load("MainMenu");
        // Each toggle command passes the name of its OFF button; issuing the same pair again later
        // switches both back on.
        Do("MainMenuManager._MusicButton MusicOFFButton");
        Do("MainMenuManager._SoundButton SoundOFFButton");
        Do("MainMenuManager._SetQualitySetting 2");
        Assert.True(Go("BackgroundMusic").GetComponent<AudioSource>().mute);
        Assert.Equal(new[] { 0, 0, 2 }, new[] { "MUSIC", "SOUND", "QUALITY" }.Select(Pref));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // With SOUND at 0, pressing Play must print no Sound line at all.
        output.GetStringBuilder().Clear();
        Do("MainMenuManager._PlayButton");
        Assert.DoesNotContain("Sound:", output.ToString());

        // Quality is reset before the reload, so the level 2 read afterwards can only come from
        // the saved QUALITY pref.
        QualitySettings.SetQualityLevel(0);
        Load("MainMenu");
        Assert.True(Go("BackgroundMusic").GetComponent<AudioSource>().mute);
        Assert.True(Go("MusicOFFButton").activeSelf && Go("SoundOFFButton").activeSelf);
        // Quality 2 leaves only the High toggle on.
        Assert.Equal(new[] { false, false, true }, new[] { "Low", "Medium", "High" }.Select(toggle => Go(toggle).GetComponent<Toggle>().isOn));
        Assert.Equal(2, QualitySettings.GetQualityLevel());

        Do("MainMenuManager._MusicButton MusicOFFButton");
        Do("MainMenuManager._SoundButton SoundOFFButton");
        Assert.False(Go("BackgroundMusic").GetComponent<AudioSource>().mute);
        Assert.Equal(new[] { 1, 1 }, new[] { "MUSIC", "SOUND" }.Select(Pref));
        Assert.Contains("Sound: ButtonClick", output.ToString());
    }

    [Fact]
    public void Job06_NameAndProfile_ShowWhatIsSaved()
    {
        // Stats are saved before the menu loads so the profile panel must read them from prefs.
        PlayerPrefs.SetInt("KILLS", 7);
        PlayerPrefs.SetInt("PLAYERDEATH", 2);
        PlayerPrefs.SetInt("TOTALHEADSHOTS", 3);
        PlayerPrefs.SetInt("GUNSBOUGHT", 1);
        PlayerPrefs.SetInt("ITEMSBOUGHT", 4);
        Load("MainMenu");
        Do("MainMenuManager._ProfileButton");
        // The name is set, the panel closed and reopened, so the field shows the stored name
        // rather than the last typed text.
        Do("PlayerProfile._SetPlayerName Ann Lee");
        Do("MainMenuManager._BackToMainMenu");
        Do("MainMenuManager._ProfileButton");
        Assert.Equal("Ann Lee", Go("NameInputField").GetComponent<InputField>().text);
        Assert.Equal(new[] { "7", "2", "3", "1", "4" }, new[] { "KillsText", "DeathsText", "HeadShotsText", "GunsBoughtText", "ItemsBoughtText" }.Select(Text));
    }

    [Fact]
    public void Job07_Shop_OpensOverThePanelAndPaysTheFreeRewards()
    {
        Load("MainMenu");
        // The weapon panel is opened first to show the shop opens over it and disables both of its
        // managers until Back re-enables them.
        Do("WeaponSelectionPanel.SetActive true");
        Do("MainMenuManager._ShopButton");
        Assert.True(Shown("ShopPanel") && Shown("WeaponSelectionPanel"));
        Assert.False(Go("WeaponSelectionPanel").GetComponent<WeaponShopManager>().enabled);
        Assert.False(Go("WeaponSelectionPanel").GetComponent<WeaponUpgradeManager>().enabled);
        Do("MainMenuManager._BackFromShopButton");
        Assert.False(Shown("ShopPanel"));
        Assert.True(Go("WeaponSelectionPanel").GetComponent<WeaponShopManager>().enabled);
        Assert.True(Go("WeaponSelectionPanel").GetComponent<WeaponUpgradeManager>().enabled);

        // Each row is a free reward button, the pref it pays and the amount; with empty prefs the
        // pref equals the amount, and each reward closes the shop, so it is reopened every pass.
        foreach (var (button, key, amount) in new[] { ("_FreeCashButton", "CASH", 1000), ("_FreeGoldButton", "GOLD", 150), ("_FreeEnergyButton", "ENERGY", 100) })
        {
            Do("MainMenuManager._ShopButton");
            Do("MainMenuManager." + button);
            Assert.Equal(amount, Pref(key));
            Assert.False(Shown("ShopPanel"));
        }
        Assert.Equal(new[] { "1000", "150", "100" }, new[] { "CashText", "GoldText", "EnergyText" }.Select(Text));
    }

    [Fact]
    public void Job08_Links_OpenTheirAddressesOrGoToTheAdBridge()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Load("MainMenu");
        // The privacy and mode-screen buttons must print Open URL lines, while MoreGame and Kefu
        // go to the ad bridge; none of them may quit before ExitGame.
        Do("MainMenuManager._PrivacyButton");
        Do("MainMenuManager._PlayButton");
        Do("ModeSelectionManager._OpenURLButton");
        Do("MainMenuManager.MoreGame");
        Do("MainMenuManager.Kefu");
        Assert.Contains("Open URL: https://privacy.example/privacy-policy/", output.ToString());
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.shootergame", output.ToString());
        Assert.Contains("Ad bridge: more games", output.ToString());
        Assert.Contains("Ad bridge: customer service", output.ToString());
        Assert.False(quit);
        Do("MainMenuManager.ExitGame");
        Assert.True(quit);
    }

    [Fact]
    public void Job09_ModeSelection_OpensUnlockedModesAndUnlocksLockedOnesByVideo()
    {
        // MODE-2 is saved as unlocked, so Mode2 shows no lock image while Mode3 still does.
        PlayerPrefs.SetInt("MODE-2", 1);
        Load("MainMenu");
        Do("MainMenuManager._PlayButton");
        Assert.False(Go("Mode2").transform.Find("LockImage").gameObject.activeSelf);
        Assert.True(Go("Mode3").transform.Find("LockImage").gameObject.activeSelf);
        Do("ModeSelectionManager._ModeButton 1");
        Assert.Contains("Ad: interstitial", output.ToString());
        OnlyShown("LevelSelectionPanel");

        Do("LevelSelectionManager._BackToModeSelectionButton");
        // Pressing locked mode 3 plays a video, saves MODE-3 as 1, hides its lock and stays on
        // mode selection.
        Do("ModeSelectionManager._ModeButton 3");
        Assert.Contains("Ad: video watched", output.ToString());
        Assert.Equal(1, Pref("MODE-3"));
        Assert.False(Go("Mode3").transform.Find("LockImage").gameObject.activeSelf);
        OnlyShown("ModeSelectionPanel");
    }

    [Fact]
    public void Job10_LevelSelection_TypesTheBriefingOrUnlocksTheLevelByVideo()
    {
        // LEVEL-3 starts unlocked and LEVEL-4 does not, so Level3 and Level4 sit on either side of
        // the lock.
        PlayerPrefs.SetInt("LEVEL-3", 1);
        Load("MainMenu");
        Do("MainMenuManager._PlayButton");
        Do("ModeSelectionManager._ModeButton 1");
        Assert.Equal(new[] { true, false, false }, new[] { "Level1_10Panel", "Level11_20Panel", "Level21_30Panel" }.Select(Shown));
        Assert.False(Go("Level3").transform.Find("LockImage").gameObject.activeSelf);
        Assert.True(Go("Level4").transform.Find("LockImage").gameObject.activeSelf);

        // Level 2 is locked, so pressing it unlocks it by video and does not reveal the Next
        // button.
        Do("LevelSelectionManager._LevelButton 2");
        Assert.Equal(1, Pref("LEVEL-2"));
        Assert.False(Go("Level2").transform.Find("LockImage").gameObject.activeSelf);
        Assert.False(Shown("NextButton"));

        // An unlocked level shows Next and starts typing its briefing; after one frame only the
        // character 1 is shown.
        Do("LevelSelectionManager._LevelButton 3");
        Assert.True(Shown("NextButton"));
        Assert.Equal("1", Text("MissionInfoText"));
        // Picked again while the first briefing still types: only the new one shows.
        Engine.Wait(0.1f);
        Do("LevelSelectionManager._LevelButton 2");
        Engine.Wait(2);
        // After two seconds the text equals level 2's briefing exactly, so nothing from level 3's
        // briefing is left in it.
        Assert.Equal("6个敌人正在接近你，小心。", Text("MissionInfoText"));

        Do("LevelSelectionManager._BackToModeSelectionButton");
        OnlyShown("ModeSelectionPanel");
        Do("ModeSelectionManager._ModeButton 1");
        // Returning and re-entering mode 1 keeps the last pick, and Next hands over to the weapon
        // panel, hiding level selection.
        Do("LevelSelectionManager._NextButton");
        Assert.True(Shown("WeaponSelectionPanel"));
        Assert.False(Shown("LevelSelectionPanel"));
    }

    [Fact]
    public void Job11_Loading_LoadsTheGameSceneAfterAShortPause()
    {
        // Mode and level are saved first, so the Game scene that loads has a mission to set up.
        PlayerPrefs.SetInt("SELECTEDMODEINDEX", 1);
        PlayerPrefs.SetInt("SELECTEDLEVELINDEX", 1);
        Load("MainMenu");
        Do("LoadingPanel.SetActive true");
        // The Game scene appears between 0.3 and 0.36 s after the loading panel opens, replacing
        // the menu.
        Engine.Wait(0.3f);
        Assert.Null(Go("GameManager"));
        Engine.Wait(0.06f);
        Assert.NotNull(Go("GameManager"));
        Assert.Null(Go("MainMenuPanel"));
    }

    [Fact]
    public void Job12_MissionStart_ShowsTheSavedLevelWithThePlayerOnItsStart()
    {
        PlayerPrefs.SetInt("SHIELDCOUNT", 3);
        // Mode 2, level 14 must activate only the Level4 object, put the player on its
        // StartingPoint and set 12 enemies.
        StartMission(2, 14);
        Assert.Equal(new[] { "Level4" }, Go("LevelLoadingManager").GetComponent<LevelLoadingManager>().levels.Where(level => level.activeSelf).Select(level => level.name));
        Assert.Equal(Go("Level4").transform.Find("StartingPoint").position, Go("FPSPlayer").transform.position);
        Assert.Equal(12, GameManager.Instance.totalEnemies);
        Assert.Equal("0/12", Text("KillsText"));
        Assert.Equal("3", Text("ShieldCountText"));
    }

    [Fact]
    public void Job13_KillsAndCompletion_PayTheRewardAndUnlockTheNextLevel()
    {
        PlayerPrefs.SetInt("CASH", 100);
        StartMission(1, 10);
        // After 24 of 25 kills, each kill has already been saved to KILLS, but LEVEL-11 is still
        // locked.
        for (int i = 0; i < 24; i++)
        {
            Do("GameManager.OnEnemyKilled");
        }
        Assert.Equal("24/25", Text("KillsText"));
        Assert.Equal(24, Pref("KILLS"));
        Assert.Equal(0, Pref("LEVEL-11"));
        // Headshots are set before the final kill so the reward includes them.
        Do("GameManager.headShots 2");
        Do("GameManager.OnEnemyKilled");
        // The last kill pays at once: cash goes from 100 to 400 (a 300 reward), gold reaches 26,
        // and LEVEL-11 and MODE-2 unlock. TOTALHEADSHOTS stays 0 until the two-second delay.
        Assert.Equal(new[] { 400, 26, 1, 1, 0 }, new[] { "CASH", "GOLD", "LEVEL-11", "MODE-2", "TOTALHEADSHOTS" }.Select(Pref));
        Assert.False(Shown("LevelCompletePanel"));
        Engine.Wait(2);
        Assert.Equal(2, Pref("TOTALHEADSHOTS"));
        Assert.True(Shown("LevelCompletePanel"));
        // The panel shows this level's reward, 300 and 26, not the new balances, and time is
        // frozen behind it.
        Assert.Equal(new[] { "300", "26" }, new[] { "CashRewardText", "GoldRewardText" }.Select(Text));
        Assert.Contains("Ad: interstitial", output.ToString());
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Job14_DoubleReward_PaysOnceMoreAndDisablesItsButton()
    {
        StartMission(1, 1);
        // Total enemies is cut to 1 so one kill completes level 1.
        Do("GameManager.totalEnemies 1");
        Do("GameManager.OnEnemyKilled");
        Engine.Wait(2);
        Do("GameManager.GiveDoubleReward");
        // Level 1 pays 150 cash and 5 gold, so doubling leaves 300 and 10 in both prefs and reward
        // texts.
        Assert.Equal(new[] { 300, 10 }, new[] { "CASH", "GOLD" }.Select(Pref));
        Assert.Equal(new[] { "300", "10" }, new[] { "CashRewardText", "GoldRewardText" }.Select(Text));
        Assert.False(Go("DoubleRewardButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void Job15_LevelFailed_CountsTheDeathAndShowsTheFailPanel()
    {
        StartMission(1, 1);
        Do("GameManager.headShots 2");
        Do("GameManager.ShowLevelFail");
        // The death is saved between 0.4 and 0.5 s after the fail, together with the headshots of
        // the run.
        Engine.Wait(0.4f);
        Assert.Equal(0, Pref("PLAYERDEATH"));
        Engine.Wait(0.1f);
        Assert.Equal(new[] { 1, 2 }, new[] { "PLAYERDEATH", "TOTALHEADSHOTS" }.Select(Pref));
        Assert.True(Shown("LevelFailPanel"));
        Assert.False(Shown("UICanvas"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Job16_HealthAndShieldBars_FillFromTheHundredScale()
    {
        StartMission(1, 1);
        // Values on a 0 to 100 scale become fill fractions: 75 gives 0.75 and 40 gives 0.4.
        Do("GameManager.UpdatePlayerHealth 75");
        Do("GameManager.UpdateShieldHealth 40");
        Assert.Equal(0.75f, Go("HealthFill").GetComponent<Image>().fillAmount);
        Assert.Equal(0.4f, Go("ShieldFill").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void Job17_Shield_TurnsOnFromStockOrAddsFiveByVideo()
    {
        // One shield in stock: the first press uses it, sets shield points to 100 and a full bar,
        // and leaves 0.
        PlayerPrefs.SetInt("SHIELDCOUNT", 1);
        StartMission(1, 1);
        Do("GameManager.UpdateShieldHealth 30");
        Do("GameManager._ShieldButton");
        Assert.True(GameManager.Instance.isShieldOn);
        Assert.Equal(100, Go("FPSPlayer").GetComponent<FPSPlayer>().shieldPoints);
        Assert.Equal(1, Go("ShieldFill").GetComponent<Image>().fillAmount);
        Assert.Equal(0, Pref("SHIELDCOUNT"));
        Assert.Equal("0", Text("ShieldCountText"));
        // With none in stock the same button plays a video that saves 5 shields.
        Do("GameManager._ShieldButton");
        Assert.Equal(5, Pref("SHIELDCOUNT"));
        Assert.Equal("5", Text("ShieldCountText"));
    }

    [Fact]
    public void Job18_InGameButtons_PauseResumeShopRestartAndLeave()
    {
        StartMission(1, 1);
        // Pause and the shop both freeze time at 0, and resume and back restore 1.
        Do("GameManager._PauseButton");
        Assert.True(Shown("PausePanel") && Time.timeScale == 0);
        Assert.Contains("Ad: interstitial", output.ToString());
        Do("GameManager._ResumeButton");
        Assert.True(Shown("GamePlayPanel") && !Shown("PausePanel") && Time.timeScale == 1);
        Do("GameManager._PlusButton");
        Assert.True(Shown("ShopPanel") && Time.timeScale == 0);
        Do("GameManager._BackButton");
        Assert.True(Shown("GamePlayPanel") && !Shown("ShopPanel") && Time.timeScale == 1);

        GameManager before = GameManager.Instance;
        // Restart reloads the scene; after one frame a new GameManager instance exists.
        Do("GameManager._RestartButton");
        Engine.Frame();
        Assert.NotSame(before, GameManager.Instance);
        Assert.True(Shown("GamePlayPanel") && Shown("StartingPoint"));

        // FIRSTTIME was never saved in this test, so the first menu load shows the first-time
        // panel; after that, Next opens mode selection and a plain reload shows the main menu.
        Do("GameManager._MainMenuButton");
        OnlyShown("FirstTimePanel");
        StartMission(1, 1);
        Do("GameManager._NextButton");
        OnlyShown("ModeSelectionPanel");
        Load("MainMenu");
        OnlyShown("MainMenuPanel");
    }

    [Fact]
    public void Job19_SpinWheel_SpinsToARandomSliceAndPaysItsPrize()
    {
        // Seven gold is set here, but the paid spin later measures its cost from the balance read
        // just before it, since the prize may add gold.
        PlayerPrefs.SetInt("GOLD", 7);
        Load("MainMenu");
        Do("MainMenuManager._SpinWheelButton");
        // Opening the wheel on fresh prefs grants one free spin.
        Assert.Equal(1, Pref("FREESPIN"));
        Do("SpinWheelManager._FreeButton");
        Engine.Wait(5);
        // The wheel must stop at 1800 degrees (five full turns) plus a whole number of 45-degree
        // slices; for example, 1935 gives slice 3, the GoldPanel prize of 5.
        int slice = (int)(Go("Wheel").transform.eulerAngles.z - 1800) / 45;
        Assert.Equal(1800 + 45 * slice, Go("Wheel").transform.eulerAngles.z);
        var (panel, key, amount) = new[] { ("EnergyPanel", "ENERGY", 10), ("GoldPanel", "GOLD", 5), ("CashPanel", "CASH", 200), ("GoldPanel", "GOLD", 5), ("GrenadePanel", "GRENADE", 1), ("EnergyPanel", "ENERGY", 10), ("CashPanel", "CASH", 200), ("GrenadePanel", "GRENADE", 1) }[slice];
        Assert.True(Shown(panel));
        // After a spin the countdown starts just under twelve hours, as 11:59 and two-digit
        // seconds.
        Assert.Matches("^11:59:[0-5][0-9]$", Text("TimeText"));
        int before = Pref(key);
        Do("SpinWheelManager._CollectButton");
        Assert.Equal(before + amount, Pref(key));
        // The header texts must match all three balances after collecting.
        Assert.Equal(new[] { "CASH", "GOLD", "ENERGY" }.Select(k => Pref(k).ToString()), new[] { "CashText", "GoldText", "EnergyText" }.Select(Text));
        Assert.False(Shown("RewardPanel"));

        int gold = Pref("GOLD");
        // A paid spin takes 5 gold at once, both in the pref and in GoldText.
        Do("SpinWheelManager._SpinButton");
        Assert.Equal(gold - 5, Pref("GOLD"));
        Assert.Equal((gold - 5).ToString(), Text("GoldText"));
        Engine.Wait(5);

        // After GiveReward is called directly, the countdown reads zero. A free press then leaves
        // FREESPIN at 1 after five seconds, and only the next press spends it and ends on the
        // reward panel.
        Do("SpinWheelManager.GiveReward");
        Assert.Equal("00:00:00", Text("TimeText"));
        Do("SpinWheelManager._FreeButton");
        Engine.Wait(5);
        Assert.Equal(1, Pref("FREESPIN"));
        Do("SpinWheelManager._FreeButton");
        Assert.Equal(0, Pref("FREESPIN"));
        Engine.Wait(5);
        Assert.True(Shown("RewardPanel"));
        Do("MainMenuManager._BackToMainMenu");
        // Going back hides RewardPanel itself (activeSelf), not only through a hidden parent.
        Assert.False(Go("RewardPanel").activeSelf);
    }

    [Fact]
    public void Job20_SoundsAndMenuBackground_PlayUnlessMutedAndScroll()
    {
        Load("MainMenu");
        foreach (string sound in new[] { "PlayButtonSound", "PlayBonusSound", "PlayPowerUpSound", "PlayHeadShotSound" })
        {
            Do("MusicController." + sound);
        }
        // The four calls must print their Sound lines in the order they were made.
        Assert.Equal(new[] { "Sound: ButtonClick", "Sound: Bonus", "Sound: PowerUp", "Sound: HeadShot" }, output.ToString().Split('\n').Select(line => line.Trim()).Where(line => line.StartsWith("Sound:")));
        // SOUND is changed after the load, so the mute must be read when each sound plays.
        PlayerPrefs.SetInt("SOUND", 0);
        output.GetStringBuilder().Clear();
        Do("MusicController.PlayHeadShotSound");
        Assert.DoesNotContain("Sound:", output.ToString());

        // After one second Background1 scrolls along x at half of Time.time, while Background2
        // scrolls down in y only.
        Engine.Wait(1);
        Vector2 sideways = Go("Background1").GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
        Vector2 down = Go("Background2").GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
        Assert.True(sideways.x > 0 && sideways.y == 0);
        Assert.True(down.x == 0 && down.y < 0);
        Assert.Equal(Time.time * 0.5f, sideways.x);
    }
}
