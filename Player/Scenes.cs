/*
 * Builds the game's scenes in code. Register puts one builder per scene name into
 * SceneManager.builders, and Program.Main calls it before asking for Preloader. Each builder makes
 * objects through Make and then assigns the scripts' fields to them. The scene loader runs a
 * builder with Engine.building set, so SetActive here wakes no script. Awake, OnEnable and Start
 * follow only after the builder returns, when every field is already assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's four scenes, laid out in code as the editor would have: each script's fields wired to
/// the object of the same role, panels inactive unless the scene shows them at first, and no art.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Preloader gets a single root object carrying the Preloader script, with nothing wired to
        // it.
        SceneManager.builders["Preloader"] = () => Make<Preloader>("Preloader", null);
        SceneManager.builders["MainMenu"] = MainMenu;
        SceneManager.builders["Game"] = Game;
        SceneManager.builders["Mode-1"] = Mode1;
    }

    /// <summary>
    /// A new GameObject starts as a root, and setting a parent moves it off Engine.roots into the
    /// parent's children. Passing false leaves it, and all later made under it, inactive in the
    /// hierarchy, so their scripts are not woken until it is shown.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.parent = parent.transform;
        }
        gameObject.SetActive(active);
        return gameObject;
    }

    static T Make<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static void MainMenu()
    {
        MusicController music = Make<MusicController>("MusicController", null);
        // The AudioSource sits on the MusicController's own object, so GetComponent finds it
        // there; each clip's name is what PlayOneShot prints.
        music.gameObject.AddComponent<AudioSource>();
        music.buttonAudioClip = new AudioClip { name = "ButtonClick" };
        music.bonusAudioClip = new AudioClip { name = "Bonus" };
        music.powerUpAudioClip = new AudioClip { name = "PowerUp" };
        music.headShotClip = new AudioClip { name = "HeadShot" };
        Make<AudioSource>("BackgroundMusic", null);
        foreach (string name in new[] { "Background1", "Background2" })
        {
            MenuTextureRotation rotation = Make<MenuTextureRotation>(name, null);
            // The Renderer goes on the same object as the rotation script, and show prints its
            // material's _MainTex offset.
            rotation.rend = rotation.gameObject.AddComponent<Renderer>();
        }

        // MainMenuManager lives on the Canvas root itself, and every panel and text below is its
        // child, so their activeInHierarchy depends on the canvas staying active.
        MainMenuManager menu = Make<MainMenuManager>("Canvas", null);
        GameObject canvas = menu.gameObject;
        menu.cashText = Make<Text>("CashText", canvas);
        menu.goldText = Make<Text>("GoldText", canvas);
        menu.energyText = Make<Text>("EnergyText", canvas);
        menu.saveText = Make<Text>("SaveText", canvas);
        menu.saveTexts = new[] { "Your progress is saved.", "Progress saved on this device.", "Game saved." };
        menu.mainMenuPanel = Make("MainMenuPanel", canvas);
        menu.firstTimePanel = Make("FirstTimePanel", canvas, false);
        menu.modeSelectionPanel = Make("ModeSelectionPanel", canvas, false);
        menu.levelSelectionPanel = Make("LevelSelectionPanel", canvas, false);
        menu.weaponSelectionPanel = Make("WeaponSelectionPanel", canvas, false);
        // These two scripts sit on a panel that starts inactive, so they get no Awake until the
        // panel is first activated.
        menu.weaponSelectionPanel.AddComponent<WeaponShopManager>();
        menu.weaponSelectionPanel.AddComponent<WeaponUpgradeManager>();
        Make<LoadingManager>("LoadingPanel", canvas, false);
        menu.quitPanel = Make("QuitPanel", canvas, false);
        menu.profilePanel = Make("ProfilePanel", canvas, false);
        menu.settingPanel = Make("SettingPanel", canvas, false);
        menu.dailyRewardPanel = Make("DailyRewardPanel", canvas, false);
        menu.shopPanel = Make("ShopPanel", canvas, false);
        menu.megaBundlePanel = Make("MegaBundlePanel", canvas, false);
        menu.spinWheelPanel = Make("SpinWheelPanel", canvas, false);

        ModeSelectionManager modes = menu.modeSelectionPanel.AddComponent<ModeSelectionManager>();
        modes.modeSelectionPanel = menu.modeSelectionPanel;
        modes.levelSelectionPanel = menu.levelSelectionPanel;
        modes.modes = new GameObject[3];
        for (int i = 1; i <= 3; i++)
        {
            // Slot i - 1 holds Mode i, so Mode2 is modes[1] and gets an active LockImage child.
            modes.modes[i - 1] = Make("Mode" + i, menu.modeSelectionPanel);
            // Mode 1 is always unlocked, so its lock never shows.
            Make("LockImage", modes.modes[i - 1], i > 1);
        }

        LevelSelectionManager levels = menu.levelSelectionPanel.AddComponent<LevelSelectionManager>();
        levels.modeSelectionPanel = menu.modeSelectionPanel;
        levels.levelSelectionPanel = menu.levelSelectionPanel;
        levels.weaponSelectionPanel = menu.weaponSelectionPanel;
        levels.level1_10Panel = Make("Level1_10Panel", menu.levelSelectionPanel, false);
        levels.level11_20Panel = Make("Level11_20Panel", menu.levelSelectionPanel, false);
        levels.level21_30Panel = Make("Level21_30Panel", menu.levelSelectionPanel, false);
        levels.levels = new GameObject[30];
        for (int n = 1; n <= 30; n++)
        {
            // Picks the page by number: level 10 goes under Level1_10Panel, 11 under
            // Level11_20Panel and 25 under Level21_30Panel.
            GameObject panel = n <= 10 ? levels.level1_10Panel : n <= 20 ? levels.level11_20Panel : levels.level21_30Panel;
            levels.levels[n - 1] = Make("Level" + n, panel);
            Make<Text>("Text", levels.levels[n - 1]).text = n.ToString();
            // Level 1 is always unlocked, so its lock never shows.
            Make("LockImage", levels.levels[n - 1], n > 1);
        }
        // NextButton and MissionInfoText start hidden; the text object carries both a Text and the
        // TextTyper, whose message starts empty.
        levels.nextButton = Make("NextButton", menu.levelSelectionPanel, false);
        levels.missionInfoText = Make("MissionInfoText", menu.levelSelectionPanel, false);
        levels.missionInfoText.AddComponent<Text>();
        levels.textTyper = levels.missionInfoText.AddComponent<TextTyper>();
        levels.textTyper.letterPause = 0.05f;
        levels.textTyper.message = "";

        PlayerProfile profile = menu.profilePanel.AddComponent<PlayerProfile>();
        // The name field is an InputField, so show prints it as input=, while the counters below
        // are plain Text.
        profile.name = Make<InputField>("NameInputField", menu.profilePanel);
        profile.kills = Make<Text>("KillsText", menu.profilePanel);
        profile.playerDeath = Make<Text>("DeathsText", menu.profilePanel);
        profile.headShots = Make<Text>("HeadShotsText", menu.profilePanel);
        profile.gunsBought = Make<Text>("GunsBoughtText", menu.profilePanel);
        profile.itemsBought = Make<Text>("ItemsBoughtText", menu.profilePanel);

        menu.low = Make<Toggle>("Low", menu.settingPanel);
        menu.medium = Make<Toggle>("Medium", menu.settingPanel);
        menu.high = Make<Toggle>("High", menu.settingPanel);
        menu.musicOFFButton = Make("MusicOFFButton", menu.settingPanel);
        menu.soundOFFButton = Make("SoundOFFButton", menu.settingPanel);

        SpinWheelManager wheel = Make<SpinWheelManager>("Wheel", menu.spinWheelPanel);
        // Eight prizes, one per value from 1 to 8; the curve rises in a straight line from 0 at
        // time 0 to 1 at time 1, so Evaluate(0.25) gives 0.25.
        wheel.prize = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8 };
        wheel.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        wheel.timeText = Make<Text>("TimeText", menu.spinWheelPanel);
        wheel.rewardPanel = Make("RewardPanel", menu.spinWheelPanel, false);
        // The four reward panels sit under RewardPanel, so one is seen only when both it and
        // RewardPanel are active.
        wheel.grenadePanel = Make("GrenadePanel", wheel.rewardPanel, false);
        wheel.cashPanel = Make("CashPanel", wheel.rewardPanel, false);
        wheel.goldPanel = Make("GoldPanel", wheel.rewardPanel, false);
        wheel.energyPanel = Make("EnergyPanel", wheel.rewardPanel, false);
    }

    static void Game()
    {
        GameManager game = Make<GameManager>("GameManager", null);
        game.fpsPlayer = Make<FPSPlayer>("FPSPlayer", null).gameObject;
        game.uiCanvas = Make("UICanvas", null);
        game.gamePlayPanel = Make("GamePlayPanel", game.uiCanvas);
        game.enemyKilledText = Make<Text>("KillsText", game.gamePlayPanel);
        game.headShotText = Make<Text>("HeadShotsText", game.gamePlayPanel);
        game.shieldCountText = Make<Text>("ShieldCountText", game.gamePlayPanel);
        // Both fill images start at fillAmount 1, and the double reward button below starts
        // interactable, the UI defaults.
        game.healthFillImage = Make<Image>("HealthFill", game.gamePlayPanel);
        game.shieldHalthFillImage = Make<Image>("ShieldFill", game.gamePlayPanel);
        // The pause, result, loading and shop panels are roots, not children of UICanvas, so they
        // show or hide independently of it.
        game.pausePanel = Make("PausePanel", null, false);
        game.levelCompletePanel = Make("LevelCompletePanel", null, false);
        game.cashRewardText = Make<Text>("CashRewardText", game.levelCompletePanel);
        game.goldRewardText = Make<Text>("GoldRewardText", game.levelCompletePanel);
        game.doubleRewardButton = Make<Button>("DoubleRewardButton", game.levelCompletePanel);
        game.levelFailPanel = Make("LevelFailPanel", null, false);
        game.loadingPanel = Make("LoadingPanel", null, false);
        game.shopPanel = Make("ShopPanel", null, false);
    }

    static void Mode1()
    {
        LevelLoadingManager loader = Make<LevelLoadingManager>("LevelLoadingManager", null);
        // Ten levels become children of the loader object, all active, with levels[n - 1] holding
        // level n.
        loader.levels = new GameObject[10];
        for (int n = 1; n <= 10; n++)
        {
            loader.levels[n - 1] = Make("Level" + n, loader.gameObject);
            // Each start point sits at (10n, 0, 5n), so Level3's is at (30, 0, 15); as none is at
            // the origin, show prints every one with its position.
            Make("StartingPoint", loader.levels[n - 1]).transform.position = new Vector3(10 * n, 0, 5 * n);
        }
    }
}
