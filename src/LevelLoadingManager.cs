/*
 * Sets up the chosen level when the scene starts. It shows only the level object for the saved
 * mode and level index, moves the player to its starting point, and tells GameManager how many
 * kills end the level. It depends on GameManager.Instance already existing.
 */
using UnityEngine;

public class LevelLoadingManager : MonoBehaviour {
	public GameObject[] levels;
	int currentLevel;

	void Awake () 
	{
		// Every level starts hidden, so only the selected one is left active.
		HideAllLevels ();
        // Each mode holds ten levels with global indices 1–10, 11–20 and 21–30. Subtracting the
        // mode's first index gives the array slot, so level 14 in mode 2 uses levels[3].
        switch (PlayerPrefs.GetInt("SELECTEDMODEINDEX"))
        {
            case 1: {
                  levels[PlayerPrefs.GetInt("SELECTEDLEVELINDEX") - 1].SetActive(true);

                break;
            }

             case 2: {
                  levels[PlayerPrefs.GetInt("SELECTEDLEVELINDEX") - 11].SetActive(true);

                break;
            }
            case 3: {
                  levels[PlayerPrefs.GetInt("SELECTEDLEVELINDEX") - 21].SetActive(true);

                break;
            }
        }

        
		// GameObject.Find returns only active objects, so this lookup comes after the selected
		// level has been switched on.
		GameManager.Instance.fpsPlayer.transform.position = GameObject.Find("StartingPoint").transform.position;
		currentLevel = PlayerPrefs.GetInt("SELECTEDLEVELINDEX");
        // The count repeats every ten levels: levels 4, 14 and 24 all need 12 kills.
        switch (currentLevel)
        {
            case 1: 
            case 11:
            case 21:
                {
                    GameManager.Instance.totalEnemies = 3;
                    break;
                }
            case 2:
            case 12:
            case 22:
                {
                    GameManager.Instance.totalEnemies = 6;
                    break;
                }
            case 3: 
            case 13:
            case 23:
                {
                    GameManager.Instance.totalEnemies = 10;
                    break;
                }
            case 4: 
            case 14:
            case 24:
                {
                    GameManager.Instance.totalEnemies = 12;
                    break;
                }
            case 5: 
            case 15:
            case 25:
                {
                    GameManager.Instance.totalEnemies = 14;
                    break;
                }
            case 6: 
            case 16:
            case 26:
                {
                    GameManager.Instance.totalEnemies = 16;
                    break;
                }
            case 7: 
            case 17:
            case 27:
                {
                    GameManager.Instance.totalEnemies = 18;
                    break;
                }
            case 8: 
            case 18:
            case 28:
                {
                    GameManager.Instance.totalEnemies = 20;
                    break;
                }
            case 9: 
            case 19:
            case 29:
                {
                    GameManager.Instance.totalEnemies = 23;
                    break;
                }
            case 10: 
            case 20:
            case 30:
                {
                    GameManager.Instance.totalEnemies = 25;
                    break;
                }
             
        }
		// Refreshes the kill label so it shows 0 out of the new total.
		GameManager.Instance.UpdateText ();
	}

	public void HideAllLevels ()
	{
		foreach (GameObject level in levels)
		{
			level.SetActive (false); 
		}
	}
}
