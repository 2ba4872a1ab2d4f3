using UnityEngine;

/// <summary>
/// The steps of the first levels. Each gate answers from the current step's flags; with no step
/// running every gate is open. A step whose flags allow no action waits for a tap, and a step that
/// allows one moves on when the player does it. The camera flags only allow; selecting a beam moves
/// on only from a step that allows nothing else.
/// </summary>
[System.Serializable]
public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Captions and texts, horizontal layout first.
    /// </summary>
    public TextMesh[] captions;
    public TextMesh[] texts;

    static Tutorial _this;
    static TutorialItem[] _steps;
    static int _step;
    static bool _horizontal = true;
    static bool _hidden;

    public virtual void Awake()
    {
        _this = this;
        _steps = null;
        Show();
    }

    static TutorialItem Item(string caption, string text, string rusCaption, string rusText)
    {
        return Localization.IsRussian() ? new TutorialItem(rusCaption, rusText, "") : new TutorialItem(caption, text, "");
    }

    static TutorialItem[] Steps(int level)
    {
        TutorialItem welcome = Item("DEMOLITION", "Bring the building down below the line. Tap to go on.",
                                    "СНОС", "Снесите здание ниже линии. Нажмите, чтобы продолжить.");
        TutorialItem boom = Item("BOOM", "Close the box and tap BOOM. Tap to go on.",
                                 "ВЗРЫВ", "Закройте ящик и нажмите ВЗРЫВ. Нажмите, чтобы продолжить.");
        TutorialItem select = Item("BEAM", "Tap a beam to select it.", "БАЛКА", "Нажмите на балку, чтобы выбрать ее.");
        select.canSelectBeam = true;
        TutorialItem set = Item("BOMB", "Tap a bomb in the box to put it on the beam.",
                                "БОМБА", "Нажмите на бомбу в ящике, чтобы поставить ее на балку.");
        set.canSetBomb = set.canSelectBeam = true;
        switch (level)
        {
            case 0:
                return new TutorialItem[] { welcome, select, set, boom };
            case 1:
                TutorialItem remove = Item("TAKE OFF", "Select the beam with the bomb and tap its lit bomb to take it off.",
                                           "СНЯТЬ", "Выберите балку с бомбой и нажмите на ее бомбу, чтобы снять ее.");
                remove.canRemoveBomb = remove.canSelectBeam = true;
                return new TutorialItem[] { select, remove, set, boom };
            case 2:
                TutorialItem turn = Item("CAMERA", "Drag to turn around the building, then tap a beam.",
                                         "КАМЕРА", "Ведите пальцем, чтобы повернуть камеру, затем нажмите на балку.");
                turn.canRotateCameraHorizontal = turn.canRotateCameraVertical = turn.canSelectBeam = true;
                return new TutorialItem[] { turn, set, boom };
            case 3:
                TutorialItem order = Item("ORDER", "Drag the ruler to set when this bomb goes off.",
                                          "ПОРЯДОК", "Двигайте линейку, чтобы задать очередь взрыва.");
                order.canSetBombOrder = order.canSelectBeam = true;
                return new TutorialItem[] { select, set, order, boom };
        }
        return null;
    }

    static TutorialItem Current()
    {
        return (_steps != null && _step < _steps.Length) ? _steps[_step] : null;
    }

    static void Next()
    {
        _step++;
        Show();
    }

    static void Show()
    {
        TutorialItem item = Current();
        for (int i = 0; i < _this.texts.Length; i++)
        {
            bool visible = item != null && !_hidden && (i == 0) == _horizontal;
            _this.captions[i].gameObject.active = _this.texts[i].gameObject.active = visible;
            if (!visible) continue;
            Localization.SetTextMesh(_this.captions[i], item.caption, item.caption);
            Localization.SetTextMesh(_this.texts[i], item.text, item.text);
        }
        if (item == null || _hidden) HintCloudClass.RemoveAllInterface();
        else HintCloudClass.Show(_step);
    }

    static bool AllowsAction(TutorialItem item)
    {
        return item.canSelectBeam || item.canSetBomb || item.canRemoveBomb || item.canSetBombOrder;
    }

    public static void Reset(int level)
    {
        _steps = Steps(level);
        _step = 0;
        _hidden = false;
        Show();
    }

    public static void ResetTutorial()
    {
        _steps = null;
        Show();
    }

    public static void SetOrientation(bool horizontal)
    {
        _horizontal = horizontal;
        Show();
    }

    public static void HideUnhide(bool show)
    {
        _hidden = !show;
        Show();
    }

    /// <summary>
    /// Takes the tap that a shown step without actions waits for, and moves on.
    /// </summary>
    public static bool WaitForClick()
    {
        TutorialItem item = Current();
        if (item == null || _hidden || AllowsAction(item)) return false;
        Next();
        return true;
    }

    public static bool CanExplode() { return Current() == null; }
    public static bool CanShowHeightPlane() { return Current() == null; }
    public static bool CanClear() { return Current() == null; }
    public static bool CanHelp(int page) { return Current() == null; }

    /// <summary>
    /// Closing the box without confirming takes its bomb off, so a step must allow that, and a
    /// step that asks for the removal moves on when there is a bomb to take off.
    /// </summary>
    public static bool CanCloseBox(bool confirm)
    {
        TutorialItem item = Current();
        if (item == null || confirm) return true;
        if (item.canRemoveBomb && Level().GetSelectedBomb() != BOMB_TYPE.DEFAULT) Next();
        return item.canRemoveBomb;
    }

    public static bool CanRotateCameraHorizontal() { return Current() == null || Current().canRotateCameraHorizontal; }
    public static bool CanRotateCameraVertical() { return Current() == null || Current().canRotateCameraVertical; }
    public static bool CanSelectBeam()
    {
        TutorialItem item = Current();
        if (item == null) return true;
        if (item.canSelectBeam && !(item.canSetBomb || item.canRemoveBomb || item.canSetBombOrder)) Next();
        return item.canSelectBeam;
    }

    /// <summary>
    /// The same type as the selected beam's bomb takes it off; another type puts one on, and moves
    /// the step on only when one of that type is left.
    /// </summary>
    public static bool CanSetChangeBomb(BOMB_TYPE type)
    {
        TutorialItem item = Current();
        if (item == null) return true;
        bool remove = Level().GetSelectedBomb() == type;
        bool allowed = remove ? item.canRemoveBomb : item.canSetBomb;
        if (allowed && (remove || Level().GetBombCount(type) > 0)) Next();
        return allowed;
    }

    static LevelGame Level()
    {
        return (LevelGame)FindObjectOfType(typeof(LevelGame));
    }

    public static bool CanSetOrder() { return Current() == null || Current().canSetBombOrder; }

    /// <summary>
    /// The order was set: a step that asks for it moves on.
    /// </summary>
    public static void CanSetOrder(int order)
    {
        if (Current() != null && Current().canSetBombOrder) Next();
    }
}
