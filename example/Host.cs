// The host's part of the engine: it registers the two scene builders, runs the player loop at a
// steady frame time and turns typed commands into touches, keys and frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Scenes are registered by name before the first Load. Half a second of frames then runs, so
    /// 01_main has gone through its first frames before any command arrives.
    /// </summary>
    public static void Start()
    {
        PlayerLoop.RegisterLevel("01_main", MainScene.Build);
        PlayerLoop.RegisterLevel("02_game", GameScene.Build);
        PlayerLoop.Load("01_main");
        Wait(0.5f);
    }

    /// <summary>
    /// Runs one command and returns what it prints; null for quit.
    /// </summary>
    public static string Run(string line)
    {
        // Runs of spaces count as one separator, and a blank line prints nothing.
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        try
        {
            switch (words[0])
            {
                case "tap":
                    // A missing word raises IndexOutOfRangeException and a word that is not a
                    // number raises FormatException. Both are caught below and reported as a bad
                    // command.
                    return Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                case "drag":
                    return Drag(words[1], Number(words[2]), Number(words[3]));
                case "back":
                    // Escape is queued in keysDown, and then one second of frames runs.
                    PlayerLoop.keysDown.Add(KeyCode.Escape);
                    Wait(1);
                    return "";
                case "wait":
                    Wait(Number(words[1]));
                    return "";
                case "show":
                    return Show();
                case "quit":
                    PlayerLoop.Quit();
                    // Null, unlike the empty string, tells the caller to stop reading commands.
                    return null;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            return "bad command: " + line;
        }
        // Reached only when the first word matches none of the cases.
        return "unknown command: " + line;
    }

    /// <summary>
    /// Parsing uses the invariant culture, so "0.5" reads with a dot whatever the machine's locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    public static void Wait(float seconds)
    {
        // Frames run until the summed frame time reaches the given seconds. The 1e-4 slack keeps
        // float rounding from adding a frame: with a frame time of 0.1, Wait(0.5) runs 5 frames,
        // not 6. Zero or negative seconds run none.
        for (var t = 0f; t < seconds - 1e-4f; t += PlayerLoop.frameTime) PlayerLoop.Frame();
    }

    static void Frame(params Touch[] touches)
    {
        // The touches are seen for exactly one frame and are then cleared.
        PlayerLoop.touches.AddRange(touches);
        PlayerLoop.Frame();
        PlayerLoop.touches.Clear();
    }

    static Touch Touch(TouchPhase phase, Vector2 position, int tapCount)
    {
        return new Touch { fingerId = 1, phase = phase, position = position, tapCount = tapCount };
    }

    /// <summary>
    /// Where the active object of that name is on its camera's screen, or the middle of its GUI texture;
    /// false when it is not shown.
    /// </summary>
    static bool OnScreen(string name, out Vector2 point)
    {
        point = Vector2.zero;
        var go = GameObject.Find(name);
        if (go == null || go.layer == 31) return false;
        var gui = go.guiTexture;
        if (gui != null)
        {
            var inset = gui.pixelInset;
            // A GUI texture's transform x and y are fractions of the screen. For example, x 0.5 on
            // an 800-pixel screen with inset x -160 and width 320 gives 400 - 160 + 160 = 400.
            point = new Vector2(go.transform.position.x * Screen.width + inset.x + inset.width / 2, go.transform.position.y * Screen.height + inset.y + inset.height / 2);
            return inset.width > 0;
        }
        var camera = CameraOf(go);
        if (camera == null) return false;
        var p = camera.WorldToScreenPoint(go.transform.position);
        point = p;
        // A z above 0 means the point lies in front of the camera. The point must also fall inside
        // the screen's pixel bounds.
        return p.z > 0 && p.x >= 0 && p.x < Screen.width && p.y >= 0 && p.y < Screen.height;
    }

    static Camera CameraOf(GameObject go)
    {
        // The nearest camera on the object or on any ancestor wins, and Camera.main is used when
        // none has one.
        for (var t = go.transform; t != null; t = t.parent)
            if (t.camera != null) return t.camera;
        return Camera.main;
    }

    static string Tap(string name, int taps)
    {
        Vector2 p;
        if (!OnScreen(name, out p)) return "not on screen: " + name;
        // Each tap is a Began frame followed by an Ended frame, with tapCount rising from 1. With
        // "tap X 2" the second touch therefore has tapCount 2, which CameraClass.Tap checks for a
        // double tap.
        for (var i = 1; i <= taps; i++)
        {
            Frame(Touch(TouchPhase.Began, p, i));
            Frame(Touch(TouchPhase.Ended, p, i));
        }
        Wait(1);
        return "";
    }

    static string Drag(string name, float dx, float dy)
    {
        Vector2 p;
        if (!OnScreen(name, out p)) return "not on screen: " + name;
        Frame(Touch(TouchPhase.Began, p, 1));
        // Five Moved frames each add a fifth of the offset. For example, dx 100 moves the touch to
        // +20, +40, +60, +80 and +100, and Ended lands on the full offset.
        const int steps = 5;
        for (var i = 1; i <= steps; i++)
            Frame(Touch(TouchPhase.Moved, new Vector2(p.x + dx * i / steps, p.y + dy * i / steps), 1));
        Frame(Touch(TouchPhase.Ended, new Vector2(p.x + dx, p.y + dy), 1));
        Wait(1);
        return "";
    }

    /// <summary>
    /// The screen: the scene, what can be tapped by layer, the texts, what is lit, and the clips
    /// that stand still on a frame (their time is what they show).
    /// </summary>
    public static string Show()
    {
        var shown = UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>()
            .Select(t => t.gameObject).Where(go => go.layer != 31).ToList();
        var text = new StringBuilder("scene " + Application.loadedLevelName + "\n");
        Vector2 p;
        // Tappable objects are those with a collider that OnScreen, looking them up by their Path,
        // finds on screen. They are grouped by layer in ascending order.
        foreach (var layer in shown.Where(go => go.collider != null && OnScreen(Path(go), out p)).GroupBy(go => go.layer).OrderBy(g => g.Key))
            text.Append("layer " + layer.Key + ": " + string.Join(" ", layer.Select(go => go.name)) + "\n");
        foreach (var go in shown)
        {
            var mesh = go.GetComponent<TextMesh>();
            if (mesh != null && mesh.text != "") text.Append("text " + Path(go) + ": " + mesh.text + "\n");
        }
        // Text objects are left out. Any other object counts as lit when its renderer is enabled,
        // or when it has a GUI texture that is on screen.
        var lit = shown.Where(go => go.GetComponent<TextMesh>() == null && (go.renderer != null && go.renderer.enabled || go.guiTexture != null && OnScreen(Path(go), out p)));
        text.Append("lit: " + string.Join(" ", lit.Select(go => Path(go) + (go.renderer != null && go.renderer.material != null ? "(" + go.renderer.material.name + ")" : ""))) + "\n");
        // A clip that is enabled with speed 0 is frozen, so its time, printed with one decimal, is
        // the frame it shows.
        foreach (var go in shown.Where(go => go.animation != null))
            foreach (var state in go.animation.states.Where(s => s.enabled && s.speed == 0))
                text.Append("clip " + go.name + " " + state.name + ": " + state.time.ToString("0.0", CultureInfo.InvariantCulture) + "\n");
        return text.ToString();
    }

    static string Path(GameObject go)
    {
        var parent = go.transform.parent;
        // The result is the bare name when the parent is null, a camera or the LEVEL. Otherwise it
        // is parent/name, which keeps repeated names apart, such as BUTTON_MENU under END and
        // END_LOOSE.
        return parent == null || parent.camera != null || parent.gameObject.GetComponent<LevelGame>() != null ? go.name : parent.name + "/" + go.name;
    }
}
