/*
 * Runs the main menu scene: it keeps one instance reachable through the static field, sets up
 * saved defaults on the first launch, and turns stored music, sound and quality settings into the
 * menu's buttons, toggles and audio. Every value lives in PlayerPrefs, and the read from a missing
 * key gives 0, which is how a fresh install is detected. ShowPanel switches between full-screen
 * panels, while the shop opens as an overlay whose close button hands control back to the weapon
 * screens. The free-reward methods add a fixed amount to a currency, refresh its label and close
 * the shop.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first MainMenuManager to wake; any later copy destroys its own game object
    /// instead.
    /// </summary>
    public static MainMenuManager Instance;

    public GameObject firstTimePanel, mainMenuPanel, levelSelectionPanel, modeSelectionPanel, quitPanel, profilePanel, settingPanel, dailyRewardPanel, shopPanel, spinWheelPanel, weaponSelectionPanel, megaBundlePanel, musicOFFButton, soundOFFButton;

    public Text cashText, goldText, energyText;

    public Text saveText;

    public String[] saveTexts;

    public Toggle low, medium, high;

    [HideInInspector]
    public bool freeCash, freeGold, freeEnergy;

    private AudioSource backgroundMusic;

    void Awake()
    {

        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
        // Needs a scene object named exactly BackgroundMusic that carries an AudioSource, or the
        // music toggles below have nothing to mute.
        backgroundMusic = GameObject.Find("BackgroundMusic").GetComponent<AudioSource>();

        // Random.Range with ints excludes the upper bound, so any element of saveTexts can be
        // picked; an empty array makes the index 0 go out of range.
        saveText.text = saveTexts[UnityEngine.Random.Range(0, saveTexts.Length)];
    }
    // Start is called before the first frame update
    void Start()
    {
        // A one-shot flag: a stored 1 is reset to 0 at once, so the menu opens on mode selection
        // only once per setting of the flag.
        if (PlayerPrefs.GetInt("NEXTBUTTONPRESSED").Equals(1))
        {    
            PlayerPrefs.SetInt("NEXTBUTTONPRESSED", 0);
            ShowPanel(modeSelectionPanel);
        }

        UpdateText();

        // A missing FIRSTTIME key reads as 0, so this block runs on a fresh install and writes the
        // defaults that the MUSIC, SOUND and QUALITY reads below rely on.
        if (PlayerPrefs.GetInt("FIRSTTIME").Equals(0))
        {
            PlayerPrefs.SetInt("FIRSTTIME", 1);
            PlayerPrefs.SetInt("MUSIC", 1);
            PlayerPrefs.SetInt("SOUND", 1);
            PlayerPrefs.SetInt("QUALITY", 0);

            // Marks the M1911 as the equipped and selected weapon, by name and by slot index 1,
            // and grants one shield.
            PlayerPrefs.SetInt("M1911Equipped", 1);
            PlayerPrefs.SetString("SELECTEDWEAPONFORUPGRADE", "M1911");
            PlayerPrefs.SetInt("SELECTEDWEAPON", 1);
            PlayerPrefs.SetInt("1Equipped", 1);
            PlayerPrefs.SetInt("SHIELDCOUNT", 1);

            // Each weapon gets four keys, its name followed by DAMAGE, BURST, BULLETS or RANGE and
            // then LEVEL; BURST starts at 0 for the first seven weapons and at 1 for the rest.
            PlayerPrefs.SetInt("M1911DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("M1911BURSTLEVEL", 0);
            PlayerPrefs.SetInt("M1911BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("M1911RANGELEVEL", 1);

            PlayerPrefs.SetInt("ShotgunDAMAGELEVEL", 1);
            PlayerPrefs.SetInt("ShotgunBURSTLEVEL", 0);
            PlayerPrefs.SetInt("ShotgunBULLETSLEVEL", 1);
            PlayerPrefs.SetInt("ShotgunRANGELEVEL", 1);

            PlayerPrefs.SetInt("MP5DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("MP5BURSTLEVEL", 0);
            PlayerPrefs.SetInt("MP5BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("MP5RANGELEVEL", 1);

            PlayerPrefs.SetInt("AK47DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("AK47BURSTLEVEL", 0);
            PlayerPrefs.SetInt("AK47BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("AK47RANGELEVEL", 1);

            PlayerPrefs.SetInt("M4DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("M4BURSTLEVEL", 0);
            PlayerPrefs.SetInt("M4BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("M4RANGELEVEL", 1);

            PlayerPrefs.SetInt("C46DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("C46BURSTLEVEL", 0);
            PlayerPrefs.SetInt("C46BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("C46RANGELEVEL", 1);

            PlayerPrefs.SetInt("MK16DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("MK16BURSTLEVEL", 0);
            PlayerPrefs.SetInt("MK16BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("MK16RANGELEVEL", 1);

            PlayerPrefs.SetInt("AS50DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("AS50BURSTLEVEL", 1);
            PlayerPrefs.SetInt("AS50BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("AS50RANGELEVEL", 1);

            PlayerPrefs.SetInt("S32ADAMAGELEVEL", 1);
            PlayerPrefs.SetInt("S32ABURSTLEVEL", 1);
            PlayerPrefs.SetInt("S32ABULLETSLEVEL", 1);
            PlayerPrefs.SetInt("S32ARANGELEVEL", 1);

            PlayerPrefs.SetInt("KSR29DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("KSR29BURSTLEVEL", 1);
            PlayerPrefs.SetInt("KSR29BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("KSR29RANGELEVEL", 1);

            PlayerPrefs.SetInt("DragonOvDAMAGELEVEL", 1);
            PlayerPrefs.SetInt("DragonOvBURSTLEVEL", 1);
            PlayerPrefs.SetInt("DragonOvBULLETSLEVEL", 1);
            PlayerPrefs.SetInt("DragonOvRANGELEVEL", 1);

            PlayerPrefs.SetInt("MSRDAMAGELEVEL", 1);
            PlayerPrefs.SetInt("MSRBURSTLEVEL", 1);
            PlayerPrefs.SetInt("MSRBULLETSLEVEL", 1);
            PlayerPrefs.SetInt("MSRRANGELEVEL", 1);


            // Load the panels
            ShowPanel(firstTimePanel);
        }

        // The stored flag sets both the visible off button and the actual mute state, so the two
        // start in agreement.
        if (PlayerPrefs.GetInt("MUSIC").Equals(1))
        {
            musicOFFButton.SetActive(false);
            backgroundMusic.mute = false;
        }
        else
        {
            musicOFFButton.SetActive(true);
            backgroundMusic.mute = true;
        }

        if (PlayerPrefs.GetInt("SOUND").Equals(1))
        {
            soundOFFButton.SetActive(false);
        }
        else
        {
            soundOFFButton.SetActive(true);
        }

        // The stored value is used directly as a quality level index, 0 on a fresh install.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QUALITY"));

        // Only values 0, 1 and 2 are matched; any other stored level leaves the toggles as they
        // are in the scene.
        switch (PlayerPrefs.GetInt("QUALITY"))
        {
            case 0:
                low.isOn = true;
                medium.isOn = false;
                high.isOn = false;
                break;
            case 1:
                low.isOn = false;
                medium.isOn = true;
                high.isOn = false;
                break;
            case 2:
                low.isOn = false;
                medium.isOn = false;
                high.isOn = true;
                break;
        }
    }
    // Function to show the given panel and hide others
    void ShowPanel(GameObject panelToShow)
    {
        Debug.Log("showChapin");
        mainMenuPanel.SetActive(false);
        firstTimePanel.SetActive(false);
        settingPanel.SetActive(false);
        quitPanel.SetActive(false);
        shopPanel.SetActive(false);
        dailyRewardPanel.SetActive(false);
        spinWheelPanel.SetActive(false);
        levelSelectionPanel.SetActive(false);
        modeSelectionPanel.SetActive(false);
        profilePanel.SetActive(false);
        megaBundlePanel.SetActive(false);

        // Show the specified panel
        panelToShow.SetActive(true);
    }
    /// <summary>
    /// Missing keys read as 0, so a new player sees 0 in each label.
    /// </summary>
    public void UpdateText()
    {
        cashText.text = PlayerPrefs.GetInt("CASH").ToString();
        goldText.text = PlayerPrefs.GetInt("GOLD").ToString();
        energyText.text = PlayerPrefs.GetInt("ENERGY").ToString();
    }
    /// <summary>
    /// Adds the starter bundle to whatever is stored, so a fresh player ends with 250 cash, 30 gold
    /// and 50 energy; grenades and health kits are saved but have no label here.
    /// </summary>
    public void _CollectFirstTimeRewardButton()
    {
        MusicController.Instance.PlayBonusSound();
        ShowPanel(mainMenuPanel);
        PlayerPrefs.SetInt("CASH", PlayerPrefs.GetInt("CASH") + 250);
        PlayerPrefs.SetInt("GOLD", PlayerPrefs.GetInt("GOLD") + 30);
        PlayerPrefs.SetInt("GRENADE", PlayerPrefs.GetInt("GRENADE") + 4);
        PlayerPrefs.SetInt("HEALTHKIT", PlayerPrefs.GetInt("HEALTHKIT") + 6);
        PlayerPrefs.SetInt("ENERGY", PlayerPrefs.GetInt("ENERGY") + 50);
        UpdateText();
    }
    public void _SetPlayerName(string name)
    {
        PlayerPrefs.SetString("PLAYERNAME", name);
    }
    public void _PlayButton()
    {
        MusicController.Instance.PlayButtonSound();

        ShowPanel(modeSelectionPanel);
    }
    public void _SettingButton()
    {
        MusicController.Instance.PlayButtonSound();
        AndroidTool.single.InsertFunc();
        Debug.Log("设置出现插屏");
        ShowPanel(settingPanel);
    }
    /// <summary>
    /// Applies and persists the level; the low, medium and high toggles are not updated here, and
    /// Start reapplies the stored value on the next load.
    /// </summary>
    public void _SetQualitySetting(int index)
    {
        MusicController.Instance.PlayButtonSound();
        QualitySettings.SetQualityLevel(index);
        PlayerPrefs.SetInt("QUALITY", index);
    }
    public void _ProfileButton()
    {
        MusicController.Instance.PlayButtonSound();
        AndroidTool.single.InsertFunc();

        Debug.Log("人物信息出现插屏");
        ShowPanel(profilePanel);
    }
    /// <summary>
    /// The parameter shadows the field of the same name, so whichever button object is passed in is
    /// the one toggled; its active state decides the direction, and an active off button means
    /// music is currently off.
    /// </summary>
    public void _MusicButton(GameObject musicOFFButton)
    {
        MusicController.Instance.PlayButtonSound();

        if (!musicOFFButton.activeSelf)
        {
            PlayerPrefs.SetInt("MUSIC", 0);
            musicOFFButton.SetActive(true);
            // Mute the Music
            backgroundMusic.mute = true;
        }
        else
        {
            PlayerPrefs.SetInt("MUSIC", 1);
            musicOFFButton.SetActive(false);
            // Unmute the Music
            backgroundMusic.mute = false;
        }
    }
    /// <summary>
    /// Same toggle as music but with no audio source to mute; the preference is written before the
    /// click is played.
    /// </summary>
    public void _SoundButton(GameObject soundOFFButton)
    {
        if (!soundOFFButton.activeSelf)
        {
            PlayerPrefs.SetInt("SOUND", 0);
            soundOFFButton.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("SOUND", 1);
            soundOFFButton.SetActive(false);
        }

        MusicController.Instance.PlayButtonSound();
    }
    public void _PrivacyButton()
    {
        Application.OpenURL("https://privacy.example/privacy-policy/");
    }
    public void _QuitButton()
    {
        MusicController.Instance.PlayButtonSound();
        ShowPanel(quitPanel);

    }
    public void _YesButton()
    {
        Application.Quit();
    }
    /// <summary>
    /// Opens the shop on top of the current panel rather than through ShowPanel, so the panel
    /// underneath stays visible.
    /// </summary>
    public void _ShopButton()
    {
        MusicController.Instance.PlayButtonSound();
        AndroidTool.single.InsertFunc();
        Debug.Log("商店出现插屏");
        if (levelSelectionPanel.activeInHierarchy)
        {

        }
        // The weapon shop and upgrade components are disabled while the shop covers them;
        // _BackFromShopButton re-enables them only if that panel is still active then.
        if (weaponSelectionPanel.activeInHierarchy)
        {
            weaponSelectionPanel.GetComponent<WeaponShopManager>().enabled = false;
            weaponSelectionPanel.GetComponent<WeaponUpgradeManager>().enabled = false;
        }
        shopPanel.SetActive(true);
    }
    public void _DailyBonusButton()
    {
        MusicController.Instance.PlayButtonSound();
        AndroidTool.single.InsertFunc();
        Debug.Log("顶部第一个btn出现插屏");
        ShowPanel(dailyRewardPanel);
    }
    public void _SpinWheelButton()
    {
        MusicController.Instance.PlayButtonSound();
        AndroidTool.single.InsertFunc();

        Debug.Log("转盘出现插屏");

        ShowPanel(spinWheelPanel);
    }
    public void _BackToMainMenu()
    {
        MusicController.Instance.PlayButtonSound();
        ShowPanel(mainMenuPanel);
    }
    public void _BackFromShopButton()
    {

        MusicController.Instance.PlayButtonSound();


        if (levelSelectionPanel.activeInHierarchy)
        {

        }
        if (weaponSelectionPanel.activeInHierarchy)
        {
            weaponSelectionPanel.GetComponent<WeaponShopManager>().enabled = true;
            weaponSelectionPanel.GetComponent<WeaponUpgradeManager>().enabled = true;
        }
        shopPanel.SetActive(false);
    }
    public void _BackFromMegaBundleButton()
    {

        MusicController.Instance.PlayButtonSound();

        ShowPanel(mainMenuPanel);
    }
    public void _FreeCashButton()
    {
        Debug.Log("showChapin");
        FreeCashButtonSuccess();

    }

    /// <summary>
    /// Adds 1000 cash, refreshes only the cash label, then closes the shop through
    /// _BackFromShopButton, which also plays the button sound.
    /// </summary>
    public void FreeCashButtonSuccess()
    {
        PlayerPrefs.SetInt("CASH", PlayerPrefs.GetInt("CASH") + 1000);
        cashText.text = PlayerPrefs.GetInt("CASH").ToString();

        _BackFromShopButton();
    }
    public void _FreeGoldButton()
    {
        FreeGoldButtonSuccess();
    }
    /// <summary>
    /// Same pattern as the cash reward, with 150 gold.
    /// </summary>
    public void FreeGoldButtonSuccess()
    {
        PlayerPrefs.SetInt("GOLD", PlayerPrefs.GetInt("GOLD") + 150);
        goldText.text = PlayerPrefs.GetInt("GOLD").ToString();

        _BackFromShopButton();
    }
    public void _FreeEnergyButton()
    {
        FreeEnergyButtonSuccess();
    }
    /// <summary>
    /// Same pattern again, with 100 energy.
    /// </summary>
    public void FreeEnergyButtonSuccess()
    {
        PlayerPrefs.SetInt("ENERGY", PlayerPrefs.GetInt("ENERGY") + 100);
        energyText.text = PlayerPrefs.GetInt("ENERGY").ToString();

        _BackFromShopButton();
    }
    public void MoreButton()
    {
     
    }


    /// <summary>
    /// Each of these three methods only forwards to AndroidTool.single and changes no state here.
    /// </summary>
    public void ExitGame()
    {
   
        AndroidTool.single.Quit();
    }

    public void MoreGame()
    {
        AndroidTool.single.MoreGame();
    }

    public void Kefu()
    {
      
        AndroidTool.single.KeFu();

    }

    public void _CashBundle()
    {

    }
    public void _GoldBundle()
    {

    }
    public void _EnergyBundle()
    {

    }
    public void _MegaBundle()
    {

    }

}
