// Stand-in for the iTween plug-in: Hash, and ScaleTo/RotateTo tweening localScale or rotation to
// "scale"/"rotation" over "time" seconds with the named "easeType" (easeOutSine, easeOutCubic; any
// other name, or none, eases out exponentially), then sending "oncomplete" to the object. Like
// iTween, the tween runs as a component on the object; a new tween of the same kind replaces it.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool m_scale;
    Vector3 m_fromScale, m_toScale;
    Quaternion m_fromRotation, m_toRotation;
    float m_time, m_elapsed;
    string m_easeType, m_onComplete;
    bool m_stopped;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, true);

    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, false);

    static void Launch(GameObject target, Hashtable args, bool scale)
    {
        foreach (var old in target.GetComponents<iTween>().Where(t => t.m_scale == scale))
        {
            old.m_stopped = true;
            Destroy(old);
        }
        var tween = target.AddComponent<iTween>();
        tween.m_scale = scale;
        tween.m_fromScale = target.transform.localScale;
        tween.m_toScale = args.ContainsKey("scale") ? (Vector3)args["scale"] : tween.m_fromScale;
        tween.m_fromRotation = target.transform.rotation;
        tween.m_toRotation = args.ContainsKey("rotation") ? Quaternion.Euler((Vector3)args["rotation"]) : tween.m_fromRotation;
        tween.m_time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.m_easeType = args["easeType"] as string;
        tween.m_onComplete = args["oncomplete"] as string;
    }

    float Ease(float t)
    {
        switch (m_easeType)
        {
            case "easeOutSine": return Mathf.Sin(t * MathF.PI / 2);
            case "easeOutCubic": return 1 - (1 - t) * (1 - t) * (1 - t);
            default: return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
        }
    }

    void Update()
    {
        if (m_stopped)
        {
            return;
        }
        m_elapsed += Time.deltaTime;
        float t = m_time <= 0 ? 1 : Math.Min(1f, m_elapsed / m_time), e = Ease(t);
        if (m_scale)
        {
            transform.localScale = Vector3.LerpUnclamped(m_fromScale, m_toScale, e);
        }
        else
        {
            transform.rotation = Quaternion.Slerp(m_fromRotation, m_toRotation, e);
        }
        if (t >= 1)
        {
            m_stopped = true;
            Destroy(this);
            if (m_onComplete != null)
            {
                gameObject.SendMessage(m_onComplete);
            }
        }
    }
}
