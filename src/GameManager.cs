/*
 * Runs one level of play: it tracks kills, headshots and shields, mirrors them and the health bars
 * into the UI, and switches between the gameplay, pause, shop, result and loading panels. Progress
 * and currency live in PlayerPrefs, which this class both reads and writes, so rewards, unlocks
 * and shield counts persist between scenes. Enemy deaths come in through OnEnemyKilled. Once the
 * kill count reaches totalEnemies, ShowLevelComplete pays out, unlocks the next level and freezes
 * time. Buttons that leave the level restore Time.timeScale before loading, because the frozen
 * scale would otherwise carry into the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in MakeSingleton during Awake. Other scripts reach fpsPlayer, totalEnemies and
    /// UpdateText through it, so they need this object's Awake to have run first.
    /// </summary>
    public static GameManager Instance;
    public GameObject fpsPlayer;
    public GameObject uiCanvas;
    public GameObject gamePlayPanel;
    public GameObject pausePanel;
    public GameObject levelCompletePanel;
    public GameObject levelFailPanel;
    public GameObject loadingPanel;
    public GameObject shopPanel;
    public Text enemyKilledText;
    public Text headShotText;
    public Text cashRewardText;
    public Text goldRewardText;
    public Text shieldCountText;
    public Image healthFillImage;
    public Image shieldHalthFillImage;
    public Button doubleRewardButton;
    /// <summary>
    /// Each headshot adds 25 cash and 2 gold at level end. The count is also added to the lifetime
    /// TOTALHEADSHOTS on both a win and a loss.
    /// </summary>
    [HideInInspector]
    public int headShots;
    /// <summary>
    /// Set by LevelLoadingManager from the selected level index. OnEnemyKilled compares the kill
    /// count against it to end the level.
    /// </summary>
    [HideInInspector]
    public int totalEnemies;
    [HideInInspector]
    public int enemyKilled;
    [HideInInspector]
    public bool isShieldOn;
    [HideInInspector]
    public bool getTwoShields;
    [HideInInspector]
    public bool isDoubleReward;
    /// <summary>
    /// Filled by ShowLevelComplete and read again by GiveDoubleRewardSuccess, so the double reward
    /// repeats exactly the amount just paid, headshot bonus included.
    /// </summary>
    int cashReward;
    int goldReward;

    void Awake()
    {
        Debug.Log("Awake");
        MakeSingleton();
        //新场景
        Debug.Log("加载");
        // Additive loading adds the scene alongside the current one instead of replacing it, so
        // this manager and its UI stay in place next to the loaded content.
        SceneManager.LoadScene("Mode-1", LoadSceneMode.Additive);
        
    }
    void Start()
    {
        doubleRewardButton.interactable = true;
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows zero shields.
        shieldCountText.text = PlayerPrefs.GetInt("SHIELDCOUNT").ToString();
    }
    void MakeSingleton()
    {
        // A second GameManager destroys its own GameObject and leaves the first instance
        // registered.
        if (Instance != null)
            Destroy(gameObject);
        else
            Instance = this;
    }
    /// <summary>
    /// Disables the canvas and every panel listed, then enables the requested one. gamePlayPanel is
    /// not in the list, so callers returning to play re-enable uiCanvas themselves.
    /// </summary>
    void ShowPanel(GameObject panelToShow)
    {
         Debug.Log("showChapin");
        uiCanvas.SetActive(false);
        pausePanel.SetActive(false);
        levelCompletePanel.SetActive(false);
        levelFailPanel.SetActive(false);
        loadingPanel.SetActive(false);
        shopPanel.SetActive(false);
        panelToShow.SetActive(true);
    }
    public void UpdateText()
    {
        // Shows progress as killed/total, for example "4/12".
        enemyKilledText.text = enemyKilled + "/" + totalEnemies;
        headShotText.text = headShots.ToString();
        shieldCountText.text = PlayerPrefs.GetInt("SHIELDCOUNT").ToString();

    }
    public void UpdatePlayerHealth(float hitPoints)
    {
        // Health runs from 0 to 100, and dividing by 100 maps it onto the image's 0–1 fill. For
        // example, 35 hit points fill 0.35 of the bar.
        healthFillImage.fillAmount = hitPoints / 100;
    }
    public void UpdateShieldHealth(float hitPoints)
    {
        shieldHalthFillImage.fillAmount = hitPoints / 100;
    }
    public void OnEnemyKilled()
    {
        enemyKilled++;
        UpdateText();
        // KILLS is a lifetime counter kept across levels, separate from the per-level enemyKilled.
        PlayerPrefs.SetInt("KILLS", PlayerPrefs.GetInt("KILLS") + 1);
        // Using >= rather than == still ends the level if the kill count passes the total.
        if (enemyKilled >= totalEnemies)
        {
            StartCoroutine(ShowLevelComplete());
        }
    }
    IEnumerator ShowLevelComplete()
    {
        
        // Sets the base rewards by level index, 1 to 30. An index outside that range matches no
        // case and leaves both fields at their earlier values, which are 0 on a fresh instance.
        switch (PlayerPrefs.GetInt("SELECTEDLEVELINDEX"))
        {
            case 1:
                {
                    cashReward = 150;
                    goldReward = 5;
                    break;
                }
            case 2:
                {
                    cashReward = 170;
                    goldReward = 7;
                    break;
                }
            case 3:
                {
                    cashReward = 150;
                    goldReward = 10;
                    break;
                }
            case 4:
                {
                    cashReward = 170;
                    goldReward = 12;
                    break;
                }
            case 5:
                {
                    cashReward = 200;
                    goldReward = 14;
                    break;
                }
            case 6:
                {
                    cashReward = 210;
                    goldReward = 16;
                    break;
                }
            case 7:
                {
                    cashReward = 220;
                    goldReward = 18;
                    break;
                }
            case 8:
                {
                    cashReward = 230;
                    goldReward = 20;
                    break;
                }
             case 9:
                {
                    cashReward = 240;
                    goldReward = 21;
                    break;
                }
            case 10:
                {
                    cashReward = 250;
                    goldReward = 22;
                    break;
                }
            case 11:
                {
                    cashReward = 260;
                    goldReward = 24;
                    break;
                }
            case 12:
                {
                    cashReward = 270;
                    goldReward = 26;
                    break;
                }
            case 13:
                {
                    cashReward = 280;
                    goldReward = 28;
                    break;
                }
            case 14:
                {
                    cashReward = 290;
                    goldReward = 30;
                    break;
                }
             case 15:
                {
                    cashReward = 300;
                    goldReward = 32;
                    break;
                }
            case 16:
                {
                    cashReward = 310;
                    goldReward = 34;
                    break;
                }
            case 17:
                {
                    cashReward = 320;
                    goldReward = 36;
                    break;
                }
            case 18:
                {
                    cashReward = 330;
                    goldReward = 38;
                    break;
                }
            case 19:
                {
                    cashReward = 340;
                    goldReward = 40;
                    break;
                }
            case 20:
                {
                    cashReward = 350;
                    goldReward = 42;
                    break;
                }
            case 21:
                {
                    cashReward = 360;
                    goldReward = 44;
                    break;
                }
            case 22:
                {
                    cashReward = 370;
                    goldReward = 46;
                    break;
                }
            case 23:
                {
                    cashReward = 380;
                    goldReward = 48;
                    break;
                }
             case 24:
                {
                    cashReward = 390;
                    goldReward = 50;
                    break;
                }
            case 25:
                {
                    cashReward = 400;
                    goldReward = 52;
                    break;
                }
            case 26:
                {
                    cashReward = 410;
                    goldReward = 54;
                    break;
                }
            case 27:
                {
                    cashReward = 420;
                    goldReward = 56;
                    break;
                }
            case 28:
                {
                    cashReward = 430;
                    goldReward = 58;
                    break;
                }
            case 29:
                {
                    cashReward = 450;
                    goldReward = 60;
                    break;
                }
            case 30:
                {
                    cashReward = 500;
                    goldReward = 70;
                    break;
                }
        }
        // Adds the headshot bonus on top of the base. Level 3 with 2 headshots gives 150 + 50 =
        // 200 cash and 10 + 4 = 14 gold.
        cashReward += (headShots * 25);
        goldReward += (headShots * 2);
        // Currency is credited immediately, before the two-second wait and before the result panel
        // appears.
        PlayerPrefs.SetInt("CASH", PlayerPrefs.GetInt("CASH") + cashReward);
        PlayerPrefs.SetInt("GOLD", PlayerPrefs.GetInt("GOLD") + goldReward);
        cashRewardText.text = "" + cashReward;
        goldRewardText.text = "" + goldReward;

       
        // Unlocks the following level. For example, finishing level 10 writes LEVEL-11 = 1.
        PlayerPrefs.SetInt("LEVEL-" + (PlayerPrefs.GetInt("SELECTEDLEVELINDEX") + 1), 1);

        // Reaching level 11 opens mode 2, and reaching level 21 opens mode 3. Both checks run on
        // every win, so a flag that is already set is simply written again.
        if (PlayerPrefs.GetInt("LEVEL-11").Equals(1))
        {
            PlayerPrefs.SetInt("MODE-2", 1);
        }
        if (PlayerPrefs.GetInt("LEVEL-21").Equals(1))
        {
            PlayerPrefs.SetInt("MODE-3", 1);
        }
        // timeScale is set to 0 only after this wait, because WaitForSeconds counts scaled time
        // and would never finish at zero.
        yield return new WaitForSeconds(2f);
        PlayerPrefs.SetInt("TOTALHEADSHOTS", PlayerPrefs.GetInt("TOTALHEADSHOTS") + headShots);
        ShowPanel(levelCompletePanel);
        //Chapin
        AndroidTool.single.InsertFunc();
        // Freezes scaled time while the result panel is up. The buttons that leave the panel set
        // it back to 1.
        Time.timeScale = 0;
    }
    /// <summary>
    /// Credits the second reward straight away through GiveDoubleRewardSuccess.
    /// </summary>
    public void GiveDoubleReward()
    {
        Debug.Log("showShipin");
        GiveDoubleRewardSuccess();
    }

    public void GiveDoubleRewardSuccess()
    {
        // Adds the same cashReward and goldReward a second time, so the player ends with twice the
        // payout. A 200-cash win gives another 200, and the label shows 400.
        PlayerPrefs.SetInt("CASH", PlayerPrefs.GetInt("CASH") + cashReward);
        PlayerPrefs.SetInt("GOLD", PlayerPrefs.GetInt("GOLD") + goldReward);
        cashRewardText.text = "" + cashReward * 2;
        goldRewardText.text = "" + goldReward * 2;
        // Disabling the button stops it from crediting the reward again. Start turns it back on
        // for the next level.
        doubleRewardButton.interactable = false;
    }
    /// <summary>
    /// This is a public coroutine, so callers must run it through StartCoroutine. It records the
    /// death and shows the panel only after half a second of scaled time.
    /// </summary>
    public IEnumerator ShowLevelFail()
    {
        
        yield return new WaitForSeconds(0.5f);
        PlayerPrefs.SetInt("PLAYERDEATH", PlayerPrefs.GetInt("PLAYERDEATH") + 1);
        PlayerPrefs.SetInt("TOTALHEADSHOTS", PlayerPrefs.GetInt("TOTALHEADSHOTS") + headShots);
        ShowPanel(levelFailPanel);

        //Chapin
        AndroidTool.single.InsertFunc();

        Time.timeScale = 0;
    }

    /// <summary>
    /// Starts the asynchronous load first, then shows the loading panel and yields once per frame
    /// until Unity reports the load is done.
    /// </summary>
    IEnumerator ShowLoading(string sceneName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
        ShowPanel(loadingPanel);
        while (!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            yield return null;
        }
    }



    #region Buttons methods


    public void _PauseButton()
    {
        ShowPanel(pausePanel);
        // _ResumeButton undoes both the panel switch and the frozen time.
        Time.timeScale = 0;
         //chapin
        AndroidTool.single.InsertFunc();



    }
    public void _ResumeButton()
    {
        Time.timeScale = 1;
        ShowPanel(gamePlayPanel);
        uiCanvas.SetActive(true);
    }
    public void _RestartButton()
    {   
        Debug.Log("showChapin");
        // timeScale persists across scene loads, so it is reset to 1 before loading, or the next
        // scene would start frozen.
        Time.timeScale = 1;
        StartCoroutine(ShowLoading("Game"));
       
    }
    public void _MainMenuButton()
    {
        Debug.Log("showChapin");
        Time.timeScale = 1;
       
        StartCoroutine(ShowLoading("MainMenu"));
    }

    public void _NextButton()
    {
        Debug.Log("showChapin");
        Time.timeScale = 1;
         // Sets NEXTBUTTONPRESSED before loading MainMenu; this file only writes the key.
         PlayerPrefs.SetInt("NEXTBUTTONPRESSED", 1);
        StartCoroutine(ShowLoading("MainMenu"));

    }
    public void _ShieldButton()
    {
        // If a shield is already on and shields remain, nothing happens. If none remain, the press
        // goes to _TenShields instead.
        if (!isShieldOn && PlayerPrefs.GetInt("SHIELDCOUNT")>0)
        {
             // Success is handed to AndroidTool.single.CallAdEvent as a callback, so the shield is
             // granted only when that callback is invoked.
             AndroidTool.single.CallAdEvent(AndroidToolEnum.video,Success);
           
        }
        else if(PlayerPrefs.GetInt("SHIELDCOUNT")<=0){
            _TenShields();
        }
    }

    /// <summary>
    /// Gives a full shield: 100 shield points on the player's FPSPlayer component, a full bar, and
    /// one shield taken off the saved count.
    /// </summary>
    public void Success(){
                isShieldOn = true;
                fpsPlayer.GetComponent<FPSPlayer>().shieldPoints = 100;
                shieldHalthFillImage.fillAmount = 1;
                PlayerPrefs.SetInt("SHIELDCOUNT",PlayerPrefs.GetInt("SHIELDCOUNT")-1);
                shieldCountText.text = PlayerPrefs.GetInt("SHIELDCOUNT").ToString();
    }
    public void _PlusButton()
    {
        ShowPanel(shopPanel);
        // Opening the shop pauses the game. _BackButton restores time and the gameplay UI.
        Time.timeScale = 0;
    }
    public void _BackButton()
    {
        Time.timeScale = 1;
        ShowPanel(gamePlayPanel);
        uiCanvas.SetActive(true);
    }
    public void _DoubleRewardButton()
    {
        
        // Only records the choice; the crediting itself happens in GiveDoubleRewardSuccess.
        isDoubleReward = true;
    }

    public void _WatchVideoButton()
    {
        getTwoShields = true;
    }
    public void _TenShields()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.video,TenShieldsSuccess);
    }
    /// <summary>
    /// Adds 5 to the saved shield count and refreshes the labels through UpdateText.
    /// </summary>
    public void TenShieldsSuccess()
    {
        PlayerPrefs.SetInt("SHIELDCOUNT", PlayerPrefs.GetInt("SHIELDCOUNT") + 5);
        UpdateText();
    }
    public void _MegaBundle()
    {
    }
    #endregion
}
