using UnityEngine;
using System.Collections;

/// <summary>
/// A label of the board's screen. Setting text shows it at once; UpdateLabel shows text followed by Num,
/// when Num is not 0. A label scaled up to shake eases back to its size.
/// </summary>
public class TextInOut : MonoBehaviour
{
    public int Num;
    public float outTime = 0.2f;

    private string _text = "";

    public string text
    {
        get { return _text; }
        set
        {
            _text = value;
            Show(_text);
        }
    }

    void Update()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, 0.2f);
    }

    public void UpdateLabel()
    {
        Show(_text + (Num != 0 ? Num.ToString() : ""));
    }

    /// <summary>
    /// Shrinks the label away over outTime.
    /// </summary>
    public IEnumerator Out()
    {
        for (float t = 0; t < outTime; t += Time.deltaTime)
        {
            transform.localScale = Vector3.one * (1 - t / outTime);
            yield return null;
        }
        transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Grows the label back over outTime.
    /// </summary>
    public IEnumerator In()
    {
        for (float t = 0; t < outTime; t += Time.deltaTime)
        {
            transform.localScale = Vector3.one * (t / outTime);
            yield return null;
        }
        transform.localScale = Vector3.one;
    }

    private void Show(string label)
    {
        tk2dTextMesh mesh = GetComponent<tk2dTextMesh>();
        if (mesh != null)
            mesh.text = label;
    }
}
