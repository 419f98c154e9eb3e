// A small working replacement for the iTween tweening add-on, written from the scripts' calls and the
// easing curves' math: RotateTo, ShakePosition and ValueTo, run in the frame loop on the target.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutBack, easeOutElastic, easeInOutSine }

    string kind;
    Hashtable args;
    float elapsed, duration;
    bool running, local;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Turns to the named "x", "y", "z" angles; an axis not named keeps its angle.</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        var tween = Launch(target, "rotate", args);
        tween.local = args["islocal"] is bool b && b;
        tween.from = tween.local ? target.transform.localEulerAngles : target.transform.eulerAngles;
        tween.to = new Vector3(Axis(args, "x", tween.from.x), Axis(args, "y", tween.from.y), Axis(args, "z", tween.from.z));
    }

    /// <summary>Random offsets within the "x", "y", "z" amounts that die out, leaving the object where it was.</summary>
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        var tween = target.components.OfType<iTween>().FirstOrDefault(t => t.kind == "shake" && t.running);
        Vector3 origin = tween != null ? tween.from : target.transform.position;
        tween = Launch(target, "shake", args);
        tween.from = origin;
        tween.to = new Vector3(Axis(args, "x", 0), Axis(args, "y", 0), Axis(args, "z", 0));
    }

    /// <summary>Calls "onupdate" on "onupdatetarget" each frame with the eased value from "from" to "to".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        var tween = Launch(target, "value", args);
        tween.from = (Vector2)args["from"];
        tween.to = (Vector2)args["to"];
    }

    static float Axis(Hashtable args, string key, float keep) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : keep;

    // A new tween of a kind replaces the one of that kind on the object.
    static iTween Launch(GameObject target, string kind, Hashtable args)
    {
        var tween = target.components.OfType<iTween>().FirstOrDefault(t => t.kind == kind) ?? target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.elapsed = 0;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        tween.running = true;
        return tween;
    }

    void Update()
    {
        if (!running) return;
        elapsed += Time.deltaTime;
        float p = Math.Min(1, elapsed / duration);
        running = p < 1;
        float e = Ease(args["easetype"] is EaseType type ? type : EaseType.easeInOutSine, p);
        if (kind == "rotate")
        {
            var angles = new Vector3(Turn(from.x, to.x, e), Turn(from.y, to.y, e), Turn(from.z, to.z, e));
            if (local) transform.localEulerAngles = angles; else transform.eulerAngles = angles;
        }
        else if (kind == "shake")
        {
            float fade = 1 - p;
            transform.position = from + new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), UnityEngine.Random.Range(-to.z, to.z)) * fade;
        }
        else
        {
            Vector2 value = running ? (Vector2)(from + (to - from) * e) : (Vector2)to;
            var receiver = (GameObject)args["onupdatetarget"];
            foreach (var b in receiver.components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, (string)args["onupdate"], value);
        }
    }

    // Goes the short way round.
    static float Turn(float a, float b, float e) => a + (((b - a) % 360 + 540) % 360 - 180) * e;

    static float Ease(EaseType type, float p)
    {
        switch (type)
        {
            case EaseType.easeOutBack:
                const float s = 1.70158f;
                float q = p - 1;
                return q * q * ((s + 1) * q + s) + 1;
            case EaseType.easeOutElastic:
                return p <= 0 ? 0 : p >= 1 ? 1 : (float)(Math.Pow(2, -10 * p) * Math.Sin((p * 10 - 0.75) * 2 * Math.PI / 3) + 1);
            default:
                return (float)(-(Math.Cos(Math.PI * p) - 1) / 2);
        }
    }
}
