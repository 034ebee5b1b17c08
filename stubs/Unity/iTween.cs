// Stand-in for the iTween tweening library: MoveTo and RotateTo move or turn the object to the
// target over "time" seconds with the named easing. A new tween of the same kind replaces the old.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutSine, easeInOutExpo }

    bool rotate;
    Vector3 from, to;
    Quaternion fromRotation, toRotation;
    float duration, elapsed;
    EaseType easeType;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Begin(target, args, false);
    public static void RotateTo(GameObject target, Hashtable args) => Begin(target, args, true);

    static void Begin(GameObject target, Hashtable args, bool rotate)
    {
        foreach (var old in target.components.OfType<iTween>().Where(t => t.rotate == rotate).ToList())
        {
            old.enabled = false;
            Destroy(old);
        }
        var tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.from = target.transform.position;
        tween.fromRotation = target.transform.rotation;
        if (rotate) tween.toRotation = Quaternion.Euler((Vector3)args["rotation"]);
        else tween.to = (Vector3)args["position"];
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        // Only an EaseType value is read here, and a missing easetype gives easeInOutSine; iTween
        // itself also accepts the ease as a string name and defaults to easeOutExpo.
        tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeInOutSine;
    }

    public virtual void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
        float e = easeType == EaseType.easeInOutSine ? (1 - MathF.Cos(MathF.PI * t)) / 2
            : t == 0 || t == 1 ? t
            : t < 0.5f ? MathF.Pow(2, 20 * t - 10) / 2 : (2 - MathF.Pow(2, -20 * t + 10)) / 2;
        if (rotate) transform.rotation = Quaternion.Slerp(fromRotation, toRotation, e);
        else transform.position = Vector3.Lerp(from, to, e);
        if (t >= 1)
        {
            enabled = false;
            Destroy(this);
        }
    }
}
