/// <summary>
/// Modes passed to GameMenu.SetMode; a level's build sets DEFAULT, and confirming a bomb sets VIEW.
/// </summary>
public enum MENU_MODE
{
    DEFAULT,
    SETUP,
    VIEW,
    PAUSE,
    CLOSE_PAUSE,
    RESTORE,
    EXPLODE,
    END,
    END_LOOSE,
    CLOSE_END,
    CLOSE_END_LOOSE
}
