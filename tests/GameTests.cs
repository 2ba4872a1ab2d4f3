/*
 * Runs level 4 of the game through Play, which loads a level and takes lists of commands such as
 * "tap NAME", "drag NAME dx dy", "wait SECONDS" and "back"; Host moves time on. Each test then
 * checks the outcome through Play.Shown, Play.Text, animation times, material and mesh names and
 * the progress stored by PlayerProgressDemolition. The tests cover placing bombs, their delays,
 * winning and losing, retrying, skipping, pausing and the bought air strike. GoogleIAB.paysInTest
 * decides whether a purchase goes through.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// A beam counts as brought down once Play.Shown no longer finds it by name.
    /// </summary>
    static bool Standing(string beam) { return Play.Shown(beam); }

    [Fact]
    public void BombsArePutChangedAndTakenOffWithTheirCounts()
    {
        Play.Level(4);
        Play.Run("tap beam_01", "tap BOMB_1");
        Assert.Equal("1", Play.Text("COUNT_1"));
        Assert.True(Play.Shown("GLOW_1") && !Play.Shown("GLOW_2"));
        Assert.True(Play.Shown("beam_01/bomb"));
        Play.Run("tap BOMB_2");
        Assert.True(Play.Shown("GLOW_1") && !Play.Shown("GLOW_2"));
        Play.Run("tap BOMB_1");
        Assert.Equal("2", Play.Text("COUNT_1"));
        Assert.False(Play.Shown("beam_01/bomb"));
        Play.Run("tap BOMB_1", "tap BUTTON_OFF");
        Assert.Equal("2", Play.Text("COUNT_1"));
        Assert.False(Play.Shown("RULE"));
        Play.Run("tap beam_01", "tap BOMB_1", "tap BUTTON_ON");
        Assert.False(Play.Shown("RULE"));
        Play.Run("tap beam_00", "tap BOMB_1", "tap beam_00 2");
        Assert.Equal("0", Play.Text("COUNT_1"));
        Assert.True(Play.Shown("beam_00/bomb") && Play.Shown("beam_01/bomb"));
        Assert.False(Play.Shown("RULE"));
    }

    [Fact]
    public void BombsGoOffInTheOrderOfTheirDelays()
    {
        // Both bombs are placed and switched on. The two drags of RULE, -64 and then +64 pixels,
        // give the beams different delays, read as the game_rule animation time. The checks at 0.2
        // s and then 0.7 s after ExplodeLevel expect beam_00 to fall first and beam_01 to fall
        // within the following 0.5 s.
        var level = Play.Level(4);
        Play.Run("tap beam_00", "tap BOMB_1", "tap BUTTON_ON", "tap beam_01", "tap BOMB_1", "tap BUTTON_ON");
        Play.Run("tap beam_00", "drag RULE -64 0", "tap beam_01", "drag RULE 64 0");
        Assert.Equal(1f, GameObject.Find("RULE").animation["game_rule"].time);
        Play.Run("tap BUTTON_OFF", "tap beam_00");
        // The time stays at 1 after BUTTON_OFF and reselecting beam_00.
        Assert.Equal(1f, GameObject.Find("RULE").animation["game_rule"].time);
        Play.Run("tap BUTTON_ON", "tap beam_01", "tap BOMB_1", "tap BUTTON_ON");
        level.ExplodeLevel();
        Host.Wait(0.2f);
        Assert.True(Standing("beam_01") && !Standing("beam_00"));
        Host.Wait(0.5f);
        Assert.False(Standing("beam_01"));
    }

    [Fact]
    public void ClearTakesEveryBombOffAndViewShowsTheHeights()
    {
        // BUTTON_VIEW shows the two height markers, and level 4 puts HEIGHT_COMPLETE at y = 2.
        // BUTTON_CLEAR, pressed after a 2 s wait, hides them and takes back every placed bomb, so
        // COUNT_1 returns to its starting 2.
        Play.Level(4);
        Play.Run("tap beam_00", "tap BOMB_1", "tap BUTTON_ON", "tap BUTTON_VIEW");
        Assert.True(Play.Shown("HEIGHT_COMPLETE") && Play.Shown("HEIGHT_BONUS"));
        Assert.Equal(2f, GameObject.Find("HEIGHT_COMPLETE").transform.position.y);
        Play.Run("wait 2", "tap BUTTON_CLEAR");
        Assert.False(Play.Shown("HEIGHT_COMPLETE"));
        Assert.Equal("2", Play.Text("COUNT_1"));
        Assert.False(Play.Shown("beam_00/bomb"));
    }

    [Fact]
    public void AWonLevelShowsItsFiguresIsStoredAndCanBeShared()
    {
        // One bomb on beam_01 wins level 4. The score is 21000, shown padded to seven digits as
        // "0021000", and it equals the total. It earns two stars: STAR_2 is lit, STAR_3 is not,
        // and 2 is stored for the level.
        Play.Level(4);
        Play.Run("tap beam_01", "tap BOMB_1", "tap BUTTON_ON", "tap BUTTON_BOOM", "wait 5");
        Assert.Equal("Score: 0021000", Play.Text("SCORE"));
        Assert.Equal("Total: 0021000", Play.Text("TOTAL"));
        Assert.True(GameObject.Find("STAR_2").renderer.enabled && !GameObject.Find("STAR_3").renderer.enabled);
        Assert.Equal(2, PlayerProgressDemolition.GetLevelStarCount(4));
        Assert.False(PlayerProgressDemolition.UnlockAchievement((int)ProfileAchievements.Thrifty));
        Assert.False(PlayerProgressDemolition.UnlockAchievement((int)ProfileAchievements.Lucky));
        Play.Run("tap BUTTON_FACEBOOK");
        Assert.False(PlayerProgressDemolition.UnlockAchievement((int)ProfileAchievements.Facebook));
    }

    [Fact]
    public void ALostLevelShowsItsZonesAndHeight()
    {
        // A bomb on beam_00 loses instead. Each zone line reads "0/1". The grid and the two
        // symbols change their materials, and the stored star count for level 4 stays 0.
        Play.Level(4);
        Play.Run("tap beam_00", "tap BOMB_1", "tap BUTTON_ON", "tap BUTTON_BOOM", "wait 5");
        Assert.Equal("0/1", Play.Text("GREEN_ZONES"));
        Assert.Equal("0/1", Play.Text("RED_ZONES"));
        Assert.Equal("grid_complete", GameObject.Find("GRID").renderer.material.name);
        Assert.Equal("bad", GameObject.Find("SYMBOL_1").renderer.material.name);
        Assert.Equal("good", GameObject.Find("SYMBOL_2").renderer.material.name);
        Assert.Equal(0, PlayerProgressDemolition.GetLevelStarCount(4));
    }

    [Fact]
    public void RetryRebuildsTheLevelAndNextLoadsTheFollowingOne()
    {
        // After a win, BUTTON_RESTART rebuilds the level, so beam_05 stands again and COUNT_1 is
        // back at 2. BUTTON_NEXT moves on to level 5, which has a beam_08.
        Play.Level(4);
        Play.Run("tap beam_01", "tap BOMB_1", "tap BUTTON_ON", "tap BUTTON_BOOM", "wait 5", "tap BUTTON_RESTART");
        Assert.True(Standing("beam_05"));
        Assert.Equal("2", Play.Text("COUNT_1"));
        Play.Run("tap beam_01", "tap BOMB_1", "tap BUTTON_ON", "tap BUTTON_BOOM", "wait 5", "tap BUTTON_NEXT", "wait 1");
        Assert.Equal(5, LevelSelect.GetLevel());
        Assert.True(Standing("beam_08"));
    }

    [Fact]
    public void ALevelIsSkippedOnlyWithinTheLimit()
    {
        // With levels 0 and 1 completed, BUTTON_SKIP is refused: SKIP_TEXT shows and the level
        // stays 4. Once level 2 is completed too, the same button loads level 5.
        var level = Play.Level(4);
        for (var i = 0; i < 2; i++) PlayerProgressDemolition.LevelComplete(i, 10, 1);
        level.ExplodeLevel();
        Play.Run("wait 5", "tap BUTTON_SKIP");
        Assert.True(Play.Shown("SKIP_TEXT"));
        Assert.Equal(4, LevelSelect.GetLevel());
        Assert.True(PlayerProgressDemolition.CanSkipLevel(21));
        PlayerProgressDemolition.LevelComplete(2, 10, 1);
        Play.Run("tap BUTTON_SKIP", "wait 1");
        Assert.Equal(5, LevelSelect.GetLevel());
        Assert.True(Standing("beam_08"));
    }

    [Fact]
    public void PauseHelpAndResume()
    {
        // While paused, BOOM is hidden and a tap on beam_01 opens no bomb choice. "back" resumes
        // the game. The second help button shows the mesh named help_page_1. BUTTON_LEVEL then
        // returns to the 01_main scene with its location list.
        Play.Level(4);
        Play.Run("tap BUTTON_PAUSE");
        Assert.True(Play.Shown("BUTTON_RESUME") && !Play.Shown("BUTTON_BOOM"));
        Play.Run("tap beam_01");
        Assert.False(Play.Shown("BOMB_1"));
        Play.Run("back");
        Assert.True(Play.Shown("BUTTON_BOOM") && !Play.Shown("BUTTON_RESUME"));
        Play.Run("tap BUTTON_HELP", "tap BUTTON_HELP_2");
        Assert.Equal("help_page_1", GameObject.Find("INFO").GetComponent<MeshFilter>().mesh.name);
        Play.Run("tap BUTTON_CLOSE", "back", "tap BUTTON_LEVEL", "wait 1");
        Assert.Equal("01_main", Application.loadedLevelName);
        Assert.True(Play.Shown("LOCATION_0"));
    }

    [Fact]
    public void TheAirStrikeUsesAStoredStrikeOrAsksToBuyOne()
    {
        // Level 4 starts with one stored strike. Using it clears beam_00 and spends the strike,
        // and the level counts as one star with a score of 0.
        Play.Level(4);
        Assert.Equal("1", Play.Text("AERO_NUMBER"));
        Play.Run("tap AERO_BOMB", "wait 5");
        Assert.Equal(0, PlayerProgressDemolition.GetAerobombCount());
        Assert.False(Standing("beam_00"));
        Assert.Equal(1, PlayerProgressDemolition.GetLevelStarCount(4));
        Assert.Equal("Score: 0000000", Play.Text("SCORE"));

        // After the restart no strike is left, so AERO_BOMB opens the offer. With paysInTest unset
        // the purchase fails: a notice shows, the panel closes, beam_00 stands and SuperBomb stays
        // locked.
        Play.Run("tap BUTTON_RESTART", "tap AERO_BOMB");
        Assert.True(Play.Shown("PURCHASE_BOMB_3"));
        Play.Run("tap PURCHASE_BOMB_3", "wait 3");
        Assert.Equal("InApp Purchase failed", Play.Text("NOTICE_TEXT"));
        Assert.True(Play.Shown("BUTTON_BOOM") && !Play.Shown("PURCHASE_BOMB_3"));
        Assert.True(Standing("beam_00"));
        Assert.False(ProgressTests.Unlocked((int)ProfileAchievements.SuperBomb));

        // With purchases paying, the bought strike is used at once and 2 remain in store. The two
        // UseAerobomb calls then bring the count to 11, and GoogleIAB is left holding nothing
        // owned.
        GoogleIAB.paysInTest = true;
        Play.Run("tap AERO_BOMB", "tap PURCHASE_BOMB_3", "wait 5");
        Assert.Equal(2, PlayerProgressDemolition.GetAerobombCount());
        Assert.False(Standing("beam_00"));
        Assert.True(ProgressTests.Unlocked((int)ProfileAchievements.SuperBomb));
        PlayerProgressDemolition.UseAerobomb(DM3D_ITEM.AEROBOMB_10, result => { });
        PlayerProgressDemolition.UseAerobomb(DM3D_ITEM.AEROBOMB_1, result => { });
        Assert.Equal(11, PlayerProgressDemolition.GetAerobombCount());
        Assert.Empty(GoogleIAB.owned);
    }
}
