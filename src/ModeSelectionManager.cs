/*
 * Shows which game modes are unlocked and sends a mode choice either straight to the level panel
 * or through a rewarded video that unlocks it. Unlock state lives in PlayerPrefs keys "MODE-n",
 * with n counting from 1. The chosen mode is also stored under "SELECTEDMODEINDEX", so Success can
 * read it back when the ad callback fires.
 */
using UnityEngine;

public class ModeSelectionManager : MonoBehaviour
{
    public GameObject modeSelectionPanel, levelSelectionPanel;
    public GameObject[] modes;
    public int nowIndex;

    void OnEnable()
    {
        InitModes();
    }

    void InitModes()
    {
        // Mode n sits at modes[n-1]. Mode 1 is skipped because it is marked unlocked just after
        // the loop.
        for (int i = 2; i <= modes.Length; i++)
        {
            if (PlayerPrefs.GetInt("MODE-" + i).Equals(1))
            {
                modes[i - 1].transform.Find("LockImage").gameObject.SetActive(false);
            }
        }

        PlayerPrefs.SetInt("MODE-1", 1);
    }

    void ShowPanel(GameObject panelToShow)
    {
        modeSelectionPanel.SetActive(false);
        levelSelectionPanel.SetActive(false);
        panelToShow.SetActive(true);
    }

    public void _ModeButton(int index)
    {
        nowIndex = index;
        MusicController.Instance.PlayButtonSound();
        PlayerPrefs.SetInt("SELECTEDMODEINDEX", index);

        // An unset key reads as 0, so any mode never unlocked takes the ad path.
        if (PlayerPrefs.GetInt("MODE-" + index).Equals(1))
        {
            AndroidTool.single.InsertFunc();
            ShowPanel(levelSelectionPanel);
        }
        else
        {
            // Success runs as the ad callback, so nowIndex must still hold this index when it
            // fires.
            AndroidTool.single.CallAdEvent(AndroidToolEnum.video, Success);
        }
    }

    public void Success()
    {
        // Only modes 2 and 3 hide their first child here. Any other index is unlocked in
        // PlayerPrefs with no visual change until the next OnEnable.
        if (PlayerPrefs.GetInt("SELECTEDMODEINDEX") == 2)
        {
            modes[1].transform.GetChild(0).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("SELECTEDMODEINDEX") == 3)
        {
            modes[2].transform.GetChild(0).gameObject.SetActive(false);
        }

        PlayerPrefs.SetInt("MODE-" + nowIndex, 1);
    }

    public void _OpenURLButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shootergame");
    }
}
