using System;

[Serializable]
public class CONST
{
    /// <summary>
    /// Stays false: every level is opened by progress or purchase, never by this switch.
    /// </summary>
    public const bool UNLOCK_ALL_LEVELS = false;

    public static string likeLinkFaceBook = "http://game.example/like";

    /// <summary>
    /// A touch that travels more than this share of the screen width is a drag, not a tap.
    /// </summary>
    public static float CAMERA_ROTATION_DISTANCE_K = 0.03f;

    /// <summary>
    /// Seconds the help hints stay hidden; HelpAnim shortens it to 3 after the first showing.
    /// </summary>
    public static float helpHideTime = 5f;
    public static float helpShowTime = 3f;
    public static float helpAfterShowTime = 2f;

    /// <summary>
    /// The purchase check: true until the unlock of all levels was bought.
    /// </summary>
    public static bool IS_DEMO()
    {
        return LevelBuy.GetLevelAvariable();
    }
}
