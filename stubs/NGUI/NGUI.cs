// Stand-in for NGUI (not to be had here): the click listener and the tweeners that src/ uses, tweening over the engine's frames.
// Written from its callers in src/; rotations tween their Euler angles.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public Vector3 from, to;
    float factor;

    public void PlayForward()
    {
        enabled = true;
    }

    void Update()
    {
        factor = Mathf.Clamp(factor + Time.deltaTime / duration, 0f, 1f);
        Sample(Vector3.Lerp(from, to, factor));
        if (factor >= 1f)
        {
            enabled = false;
        }
    }

    protected abstract void Sample(Vector3 value);

    protected static T Begin<T>(GameObject go, float duration, Vector3 from, Vector3 to) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>();
        if (tween == null)
        {
            tween = go.AddComponent<T>();
        }
        tween.duration = duration;
        tween.from = from;
        tween.to = to;
        tween.factor = 0f;
        tween.enabled = true;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    protected override void Sample(Vector3 value)
    {
        transform.localPosition = value;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        return Begin<TweenPosition>(go, duration, go.transform.localPosition, pos);
    }
}

public class TweenRotation : UITweener
{
    protected override void Sample(Vector3 value)
    {
        transform.localRotation = Quaternion.Euler(value);
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        return Begin<TweenRotation>(go, duration, go.transform.localRotation.eulerAngles, rot.eulerAngles);
    }
}

public class TweenScale : UITweener
{
    protected override void Sample(Vector3 value)
    {
        transform.localScale = value;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        return Begin<TweenScale>(go, duration, go.transform.localScale, scale);
    }
}
