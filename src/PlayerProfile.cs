/*
 * Fills the profile screen from stored PlayerPrefs stats each time it is enabled and saves edits
 * to the player name.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerProfile : MonoBehaviour
{
    public InputField name;
    public Text kills, playerDeath, headShots, gunsBought, itemsBought;

    void OnEnable()
    {
        // Unset keys show as an empty name or as 0.
        name.text = PlayerPrefs.GetString("PLAYERNAME");
        kills.text = PlayerPrefs.GetInt("KILLS").ToString();
        playerDeath.text = PlayerPrefs.GetInt("PLAYERDEATH").ToString();
        headShots.text = PlayerPrefs.GetInt("TOTALHEADSHOTS").ToString();
        gunsBought.text = PlayerPrefs.GetInt("GUNSBOUGHT").ToString();
        itemsBought.text = PlayerPrefs.GetInt("ITEMSBOUGHT").ToString();
    }

    /// <summary>
    /// Only writes the preference; the InputField already shows the typed name.
    /// </summary>
    public void _SetPlayerName(string name)
    {
        PlayerPrefs.SetString("PLAYERNAME", name);
    }
}
