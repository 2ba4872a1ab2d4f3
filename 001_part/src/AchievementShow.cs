using UnityEngine;

/// <summary>
/// The on-screen notice: its text object shows a message for a few seconds.
/// </summary>
[System.Serializable]
public class AchievementShow : MonoBehaviour
{
    public TextMesh text;
    static AchievementShow _this;
    float _hideTime;

    public virtual void Awake()
    {
        _this = this;
        text.gameObject.active = false;
    }

    public virtual void Update()
    {
        if (text.gameObject.active && Time.time > _hideTime)
            text.gameObject.active = false;
    }

    public static void Show(int type, string message)
    {
        if (_this == null)
            return;
        Localization.SetTextMesh(_this.text, message, message);
        _this.text.gameObject.active = true;
        _this._hideTime = Time.time + 3;
    }
}
