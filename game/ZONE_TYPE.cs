/// <summary>
/// GREEN zones must be reached by the blast, RED ones must not.
/// </summary>
public enum ZONE_TYPE{
	DEFAULT,
	GREEN,
	RED
}
