/// <summary>
/// A default setting beside two named languages, English and Russian.
/// </summary>
public enum LOCALIZATION
{
    DEFAULT,
    ENGLISH,
    RUSSIAN
}
