/*
 * Chooses the UI language once and applies it to text meshes and textures. The first instance
 * becomes a static singleton that survives scene loads, and later copies destroy their own object.
 * Awake selects Russian when the device language code is ru, ua or by, and English otherwise. It
 * then gives each listed material its Russian or English texture. The SetTextMesh overloads that
 * take English text always write it, then delegate to the shorter overload. That overload swaps in
 * the Russian font, a material and the Russian text only when the language is Russian.
 */
using System;
using UnityEngine;

[Serializable]
public class Localization : MonoBehaviour
{
    public Font rusFont;
    public Material rusFontMat;
    public MaterialToLocalizate[] materials;

    [NonSerialized] private static Localization _this;

    /// <summary>
    /// Stays DEFAULT until the singleton's Awake runs, so IsRussian is false before then.
    /// </summary>
    [NonSerialized] private static LOCALIZATION current = LOCALIZATION.DEFAULT;

    public virtual void Awake()
    {
        if (!_this)
            _this = this;
        else
        {
            DestroyObject(this.gameObject);
            // Returning here keeps the duplicate from overwriting the language or the textures.
            return;
        }
        DontDestroyOnLoad(gameObject);
        current = LOCALIZATION.ENGLISH;
        var deviceLanguage = SocialIntegrationBinding.GetDeviceLanguage();
        if (deviceLanguage == "ru")
            current = LOCALIZATION.RUSSIAN;
        else if (deviceLanguage == "ua")
            current = LOCALIZATION.RUSSIAN;
        else if (deviceLanguage == "by")
            current = LOCALIZATION.RUSSIAN;
        foreach (var m in materials)
        {
            m.material.mainTexture = !IsRussian() ? m.engTexture : m.rusTexture;
        }
    }

    public static bool IsRussian()
    {
        return current == LOCALIZATION.RUSSIAN;
    }

    public static void SetTextMesh(TextMesh tm, string engText, string rusText)
    {
        tm.text = engText;
        SetTextMesh(tm, rusText);
    }

    public static void SetTextMesh(TextMesh tm, string rusText)
    {
        if (!IsRussian())
            return;
        // Reads the singleton's font, so these calls need a Localization instance to have run
        // Awake.
        tm.font = _this.rusFont;
        tm.renderer.material = _this.rusFontMat;
        tm.text = rusText;
    }

    public static void SetTextMesh(TextMesh tm, Material fontMaterial, string engText, string rusText)
    {
        tm.text = engText;
        SetTextMesh(tm, fontMaterial, rusText);
    }

    public static void SetTextMesh(TextMesh tm, Material fontMaterial, string rusText)
    {
        if (!IsRussian())
            return;
        tm.font = _this.rusFont;
        tm.renderer.material = fontMaterial;
        tm.text = rusText;
    }

    public static void SetTextMesh(TextMesh tm, Color fontColor, string engText, string rusText)
    {
        tm.text = engText;
        SetTextMesh(tm, fontColor, rusText);
    }

    public static void SetTextMesh(TextMesh tm, Color fontColor, string rusText)
    {
        if (!IsRussian())
            return;
        tm.font = _this.rusFont;
        tm.renderer.material = _this.rusFontMat;
        tm.renderer.material.color = fontColor;
        tm.text = rusText;
    }
}
