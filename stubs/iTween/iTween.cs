// Stand-in for the iTween asset: ScaleBy, MoveAdd and MoveUpdate really move or scale the transform over the
// given time (a component on the object does the tween each frame and removes itself at the end). Only the
// easings the game names are here: linear and easeOutElastic.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutElastic
    }

    bool scaling;
    Vector3 from;
    Vector3 to;
    float duration;
    float elapsed;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Multiplies the scale by "amount" over "time" seconds.</summary>
    public static void ScaleBy(GameObject target, Hashtable args)
    {
        Vector3 amount = (Vector3)args["amount"];
        float time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        EaseType ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        Vector3 start = target.transform.localScale;
        Start(target, true, start, Vector3.Scale(start, amount), time, ease);
    }

    /// <summary>Moves the object by amount over time seconds.</summary>
    public static void MoveAdd(GameObject target, Vector3 amount, float time)
    {
        Vector3 start = target.transform.position;
        Start(target, false, start, start + amount, time, EaseType.linear);
    }

    /// <summary>Moves the object to position over time seconds.</summary>
    public static void MoveUpdate(GameObject target, Vector3 position, float time)
    {
        Start(target, false, target.transform.position, position, time, EaseType.linear);
    }

    static void Start(GameObject target, bool scaling, Vector3 from, Vector3 to, float time, EaseType ease)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.scaling = scaling;
        tween.from = from;
        tween.to = to;
        tween.duration = time;
        tween.ease = ease;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        Vector3 value = from + (to - from) * Ease(t);
        if (scaling) transform.localScale = value;
        else transform.position = value;
        if (t >= 1f) Destroy(this);
    }

    float Ease(float t)
    {
        if (ease == EaseType.linear || t <= 0f || t >= 1f) return t;
        float period = 0.3f;
        return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - period / 4f) * (2f * Mathf.PI) / period) + 1f;
    }
}
