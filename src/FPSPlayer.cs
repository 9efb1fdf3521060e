using UnityEngine;

/// <summary>
/// The player in the mission; GameManager fills its shield when a shield is bought.
/// </summary>
public class FPSPlayer : MonoBehaviour
{
    public float shieldPoints;
}
