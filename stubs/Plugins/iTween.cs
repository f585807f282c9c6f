// Stand-in for the iTween tweening plugin: the calls the game makes (ValueTo, PunchPosition,
// PunchRotation, StopByName), stepped by the engine stand-in's frame loop.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string tweenName;
    float delay, time, elapsed;
    // ValueTo
    bool isValue;
    float from, to;
    string onupdate;
    // Punch
    bool isRotation, isLocal;
    Vector3 amount, start;

    static float Get(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;
    }

    static iTween Add(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.tweenName = args.ContainsKey("name") ? (string)args["name"] : null;
        tween.time = Get(args, "time", 1f);
        tween.delay = Get(args, "delay", 0f);
        return tween;
    }

    /// <summary>Sends onupdate(value) to the target each frame as value goes from from to to over time.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = Add(target, args);
        tween.isValue = true;
        tween.from = Get(args, "from", 0f);
        tween.to = Get(args, "to", 0f);
        tween.onupdate = args.ContainsKey("onupdate") ? (string)args["onupdate"] : null;
    }

    /// <summary>Shakes the position by amount (or along y), dying away over time.</summary>
    public static void PunchPosition(GameObject target, Hashtable args)
    {
        Punch(target, args, false);
    }

    /// <summary>Shakes the rotation by amount degrees (or about y), dying away over time.</summary>
    public static void PunchRotation(GameObject target, Hashtable args)
    {
        Punch(target, args, true);
    }

    static void Punch(GameObject target, Hashtable args, bool rotation)
    {
        iTween tween = Add(target, args);
        tween.isRotation = rotation;
        tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.amount = args.ContainsKey("amount") ? (Vector3)args["amount"] : new Vector3(0f, Get(args, "y", 0f), 0f);
        Transform tx = target.transform;
        tween.start = rotation ? (tween.isLocal ? tx.localEulerAngles : tx.eulerAngles) : (tween.isLocal ? tx.localPosition : tx.position);
    }

    /// <summary>Stops every running tween of that name.</summary>
    public static void StopByName(string name)
    {
        foreach (iTween tween in FindObjectsOfType(typeof(iTween)))
        {
            if (tween.tweenName == name)
            {
                tween.Finish(false);
            }
        }
    }

    void Update()
    {
        if (0f < delay)
        {
            delay -= Time.deltaTime;
            return;
        }
        elapsed += Time.deltaTime;
        float t = 0f < time ? Mathf.Clamp01(elapsed / time) : 1f;
        if (isValue)
        {
            if (null != onupdate)
            {
                gameObject.SendMessage(onupdate, Mathf.Lerp(from, to, t), SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Apply(start + amount * Mathf.Sin(t * Mathf.PI * 4f) * (1f - t));
        }
        if (1f <= t)
        {
            Finish(true);
        }
    }

    void Apply(Vector3 v)
    {
        Transform tx = transform;
        if (isRotation)
        {
            if (isLocal) tx.localEulerAngles = v; else tx.eulerAngles = v;
        }
        else
        {
            if (isLocal) tx.localPosition = v; else tx.position = v;
        }
    }

    void Finish(bool completed)
    {
        if (!isValue && completed)
        {
            Apply(start);
        }
        Destroy(this);
    }
}
