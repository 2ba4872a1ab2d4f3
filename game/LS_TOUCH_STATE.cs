/// <summary>
/// Three touch states: waiting for a press, waiting for a release, or sliding.
/// </summary>
public enum LS_TOUCH_STATE
{
    WAIT_FOR_DOWN,
    WAIT_FOR_UP,
    SLIDE
}
