// Replacement for the parts of NGUI that the project calls: widgets that hold what they show,
// NGUITools.soundVolume, and the TweenTransform and TweenVolume tweens, which advance each frame.
// Written from the project's calls, not from NGUI's code; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
    public int depth;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIPanel : MonoBehaviour
{
    public int startingRenderQueue = 3000;
}

public class UIAtlas : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
}

public static class NGUITools
{
    public static float soundVolume = 1f;
}

/// <summary>Runs from 0 to 1 over the duration in game time, then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration;
    float elapsed;

    protected static T Get<T>(GameObject go) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        return tween != null ? tween : go.AddComponent<T>();
    }

    protected void Play(float duration)
    {
        this.duration = duration;
        elapsed = 0;
        enabled = true;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float factor = duration > 0 && elapsed < duration ? elapsed / duration : 1f;
        OnUpdate(factor);
        if (factor >= 1f)
            enabled = false;
    }

    protected abstract void OnUpdate(float factor);
}

/// <summary>Moves position and local scale from one transform's to the other's, read each update.</summary>
public class TweenTransform : UITweener
{
    Transform from, to;

    public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
    {
        TweenTransform tween = Get<TweenTransform>(go);
        tween.from = from;
        tween.to = to;
        tween.Play(duration);
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        transform.position = Vector3.LerpUnclamped(from.position, to.position, factor);
        transform.localScale = Vector3.LerpUnclamped(from.localScale, to.localScale, factor);
    }
}

/// <summary>Fades the AudioSource on the object to the volume.</summary>
public class TweenVolume : UITweener
{
    float from;
    float to;

    public static TweenVolume Begin(GameObject go, float duration, float targetVolume)
    {
        TweenVolume tween = Get<TweenVolume>(go);
        tween.from = go.GetComponent<AudioSource>().volume;
        tween.to = targetVolume;
        tween.Play(duration);
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        GetComponent<AudioSource>().volume = from + (to - from) * factor;
    }
}
