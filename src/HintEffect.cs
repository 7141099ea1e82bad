using UnityEngine;

/// <summary>
/// The ring that marks the hinted swap: it follows the middle of the two hinted cells and hides when there
/// is no hint.
/// </summary>
public class HintEffect : MonoBehaviour
{
    public GameObject ring;

    public void MoveRing(Transform first, Transform second)
    {
        ring.SetActive(true);
        transform.position = Vector3.Lerp(transform.position, (first.position + second.position) / 2, 0.5f);
    }

    public void Stop()
    {
        ring.SetActive(false);
    }
}
