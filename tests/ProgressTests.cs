/*
 * Tests the demolition progress layer against a freshly started game: level results, leaderboard
 * numbering and the star blob, achievements and their on-screen notices, the signed-in name, and
 * purchase results from the fake store. Each test calls Play.Begin first, so it starts with empty
 * prefs and an empty owned list, and tests never run in parallel because that state is static.
 */
using UnityEngine;
using Xunit;
using P = PlayerProgressDemolition;

public class ProgressTests
{
    /// <summary>
    /// Reads the private static achievement array by reflection and indexes it by achievement
    /// number, so the argument must be a valid index into that array.
    /// </summary>
    internal static bool Unlocked(int achievement) { return ((Achievement[])typeof(PlayerProgress).GetField("_achievements", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null))[achievement].unlocked; }

    [Fact]
    public void LevelCompleteKeepsTheBestAndCountsByLocation()
    {
        Play.Begin();
        P.LevelComplete(0, 1000, 2);
        // A worse result for the same level must not replace the earlier one: stars stay 2 and the
        // leaderboard score stays 1000.
        P.LevelComplete(0, 500, 1);
        P.LevelComplete(65, 300, 3);
        P.LevelComplete(105, 400, 1);
        Assert.Equal(2, P.GetLevelStarCount(0));
        Assert.Equal(1000, PlayerProgress._leaderboards[0].score);
        // Leaderboard numbers match level numbers below 65, while 65 maps to 75 and 105 to 65.
        Assert.Equal(59, P.LevelNumberToLeaderboardNumber(59));
        Assert.Equal(75, P.LevelNumberToLeaderboardNumber(65));
        Assert.Equal(65, P.LevelNumberToLeaderboardNumber(105));
        // The star string is indexed by leaderboard number, not level number: level 65 leaves its
        // 3 at index 75, and level 105 leaves its 1 at index 65.
        var stars = PlayerProgress.GetBlobValue(1, 0);
        Assert.Equal(110, stars.Length);
        Assert.Equal("2", stars.Substring(0, 1));
        Assert.Equal("1", stars.Substring(65, 1));
        Assert.Equal("3", stars.Substring(75, 1));
        Assert.Equal(1, P.GetPassCount(3));
        Assert.Equal(3, P.GetLocationStarCount(3));
        Assert.Equal(1, P.GetPassCount(5));
        Assert.Equal(2, P.GetPassCount());
    }

    [Fact]
    public void AchievementsFollowTheProgress()
    {
        Play.Begin();
        P.LevelComplete(0, 10, 3);
        P.OneBombPass();
        P.OneTry();
        // Unlocks are queued as notices; each one stays on screen until a wait of just over three
        // seconds moves on to the next, in unlock order.
        foreach (var notice in new[] { "Starter", "Thrifty", "Lucky" })
        {
            Assert.Equal(notice, Play.Text("NOTICE_TEXT"));
            Host.Wait(3.1f);
        }
        Assert.False(Play.Shown("NOTICE_TEXT"));
        // Levels 0 to 18 with three stars unlock 2 and 22 only; completing level 19 then adds 7,
        // 13 and 23 and raises the cup flag.
        for (var i = 1; i < 19; i++) P.LevelComplete(i, 10, 3);
        Assert.True(Unlocked(2) && Unlocked(22) && !Unlocked(23) && !Unlocked(3) && !Unlocked(7) && !Unlocked(13));
        Assert.False(MainMenu.showCup);
        P.LevelComplete(19, 10, 3);
        Assert.True(Unlocked(7) && Unlocked(13) && Unlocked(23) && !Unlocked(24));
        Assert.True(MainMenu.showCup);
        // Unlocking an achievement that is already unlocked returns false.
        Assert.False(P.UnlockAchievement(13));

        // OneTry has already been called once, so two more calls bring the count kept in blob (0,
        // 1) to 3, which unlocks Sharpshooter but not Prof.
        P.OneTry();
        Assert.True(Unlocked((int)ProfileAchievements.Lucky) && !Unlocked((int)ProfileAchievements.Sharpshooter));
        P.OneTry();
        Assert.True(Unlocked((int)ProfileAchievements.Sharpshooter) && !Unlocked((int)ProfileAchievements.Prof));
        Assert.Equal(3, PlayerProgress.GetBlobValueInt(0, 1));
    }

    [Fact]
    public void ASignedInPlayerNameIsShownAndKept()
    {
        Play.Begin();
        PlayGameServices.SignIn("Ann");
        Assert.Equal("Ann", P.GetPlayerName());
        Assert.Equal("Ann", PlayerPrefs.GetString("am_d3d_player_name"));
        Assert.Equal("Ann", Play.Text("PLAYER_NAME"));
    }

    [Fact]
    public void PurchaseErrors()
    {
        Play.Begin();
        var results = new System.Collections.Generic.List<bool>();
        Assert.Equal(AM_BUY_ERROR.NO_CALLBACK, DM3D_Purchase.BuyItem(DM3D_ITEM.UNLOCK, null));
        var nested = AM_BUY_ERROR.OK;
        // Starting a purchase from inside another purchase's callback is refused with its own
        // error.
        DM3D_Purchase.BuyItem(DM3D_ITEM.UNLOCK, r => nested = DM3D_Purchase.BuyItem(DM3D_ITEM.REMOVEADS, results.Add));
        Assert.Equal(AM_BUY_ERROR.NOT_PREVIOUS_COMPLETE, nested);

        // Clears the initialised flag by reflection so the next purchase hits the not-initialised
        // path.
        typeof(AM_Purchase).GetField("_wasInit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        Assert.Equal(AM_BUY_ERROR.WASNT_INIT, DM3D_Purchase.BuyItem(DM3D_ITEM.UNLOCK, results.Add));
        Assert.False(P.IsAerobombAvailable());
        // With purchasing disabled and campaign progress set to 0, using an aerobomb reports false
        // to its callback.
        typeof(P).GetField("_canPurchase", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        PlayerPrefs.SetInt("am_d3d__bl_CampProg", 0);
        P.UseAerobomb(DM3D_ITEM.AEROBOMB_1, results.Add);
        Assert.Equal(new[] { false }, results);
        Assert.True(P.IsAerobombAvailable());
        Assert.Equal(AM_INIT_ERROR.WAS_INIT, DM3D_Purchase.Init(results.Add));
    }

    [Fact]
    public void KeptItemsStayOwnedAndConsumablesAreUsedUp()
    {
        Play.Begin();
        var results = new System.Collections.Generic.List<bool>();
        // While the fake store pays, UNLOCK stays in the owned list and AEROBOMB_1 does not,
        // because consumables are used up.
        GoogleIAB.paysInTest = true;
        DM3D_Purchase.BuyItem(DM3D_ITEM.UNLOCK, results.Add);
        DM3D_Purchase.BuyItem(DM3D_ITEM.AEROBOMB_1, results.Add);
        Assert.Equal(new[] { "lockup" }, GoogleIAB.owned);
        GoogleIAB.paysInTest = false;
        // UNLOCK is bought again with the store not paying and still succeeds, because it is
        // already owned.
        DM3D_Purchase.BuyItem(DM3D_ITEM.UNLOCK, results.Add);
        // An owned pack is used up on purchase and leaves the list, while the single bomb, no
        // longer paid for, fails.
        GoogleIAB.owned.Add("superboomandroid10");
        DM3D_Purchase.BuyItem(DM3D_ITEM.AEROBOMB_10, results.Add);
        DM3D_Purchase.BuyItem(DM3D_ITEM.AEROBOMB_1, results.Add);
        Assert.Equal(new[] { true, true, true, true, false }, results);
        Assert.Equal(new[] { "lockup" }, GoogleIAB.owned);
    }
}
