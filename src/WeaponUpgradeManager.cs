using UnityEngine;

/// <summary>
/// Sits on the weapon selection panel; the main menu pauses it while the shop covers the panel.
/// </summary>
public class WeaponUpgradeManager : MonoBehaviour
{
}
