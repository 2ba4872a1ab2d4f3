// Blank placeholders for the scene builders: objects at a place, buttons with a box collider,
// texts, lit objects with a material, animations with named clips.
using UnityEngine;

/// <summary>
/// Every helper goes through Obj, so each object it makes sits at the given world point and starts
/// on its parent's layer.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, Transform parent, float x, float y, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, z);
        // The layer is copied only when the object is made. A later change to the parent's layer
        // does not reach children made before it, which is why the scene builders set a panel's
        // layer before building its buttons.
        if (parent != null) go.layer = parent.gameObject.layer;
        return go;
    }

    public static GameObject Button(string name, Transform parent, float x, float y, float z = 0)
    {
        var go = Obj(name, parent, x, y, z);
        // Host.Show lists an object as tappable only when it has a collider, so this BoxCollider
        // is what makes the object count as a button.
        go.transform.localScale = new Vector3(0.8f, 0.5f, 0.1f);
        go.AddComponent<BoxCollider>();
        return go;
    }

    public static TextMesh Text(string name, Transform parent, float x, float y, string text = "")
    {
        var go = Obj(name, parent, x, y);
        // The renderer gets its own material named after the object. Because the object also
        // carries a TextMesh, Host.Show lists it under texts and not in its lit list.
        go.AddComponent<Renderer>().material = Mat(name);
        var mesh = go.AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    public static Renderer Lit(string name, Transform parent, float x, float y, float z = 0)
    {
        var renderer = Obj(name, parent, x, y, z).AddComponent<Renderer>();
        renderer.material = Mat(name);
        return renderer;
    }

    public static Animation Anim(GameObject go, params string[] clips)
    {
        var anim = go.AddComponent<Animation>();
        // Every clip gets a length of 0.3. Callers that need a longer clip change the returned
        // state afterwards, as the rule clips do with 20.
        foreach (var clip in clips) anim.AddClip(clip, 0.3f);
        return anim;
    }

    public static Material Mat(string name) { return new Material { name = name }; }

    public static T[] Named<T>(string prefix, int count) where T : Object, new()
    {
        var items = new T[count];
        // Names run from prefix + 0 up to prefix + (count - 1). For example,
        // Named<Mesh>("facebook_", 2) gives facebook_0 and facebook_1, and a count of 0 gives an
        // empty array.
        for (var i = 0; i < count; i++) items[i] = new T { name = prefix + i };
        return items;
    }

    /// <summary>
    /// Localization lives across scene loads, so it is made by the first scene that finds none.
    /// </summary>
    public static void LocalizationOnce()
    {
        // Returns at once when any Localization is found, so both scene builders can call this and
        // a second one is not made.
        if (Object.FindObjectOfType(typeof(Localization)) != null) return;
        var localization = Obj("LOCALIZATION", null, 0, 0).AddComponent<Localization>();
        localization.rusFont = new Font { name = "rus" };
        localization.rusFontMat = Mat("rus_font");
        localization.materials = new MaterialToLocalizate[0];
    }

    public static void Notice(Transform parent, float x, float y)
    {
        var notice = Obj("NOTICE", parent, x, y).AddComponent<AchievementShow>();
        // The text object is placed at the same x and y as the notice, as its child.
        notice.text = Text("NOTICE_TEXT", notice.transform, x, y);
    }
}
