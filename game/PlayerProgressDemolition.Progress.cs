using UnityEngine;

/// <summary>
/// Counts read from the star string (blob 1, slot 0): one character a level at the slot that
/// LevelNumberToLeaderboardNumber gives, a space or the level's star count.
/// </summary>
public partial class PlayerProgressDemolition
{
    static int[] _starAchievements = { 3, 7, 15, 25, 40, 55, 70 };
    static int[] _passAchievements = { 1, 5, 10, 20, 30, 50 };

    /// <summary>
    /// Locations have 20 levels; the last one, the bonus location, has 10.
    /// </summary>
    public static int GetLevelCount(int location)
    {
        return location == LOCATION_COUNT - 1 ? 10 : 20;
    }

    public static int GetLevelStarCount(int level)
    {
        string stars = GetBlobValue(1, 0);
        int slot = LevelNumberToLeaderboardNumber(level);
        return (slot < stars.Length && stars[slot] != ' ') ? stars[slot] - '0' : 0;
    }

    public static int GetPassCount(int location)
    {
        int passCount = 0;
        for (int i = 0; i < GetLevelCount(location); i++)
            if (GetLevelStarCount(location * 20 + i) > 0)
                passCount++;
        return passCount;
    }

    public static int GetLocationStarCount(int location)
    {
        int starCount = 0;
        for (int i = 0; i < GetLevelCount(location); i++)
            starCount += GetLevelStarCount(location * 20 + i);
        return starCount;
    }

    /// <summary>
    /// A level may be left incomplete while at most MAX_SKIP_COUNT - 1 levels of its location, up
    /// to and including it, are incomplete. The level select opens the next level by the same rule.
    /// </summary>
    public static bool CanSkipLevel(int level)
    {
        int incomplete = 0;
        for (int i = level / 20 * 20; i <= level; i++)
            if (GetLevelStarCount(i) == 0)
                incomplete++;
        return incomplete < MAX_SKIP_COUNT;
    }

    /// <summary>
    /// Unlocks every achievement that the stored stars and passes reach. A location's cup is its
    /// "Goodbye" achievement (13 + location); winning one sets MainMenu.showCup.
    /// </summary>
    public static void UnlockAllAchievementFromProgress()
    {
        int goldLevels = 0;
        int passedLocations = 0;
        for (int location = 0; location < LOCATION_COUNT; location++)
        {
            int gold = 0;
            for (int i = 0; i < GetLevelCount(location); i++)
                if (GetLevelStarCount(location * 20 + i) == 3)
                    gold++;
            goldLevels += gold;
            if (gold == GetLevelCount(location))
                UnlockAchievement(7 + location);
            if (GetPassCount(location) == GetLevelCount(location))
            {
                passedLocations++;
                if (UnlockAchievement(13 + location))
                    MainMenu.showCup = true;
            }
        }
        if (passedLocations == LOCATION_COUNT)
            UnlockAchievement(19);
        for (int i = 0; i < _starAchievements.Length; i++)
            if (goldLevels >= _starAchievements[i])
                UnlockAchievement(i);
        int passCount = GetPassCount();
        for (int i = 0; i < _passAchievements.Length; i++)
            if (passCount >= _passAchievements[i])
                UnlockAchievement(20 + i);
    }
}
