/*
 * Drives the level selection screen. It marks which level buttons are unlocked from the LEVEL-n
 * PlayerPrefs keys, shows the button panel for the saved mode, and handles level presses. Pressing
 * an unlocked level saves it as SELECTEDLEVELINDEX, types out a briefing and reveals the next
 * button. Pressing a locked level calls AndroidTool with UnlockLevel as the callback. The next
 * button then moves on to weapon selection.
 */
using UnityEngine;

public class LevelSelectionManager : MonoBehaviour {

	public GameObject modeSelectionPanel;
	public GameObject levelSelectionPanel;
	public GameObject weaponSelectionPanel;
	public GameObject level1_10Panel;
    public GameObject level11_20Panel;
    public GameObject level21_30Panel;
	public GameObject[] levels;
	public GameObject nextButton;
	public GameObject missionInfoText;
	public TextTyper textTyper;

	public int nowIndex;

	/// <summary>
	/// Runs each time the panel is shown, so the lock icons and the visible mode panel reflect any
	/// progress saved since the last visit. The next button stays hidden until an unlocked level is
	/// picked.
	/// </summary>
	void OnEnable()
	{
		nextButton.SetActive (false);
		InitLevels ();
	}

	void InitLevels()
	{
		// Starts at 2 because level i's button is levels[i - 1], and the first button is never
		// touched here.
		for (int i = 2;i<=levels.Length;i++)
		{   
			Debug.Log("LEVEL-"+i);
			Debug.Log(PlayerPrefs.GetInt("LEVEL-" + i));
			if (PlayerPrefs.GetInt("LEVEL-"+i).Equals(1))
			{
				levels[i-1].transform.Find ("LockImage").gameObject.SetActive (false);
			}
		}
		// Level 1 is marked unlocked so that _LevelButton treats it as playable.
		PlayerPrefs.SetInt ("LEVEL-1", 1);
        switch (PlayerPrefs.GetInt("SELECTEDMODEINDEX"))
        {
            case 1:
                {
                    level1_10Panel.SetActive(true);
                    level11_20Panel.SetActive(false);
                    level21_30Panel.SetActive(false);



                    break;
                }
            case 2:
                {
                    level1_10Panel.SetActive(false);
                    level11_20Panel.SetActive(true);
                    level21_30Panel.SetActive(false);


                    break;
                }
            case 3:
                {
                    level1_10Panel.SetActive(false);
                    level11_20Panel.SetActive(false);
                    level21_30Panel.SetActive(true);


                    break;
                }
        }
	}
	void ShowPanel(GameObject panelToShow)
	{
        Debug.Log("showChapin");
		modeSelectionPanel.SetActive (false);
		levelSelectionPanel.SetActive (false);
		weaponSelectionPanel.SetActive (false);
		panelToShow.SetActive (true);
	}
	public void _LevelButton(int index)
	{
		MusicController.Instance.PlayButtonSound ();
		// Saved before the lock check, so a locked press records the index too.
		// LevelLoadingManager reads this value when the level loads.
		PlayerPrefs.SetInt ("SELECTEDLEVELINDEX", index);

		if (PlayerPrefs.GetInt ("LEVEL-" + index).Equals(1)) 
		{
			textTyper.enabled = false;
			missionInfoText.SetActive (true);

            switch (index)
            {
                case 1: 
                case 11:
                case 21:
                    {
                        // The enemy counts in these messages match the totalEnemies table in
                        // LevelLoadingManager for the same index.
                        textTyper.message = "3个敌人正在接近你，小心。" ;
                         
                        break;
                    }
                case 2:
                 case 12:
                 case 22:
                    {
                        textTyper.message = "6个敌人正在接近你，小心。";

                        break;
                    }
                case 3:
                 case 13:
                 case 23:
                    {
                        textTyper.message = "10个敌人正在接近你，小心。" ;

                        break;
                    }
                case 4:
                 case 14:
                 case 24:
                    {
                        textTyper.message = "12个敌人正在接近你，小心。";
                         break;
                    }
                case 5:
                 case 15:
                 case 25:
                    {
                        textTyper.message = "14个敌人正在接近你，小心。";
                         break;
                    }
                case 6:
                 case 16:
                 case 26:
                    {
                        textTyper.message = "16个敌人正在接近你，小心。";
                         break;
                    }
                case 7:
                 case 17:
                 case 27:
                    {
                        textTyper.message = "18个敌人正在接近你，小心。";
                         break;
                    }
                case 8:
                 case 18:
                 case 28:
                    {
                        textTyper.message = "20个敌人正在接近你，小心。";
                         break;
                    }
                
                 case 9:
                case 19:
                case 29:
                    {
                        textTyper.message = "23个敌人正在接近你，小心。";
                        break;
                    }
                 case 10:
                case 20:
                case 30:
                    {
                        textTyper.message = "25个敌人正在接近你，小心。";
                        break;
                    }
                   
            }
			textTyper.enabled = true;
			nextButton.SetActive (true);
            
		} 
		else {
			nowIndex = index;
            // nowIndex holds the pressed level, so UnlockLevel, passed here as the callback, knows
            // which level to open.
            AndroidTool.single.CallAdEvent(AndroidToolEnum.video,UnlockLevel);
            nextButton.SetActive (false);
		}
	}
	public void UnlockLevel(){
				PlayerPrefs.SetInt ("LEVEL-"+nowIndex, 1);
            // Hides child 1 of the level's button in its mode panel. The child index is the level
            // minus the panel's first level, so level 23 uses child 2 of level21_30Panel.
            if(nowIndex<=10 && nowIndex!=1){
			    level1_10Panel.transform.GetChild (nowIndex - 1).transform.GetChild (1).gameObject.SetActive (false);
            }else if(nowIndex<=20){
                 level11_20Panel.transform.GetChild (nowIndex - 11).transform.GetChild (1).gameObject.SetActive (false);
            }else{
                level21_30Panel.transform.GetChild (nowIndex - 21).transform.GetChild (1).gameObject.SetActive (false);
            }
            
	}

	public void _NextButton()
	{
		
        AndroidTool.single.InsertFunc();

		// ShowPanel hides the mode, level and weapon panels before showing the target.
		ShowPanel (weaponSelectionPanel);
	}
	public void _BackToModeSelectionButton()
	{
		ShowPanel (modeSelectionPanel);
	}
}
