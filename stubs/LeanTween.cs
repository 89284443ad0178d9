// Small working replacement for the LeanTween library: moves an object's local y over frames, linearly.
using UnityEngine;

public enum LeanTweenType { easeSpring }

public class LTDescr : MonoBehaviour
{
    internal float from, to, time, elapsed;
    LeanTweenType ease;

    void Update()
    {
        if (elapsed >= time)
            return;
        elapsed = System.Math.Min(elapsed + Time.deltaTime, time);
        var p = transform.localPosition;
        transform.localPosition = new Vector3(p.x, from + (to - from) * elapsed / time, p.z);
    }

    public LTDescr setEase(LeanTweenType type)
    {
        // Stored but unread by Update, unlike LeanTween, which shapes the motion with it.
        ease = type;
        return this;
    }
}

public static class LeanTween
{
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        var tween = gameObject.AddComponent<LTDescr>();
        tween.from = gameObject.transform.localPosition.y;
        tween.to = to;
        tween.time = time;
        return tween;
    }
}
