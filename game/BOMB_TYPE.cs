/// <summary>
/// A bomb type is its 1-based slot in the bomb box; DEFAULT is no bomb.
/// </summary>
public enum BOMB_TYPE
{
    DEFAULT = 0,
    NORMAL = 1,
    DOUBLE = 2,
    SPECIAL = 3,
    VACUUM = 4
}
