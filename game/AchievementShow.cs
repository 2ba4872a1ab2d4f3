using UnityEngine;

/// <summary>
/// The on-screen notice: its text object shows a message for a few seconds; messages given while
/// one is shown wait for their turn.
/// </summary>
[System.Serializable]
public class AchievementShow : MonoBehaviour
{
    public TextMesh text;
    static AchievementShow _this;
    float _hideTime;
    System.Collections.Generic.Queue<string> _waiting = new System.Collections.Generic.Queue<string>();

    public virtual void Awake()
    {
        _this = this;
        text.gameObject.active = false;
    }

    public virtual void Update()
    {
        if (text.gameObject.active && Time.time > _hideTime)
        {
            text.gameObject.active = false;
            if (_waiting.Count > 0)
                Show(0, _waiting.Dequeue());
        }
    }

    public static void Show(int type, string message)
    {
        if (_this == null)
            return;
        if (_this.text.gameObject.active)
        {
            _this._waiting.Enqueue(message);
            return;
        }
        Localization.SetTextMesh(_this.text, message, message);
        _this.text.gameObject.active = true;
        _this._hideTime = Time.time + 3;
    }
}
