using System;
using UnityEngine;

/// <summary>
/// What an inspector and a scene file would hold, written as code: objects, their components and
/// values. Art is blank: sprites carry only their names, sounds and fonts only theirs.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> init = null) where T : Component
    {
        T c = go.AddComponent<T>();
        init?.Invoke(c);
        return c;
    }

    public static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static UILabel Label(GameObject parent, string name, string text = "")
    {
        return Add<UILabel>(Obj(name, parent), l => l.text = text);
    }

    public static UISprite Sprite(GameObject parent, string name, string spriteName = "")
    {
        return Add<UISprite>(Obj(name, parent), s => s.spriteName = spriteName);
    }

    public static UISprite Sprite(GameObject parent, string name, string spriteName, Vector3 localPosition, int width, int height)
    {
        UISprite s = Sprite(parent, name, spriteName);
        s.transform.localPosition = localPosition;
        s.width = width;
        s.height = height;
        return s;
    }

    public static UISlider Slider(GameObject parent, string name, float value = 0f)
    {
        return Add<UISlider>(Obj(name, parent), s => s.value = value);
    }

    public static AudioClip Clip(string name) { return new AudioClip(name); }

    public static AudioSource Audio(GameObject go) { return Add<AudioSource>(go); }

    /// <summary>A prefab: built outside the scene, it wakes only when instantiated.</summary>
    public static GameObject Prefab(string name, Action<GameObject> build)
    {
        return Engine.Asset(() =>
        {
            GameObject go = new GameObject(name);
            build?.Invoke(go);
            return go;
        });
    }

    /// <summary>
    /// NGUI's root: an orthographic camera one unit high, so that the screen spans -1..1 upwards and
    /// -16/9..16/9 sideways, with the UI camera on it.
    /// </summary>
    public static GameObject UIRoot()
    {
        GameObject root = Obj("UI Root");
        GameObject cam = Obj("Camera", root);
        Add<Camera>(cam, c => { c.orthographic = true; c.orthographicSize = 1f; });
        Add<UICamera>(cam);
        return root;
    }

    /// <summary>An NGUI button that sends functionName(num) to target when clicked.</summary>
    public static GameObject Button(GameObject parent, string name, GameObject target, string functionName, int num = 0)
    {
        GameObject b = Sprite(parent, name, "button").gameObject;
        Add<UIButtonMessageInt>(b, m => { m.target = target; m.functionName = functionName; m.num = num; });
        return b;
    }

    /// <summary>The gold and gem counters shown on most screens.</summary>
    public static Gold_Form GoldForm(GameObject parent)
    {
        GameObject go = Obj("Gold_Form", parent);
        return Add<Gold_Form>(go, g =>
        {
            g.Label_Gold = Label(go, "Label_Gold");
            g.Label_Gem = Label(go, "Label_Gem");
        });
    }

    /// <summary>The "+amount" popup that the shops and offerwalls spawn.</summary>
    public static GameObject GoldUp(string name = "UI_GOLDUP")
    {
        return Prefab(name, go => Add<Label_Goldup>(go, g => g.ThisLabel = Label(go, "Label")));
    }
}
