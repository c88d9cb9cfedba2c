// Stand-in for the iTween tween library: MoveTo waits "delay" seconds, moves the target's x to "x"
// over "time" seconds, linearly, then sends "oncomplete" to "oncompletetarget".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Hashtable args;
    private float begin;
    private float fromX = float.NaN;

    public static Hashtable Hash(params object[] pairs)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.begin = Time.time;
    }

    private float Get(string key, float defaultValue) { return args.Contains(key) ? Convert.ToSingle(args[key]) : defaultValue; }

    private void Update()
    {
        float duration = Get("time", 1), t = Time.time - begin - Get("delay", 0);
        if (t < 0) return;
        if (float.IsNaN(fromX)) fromX = base.transform.position.x;
        Vector3 p = base.transform.position;
        // Any easetype argument is ignored; real iTween eases, by default with easeOutExpo.
        p.x = Mathf.Lerp(fromX, Get("x", fromX), t / duration);
        base.transform.position = p;
        if (t < duration) return;
        Destroy(this);
        var target = (args["oncompletetarget"] as GameObject) ?? base.gameObject;
        if (args.Contains("oncomplete")) target.SendMessage((string)args["oncomplete"]);
    }
}
