// Stand-in for iTween, the tweening plug-in the game calls: MoveTo moves the object over the given time
// on the frame loop and then sends the "oncomplete" message to its target.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring, easeInOutQuad, easeOutBack }

    Vector3 from, to;
    float start, duration;
    bool local;
    Hashtable args;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.args = args;
        t.local = args["islocal"] is bool b && b;
        t.from = t.local ? target.transform.localPosition : target.transform.position;
        t.to = (Vector3)args["position"];
        t.duration = args["time"] is float f ? f : 1f;
        t.start = Time.time;
    }

    void Update()
    {
        float k = duration <= 0 ? 1 : (Time.time - start) / duration;
        Vector3 p = Vector3.Lerp(from, to, k);
        if (local) transform.localPosition = p; else transform.position = p;
        if (k < 1) return;
        Destroy(this);
        if (args["oncomplete"] is string method)
            (args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
    }
}
