/// <summary>
/// Gives layer 9 a name, BOMB, the enum's one member.
/// </summary>
public enum BUTTON_LAYER
{
    BOMB = 9
}
