/*
 * Fades a group of child objects in and out on a repeating timer driven by Update. The children
 * stay hidden while the elapsed time is below CONST.helpHideTime. They are then shown for
 * CONST.helpShowTime while the materials' alpha follows a clipped sine, and are hidden again
 * afterwards. The last instance to run Awake is kept in a static field, so the static SetCanShow
 * and Reset act on it and need Awake to have run first.
 */
using System;
using UnityEngine;

[Serializable]
public class HelpAnim : MonoBehaviour
{
    public Material[] materialsToAnim;
    public TextMesh[] textMeshes;
    private float _time;

    private bool _active = true;

    [NonSerialized] private static HelpAnim _this;

    private void SetChildrenActivity(bool value)
    {
        // _active caches the last state so the children are only toggled on a change; a caller
        // that must force a state has to set the flag first.
        if (_active == value) return;
        foreach (Transform child in transform)
            child.gameObject.active = value;
        _active = value;
    }

    public virtual void Awake()
    {
        _this = this;

        // Children start hidden and every material starts fully transparent, so nothing shows
        // before the first fade-in.
        SetChildrenActivity(false);

        foreach (var material in materialsToAnim)
        {
            material.color = new Color(material.color.r, material.color.g, material.color.b, 0.0f);
        }
    }

    [NonSerialized]
    private static string[] russianText = new[]
    {
        "ЗВУК",
        "МУЗЫКА",
        "КУБКИ",
        "ИМЯ",
        "ОЧКИ",
        "НАЧАТЬ",
        "ПРОДОЛЖИТЬ",
        "ВЫХОД"
    };

    public virtual void Start()
    {
        for (var i = 0; i < russianText.Length; i++)
        {
            // Stops at whichever list is shorter; null entries are skipped.
            if (i >= textMeshes.Length)
                return;
            if (textMeshes[i])
                Localization.SetTextMesh(textMeshes[i], materialsToAnim[2], russianText[i]);
        }
    }

    public virtual void OnActive()
    {
        _time = 0.0f;
        SetChildrenActivity(false);
    }

    public virtual void Update()
    {
        _time += Time.deltaTime;
        if (_time > CONST.helpHideTime + CONST.helpShowTime)
        {
            SetChildrenActivity(false);
            // The negative restart adds CONST.helpAfterShowTime to the wait before the next cycle,
            // and later cycles wait 3 seconds instead of the initial hide time.
            _time = -CONST.helpAfterShowTime;
            CONST.helpHideTime = 3f;
        }
        else if (_time > CONST.helpHideTime)
        {
            SetChildrenActivity(true);
            foreach (var material in materialsToAnim)
            {
                var color = material.color;
                // Alpha is 0.7 × min(1.3 × sin(phase × π), 1), with phase running from 0 to 1
                // across the show window. At phase 0.5 the sine is 1 and the result is 0.7; at
                // phase 0.1 it is 0.7 × 0.40 ≈ 0.28. The fade therefore plateaus in the middle and
                // falls off at both ends.
                color.a = 0.7f *
                          Mathf.Min(
                              Mathf.Sin((_time - CONST.helpHideTime) / CONST.helpShowTime *
                                        Mathf.PI) * 1.3f, 1f);
                material.color = color;
            }
        }
    }

    public static void SetCanShow(bool value)
    {
        if (value)
        {
            _this.gameObject.active = true;
            // Setting the flag to true first makes the next call really hide the children, because
            // SetChildrenActivity returns early when the cached flag already matches.
            _this._active = true;
            _this.SetChildrenActivity(false);
            _this._time = 0.0f;
        }
        else
            _this.gameObject.SetActiveRecursively(false);
    }

    public static void Reset()
    {
        _this._time = 0.0f;
        _this.SetChildrenActivity(false);
    }
}
