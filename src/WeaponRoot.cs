using UnityEngine;

/// <summary>
/// Marks where PlayerRole hangs a weapon effect.
/// </summary>
public class WeaponRoot : MonoBehaviour
{
}
