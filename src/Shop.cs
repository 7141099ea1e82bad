using UnityEngine;

/// <summary>
/// The hint shop; hintPricePanel holds the five price buttons "1" to "5".
/// </summary>
public class Shop : MonoBehaviour
{
    public GameObject hintPricePanel;
}
