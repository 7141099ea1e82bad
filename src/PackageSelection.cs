using UnityEngine;

/// <summary>
/// The pack selection screen.
/// </summary>
public class PackageSelection : MonoBehaviour
{
}
