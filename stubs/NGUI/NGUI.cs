// Stand-in for NGUI, the UI plug-in: widgets that hold what the game sets (text, sprite name,
// colour, slider value), the UI camera that finds the widget under a new touch, and the tweens the
// game starts. TweenScale really scales over its duration along its curve; TweenAlpha fades.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIWidget : UIRect
{
    public Color color = Color.white;

    /// <summary>Size on screen, in pixels, centred on the widget's position as the UI camera sees it.</summary>
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
    public Font trueTypeFont;
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UIPanel : UIRect { }

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;

    /// <summary>What the inspector wired to the click.</summary>
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (!isEnabled) return;
        foreach (EventDelegate d in onClick.ToList()) d.Execute();
    }
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UICamera : MonoBehaviour
{
    public enum ControlScheme { Mouse, Touch, Controller }

    static GameObject hovered;
    static int hoveredFrame = -1;

    public static ControlScheme currentScheme { get { return ControlScheme.Touch; } }

    /// <summary>The camera of the first active UI camera.</summary>
    public static Camera mainCamera
    {
        get
        {
            UICamera ui = Object.FindObjectOfType<UICamera>();
            return ui == null ? null : ui.GetComponent<Camera>();
        }
    }

    /// <summary>
    /// The top-most active widget under the touch that began this frame (the last one drawn, that
    /// is the last created, wins); otherwise the object found before.
    /// </summary>
    public static GameObject hoveredObject
    {
        get
        {
            if (hoveredFrame == Time.frameCount) return hovered;
            Touch[] began = Input.touches.Where(t => t.phase == TouchPhase.Began).ToArray();
            if (began.Length == 0) return hovered;
            hoveredFrame = Time.frameCount;
            hovered = null;
            Camera cam = mainCamera;
            if (cam == null) return null;
            Vector2 p = began[began.Length - 1].position;
            foreach (UIWidget w in Object.FindObjectsOfType<UIWidget>())
            {
                Vector3 c = cam.WorldToScreenPoint(w.transform.position);
                if (Mathf.Abs(p.x - c.x) <= w.width / 2f && Mathf.Abs(p.y - c.y) <= w.height / 2f) hovered = w.gameObject;
            }
            return hovered;
        }
    }

    public static bool IsHighlighted(GameObject go) { return hoveredObject == go; }
}

/// <summary>A method to call by name on a behaviour, as the inspector wires NGUI's events.</summary>
[System.Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    /// <summary>Calls the target's method of that name without arguments, an instance or a static one.</summary>
    public void Execute()
    {
        System.Reflection.MethodInfo m = target.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static
            | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
        if (m == null)
        {
            Debug.LogError("EventDelegate: " + target.GetType().Name + " has no " + methodName);
            return;
        }
        try { m.Invoke(m.IsStatic ? null : target, null); }
        catch (System.Reflection.TargetInvocationException e) { Engine.LogException(e.InnerException ?? e); }
    }
}

public class UITweener : MonoBehaviour
{
    /// <summary>Called when the tween reaches its end.</summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public float duration = 1f;
    public float delay;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public bool ignoreTimeScale = true;
    protected float elapsed;

    /// <summary>Progress 0..1 after the delay.</summary>
    public float tweenFactor { get { return duration <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / duration); } }

    public void ResetToBeginning()
    {
        elapsed = 0f;
        Apply(animationCurve.Evaluate(0f));
    }

    protected virtual void Apply(float value) { }

    void Update()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed < delay) return;
        float f = tweenFactor;
        Apply(animationCurve.Evaluate(f));
        if (f < 1f) return;
        enabled = false;
        foreach (EventDelegate d in onFinished.ToList()) d.Execute();
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float value) { transform.localScale = from + (to - from) * value; }

    /// <summary>Starts scaling the object from its current scale to the given one.</summary>
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale ts = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
        ts.from = go.transform.localScale;
        ts.to = scale;
        ts.duration = duration;
        ts.elapsed = 0f;
        ts.enabled = true;
        return ts;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Apply(float value)
    {
        float a = from + (to - from) * value;
        foreach (UIRect r in GetComponents<UIRect>())
        {
            r.alpha = a;
            if (r is UIWidget w) w.color = new Color(w.color.r, w.color.g, w.color.b, a);
        }
    }
}

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public bool resetOnPlay;

    /// <summary>Activates the target and plays its tweens from the start.</summary>
    public void Play(bool forward)
    {
        GameObject go = tweenTarget ?? gameObject;
        if (!go.activeSelf) go.SetActive(true);
        foreach (UITweener t in go.GetComponents<UITweener>())
        {
            if (resetOnPlay) t.ResetToBeginning();
            t.enabled = true;
        }
    }
}
