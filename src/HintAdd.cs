using UnityEngine;

/// <summary>
/// One bought hint flying from the button that bought it to its target, showing num; it goes on arrival.
/// </summary>
public class HintAdd : MonoBehaviour
{
    public Transform target;
    public Transform startTransform;
    public int num;
    public float speed = 10f;

    void Start()
    {
        transform.position = startTransform.position;
        tk2dTextMesh label = GetComponent<tk2dTextMesh>();
        if (label != null)
            label.text = num.ToString();
    }

    void Update()
    {
        Vector3 way = target.position - transform.position;
        float step = speed * Time.deltaTime;
        if (way.magnitude <= step)
        {
            Destroy(gameObject);
            return;
        }
        transform.position += way / way.magnitude * step;
    }
}
