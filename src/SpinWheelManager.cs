/*
 * Runs a prize wheel. A spin picks a random slot, turns the wheel to it with an eased coroutine,
 * then shows a reward panel whose prize the collect button grants. Spins are either free, gated by
 * the "FREESPIN" flag and a 12-hour cooldown stored in "SPINTIME", or bought for 5 gold.
 * itemNumber is shared between the spin and collect paths, so collecting always grants the latest
 * spin's slot.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SpinWheelManager : MonoBehaviour
{
    public static SpinWheelManager Instance;

    public GameObject rewardPanel, grenadePanel, cashPanel, goldPanel, energyPanel;

    public Text timeText;

    /// <summary>
    /// Prize codes per slot, in wheel order. Codes 1–8 map in pairs to energy, gold, cash and
    /// grenade; other codes show and grant nothing.
    /// </summary>
    public List<int> prize;

    public AnimationCurve animationCurve;

    bool spinning;

    /// <summary>
    /// freeSpins starts at 0 and is not stored, so it resets with each new component.
    /// </summary>
    int anglePerItem, itemNumber, freeSpins;

    [HideInInspector]
    public bool isFreeSpin;

    void OnDisable()
    {
        // Hides a pending reward panel when the wheel is disabled, leaving that prize uncollected.
        rewardPanel.SetActive(false);
    }

    void Start()
    {
        MakeSingleton();

        if (PlayerPrefs.GetInt("FIRSTTIMESPIN").Equals(0))
        {
            PlayerPrefs.SetInt("FIRSTTIMESPIN", 1);
            PlayerPrefs.SetInt("FREESPIN", 1);
        }

        // Integer division: 8 slots give 45 degrees each, and a count that does not divide 360
        // leaves a remainder no slot covers.
        anglePerItem = 360 / prize.Count;
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("FREESPIN").Equals(0))
        {
            string oldDateTime = PlayerPrefs.GetString("SPINTIME");
            // SPINTIME is written by _FreeButton with DateTime.Now.ToString() and parsed back here
            // each frame while the flag is 0.
            DateTime oldTime = Convert.ToDateTime(oldDateTime);

            DateTime currentTime = System.DateTime.Now;
            TimeSpan difference = currentTime.Subtract(oldTime);

            if (difference.TotalHours >= 12)
            {
                PlayerPrefs.SetInt("FREESPIN", 1);
            }

            // Counts down to the 12-hour mark: after 1h 20m 5s have passed, it shows 10:39:54.
            timeText.text = string.Format("{00:00}:{01:00}:{02:00}", 11 - difference.Hours, 59 - difference.Minutes, 59 - difference.Seconds);
        }
        else
        {
            timeText.text = string.Format("{00:00}:{01:00}:{02:00}", 0, 0, 0);
        }
    }

    void MakeSingleton()
    {
        // Unity's bool conversion of Instance is false when it is unset or destroyed.
        if (Instance)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void ShowPanel(GameObject panelToShow)
    {
        Debug.Log("showChapin");
        grenadePanel.SetActive(false);
        cashPanel.SetActive(false);
        goldPanel.SetActive(false);
        energyPanel.SetActive(false);
        panelToShow.SetActive(true);
    }

    IEnumerator SpinWheel(float time, float maxAngle)
    {
        spinning = true;

        float timer = 0.0f;
        float startAngle = transform.eulerAngles.z;
        // maxAngle becomes the distance from the current angle, so the wheel always ends on the
        // absolute target. For example, from 90 to 1935 it turns 1845 degrees.
        maxAngle -= startAngle;

        while (timer < time)
        {
            // The curve maps the elapsed fraction 0..1 to the share of the turn done, which shapes
            // the easing.
            float angle = maxAngle * animationCurve.Evaluate(timer / time);
            transform.eulerAngles = new Vector3(0f, 0f, angle + startAngle);
            timer += Time.deltaTime;
            yield return 0;
        }

        // Snaps to the exact target because the last frame's fraction stayed below 1.
        transform.eulerAngles = new Vector3(0f, 0f, maxAngle + startAngle);
        spinning = false;
        rewardPanel.SetActive(true);

        // Picks the panel for the prize code; _CollectButton repeats the same pairing to grant it.
        if (prize[itemNumber] == 1 || prize[itemNumber] == 6)
        {
            ShowPanel(energyPanel);
        }
        else if (prize[itemNumber] == 2 || prize[itemNumber] == 4)
        {
            ShowPanel(goldPanel);
        }
        else if (prize[itemNumber] == 3 || prize[itemNumber] == 7)
        {
            ShowPanel(cashPanel);
        }
        else if (prize[itemNumber] == 5 || prize[itemNumber] == 8)
        {
            ShowPanel(grenadePanel);
        }
    }

    public void GiveReward()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.video, GiveRewardSuccess);
    }

    public void GiveRewardSuccess()
    {
        Debug.Log("GiveReward");
        // Gives two spins before the cooldown starts, because _FreeButton decrements first and
        // only then checks for zero.
        freeSpins = 2;
        PlayerPrefs.SetInt("FREESPIN", 1);
        timeText.text = string.Format("{00:00}:{01:00}:{02:00}", 0, 0, 0);
    }

    public void _FreeButton()
    {
        MusicController.Instance.PlayButtonSound();

        // The spinning check stops a second press from picking a new slot in mid-spin.
        if (PlayerPrefs.GetInt("FREESPIN").Equals(1) && !spinning)
        {
            itemNumber = UnityEngine.Random.Range(0, prize.Count);
            // 1800 is five full turns. Slot 3 of 45-degree slots gives 1935.
            float angle = 1800 + itemNumber * anglePerItem;
            // Without a video reward, freeSpins goes from 0 to -1, so a single free spin starts
            // the cooldown at once.
            freeSpins -= 1;

            if (freeSpins <= 0)
            {
                PlayerPrefs.SetString("SPINTIME", System.DateTime.Now.ToString());
                PlayerPrefs.SetInt("FREESPIN", 0);
            }

            StartCoroutine(SpinWheel(5f, angle));
        }
    }

    public void _SpinButton()
    {
        MusicController.Instance.PlayButtonSound();
        if (PlayerPrefs.GetInt("GOLD") >= 5)
        {
            if (!spinning)
            {
                // The 5 gold is taken before the spin starts; with less than 5 gold the press only
                // plays the sound.
                PlayerPrefs.SetInt("GOLD", PlayerPrefs.GetInt("GOLD") - 5);
                MainMenuManager.Instance.UpdateText();
                itemNumber = UnityEngine.Random.Range(0, prize.Count);
                float angle = 1800 + itemNumber * anglePerItem;
                StartCoroutine(SpinWheel(5f, angle));
            }
        }
        else
        {

        }
    }

    public void _WatchVideoButton()
    {
        isFreeSpin = true;
    }

    public void _CollectButton()
    {
        MusicController.Instance.PlayButtonSound();
        // Uses itemNumber from the latest spin: energy +10, gold +5, cash +200, grenade +1.
        if (prize[itemNumber] == 1 || prize[itemNumber] == 6)
        {
            PlayerPrefs.SetInt("ENERGY", PlayerPrefs.GetInt("ENERGY") + 10);
        }
        else if (prize[itemNumber] == 2 || prize[itemNumber] == 4)
        {
            PlayerPrefs.SetInt("GOLD", PlayerPrefs.GetInt("GOLD") + 5);
        }
        else if (prize[itemNumber] == 3 || prize[itemNumber] == 7)
        {
            PlayerPrefs.SetInt("CASH", PlayerPrefs.GetInt("CASH") + 200);
        }
        else if (prize[itemNumber] == 5 || prize[itemNumber] == 8)
        {
            PlayerPrefs.SetInt("GRENADE", PlayerPrefs.GetInt("GRENADE") + 1);
        }

        MainMenuManager.Instance.UpdateText();
        // Closing the panel here means each spin's prize is collected through one press.
        rewardPanel.SetActive(false);
    }
}
