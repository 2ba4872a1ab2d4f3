/// <summary>
/// Indices into the achievement list in PlayerProgressDemolition.Init.
/// </summary>
public enum ProfileAchievements
{
	Thrifty = 26,
	Wasteful = 27,
	Lucky = 28,
	Sharpshooter = 29,
	Prof = 30,
	WhoTheDaddy = 31,
	Twitter = 32,
	Facebook = 33,
	SuperBomb = 34
}
