/*
 * Drives the menu scene set up by Play.Begin through the location list, the level list, purchases,
 * the like flag and the language. Stored values are read back through PlayerPrefs, LevelSelect,
 * LevelBuy and CONST. GoogleIAB.paysInTest switches purchases from failing to paying. The Russian
 * test sets LANG and rebuilds Localization, then undoes both so later tests see the default
 * language.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The time of select_location matches the index of the shown location: 1 for LOCATION_1, 3 for
    /// LOCATION_3.
    /// </summary>
    static float LocationTime() { return GameObject.Find("locations").animation["select_location"].time; }

    [Fact]
    public void LocationListShowsCountsSlidesAndGoesBack()
    {
        Play.Begin();
        // One level of location 0 is completed with three stars, which the list shows as "01"
        // levels and "03" stars.
        PlayerProgressDemolition.LevelComplete(0, 10, 3);
        Play.Run("tap BUTTON_START");
        Assert.Equal("01", Play.Text("LOCATION_0/levels"));
        Assert.Equal("03", Play.Text("LOCATION_0/stars"));
        Assert.False(Play.Shown("HELP"));

        // A 300-pixel drag to the left moves to location 1, and a 200-pixel drag back returns to
        // 0. A tap jumps straight to LOCATION_3 and stores 3.
        Play.Run("drag LOCATION_0 -300 0");
        Assert.Equal(1, LevelSelect.GetLocation());
        Assert.Equal(1f, LocationTime());
        Play.Run("drag LOCATION_0 200 0");
        Assert.Equal(0, LevelSelect.GetLocation());
        Play.Run("tap LOCATION_3");
        Assert.Equal(3f, LocationTime());
        Assert.Equal(3, PlayerPrefs.GetInt("am_d3d_location"));

        Play.Run("back");
        Assert.False(Play.Shown("LOCATION_0"));
        Assert.True(Play.Shown("HELP"));
        Play.Run("tap BUTTON_START");
        Assert.True(Play.Shown("LOCATION_0"));
    }

    [Fact]
    public void LevelListShowsLocksAndOpensALevel()
    {
        // The number label is one more than the level's index, so LEVEL_2 reads "3". Tapping the
        // locked LEVEL_3 leaves the menu scene loaded, while LEVEL_2 loads 02_game and is stored
        // as level 2.
        Play.Begin();
        Play.Run("tap BUTTON_START", "tap LOCATION_0");
        Assert.Equal("LONDON", Play.Text("LOCATION_TEXT"));
        Assert.Equal("3", Play.Text("LEVEL_2/number"));
        Assert.False(Play.Shown("LEVEL_2/button_locked"));
        Assert.True(Play.Shown("LEVEL_3/button_locked"));
        Play.Run("tap LEVEL_3");
        Assert.Equal("01_main", Application.loadedLevelName);
        Play.Run("tap BACK");
        Assert.True(Play.Shown("LOCATION_0"));
        Play.Run("tap LOCATION_0", "tap LEVEL_2");
        Assert.Equal("02_game", Application.loadedLevelName);
        Assert.Equal(2, LevelSelect.GetLevel());
        Assert.Equal(2, PlayerPrefs.GetInt("am_d3d_level"));
    }

    [Fact]
    public void DemoLocationShowsThePurchasePanel()
    {
        // The first tap on LOCATION_1 slides to it, and the second opens the purchase panel in
        // place of the level list. A failed purchase keeps the demo and LOCK_1. A paid one ends
        // the demo, removes the lock and opens PARIS.
        Play.Begin();
        Play.Run("tap BUTTON_START", "tap LOCATION_1", "tap LOCATION_1");
        Assert.True(Play.Shown("GOOGLE"));
        Assert.False(Play.Shown("LEVEL_0"));
        Play.Run("tap GOOGLE");
        Assert.False(Play.Shown("GOOGLE"));
        Assert.True(CONST.IS_DEMO());
        Assert.False(LevelBuy.GetAdsStatus());
        Assert.True(Play.Shown("LOCK_1"));

        GoogleIAB.paysInTest = true;
        Play.Run("tap LOCATION_1", "tap GOOGLE");
        Assert.False(CONST.IS_DEMO());
        Assert.True(LevelBuy.GetAdsStatus());
        Assert.False(Play.Shown("LOCK_1"));
        Play.Run("tap LOCATION_1");
        Assert.Equal("PARIS", Play.Text("LOCATION_TEXT"));
    }

    [Fact]
    public void TheBannerSellsNoAds()
    {
        // The banner purchase changes only the ads status: it hides BANNER once paid, but the game
        // stays a demo. The empty string is what Play.Run is expected to return for that tap.
        Play.Begin();
        Play.Run("tap BUTTON_START", "tap BANNER");
        Assert.False(LevelBuy.GetAdsStatus());
        Assert.True(Play.Shown("BANNER"));

        GoogleIAB.paysInTest = true;
        Assert.Equal("", Play.Run("tap BANNER"));
        Assert.True(LevelBuy.GetAdsStatus());
        Assert.False(Play.Shown("BANNER"));
        Assert.True(CONST.IS_DEMO());
    }

    [Fact]
    public void TheDemoCountsAsLiked()
    {
        // Host.Start sets the like flag back to true even after SetLike(false), stores it as 1 and
        // puts fbLike on layer 31.
        Play.Begin();
        LevelSelect.SetLike(false);
        Assert.False(LevelSelect.GetLike());
        Host.Start();
        Assert.True(LevelSelect.GetLike());
        Assert.Equal(1, PlayerPrefs.GetInt("am_d3d_like"));
        Assert.Equal(31, ((LevelSelect)Resources.FindObjectsOfTypeAll(typeof(LevelSelect))[0]).fbLike.layer);
    }

    [Fact]
    public void ARussianDeviceShowsRussianTexts()
    {
        // Any Localization left from an earlier test is destroyed so that Play.Begin sets one up
        // again under LANG ru_RU.
        var localization = (Localization)UnityEngine.Object.FindObjectOfType(typeof(Localization));
        if (localization != null) UnityEngine.Object.DestroyImmediate(localization.gameObject);
        Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
        try
        {
            Play.Begin();
            Assert.True(Localization.IsRussian());
            Assert.Equal("НАЧАТЬ", ((HelpAnim)UnityEngine.Object.FindObjectOfType(typeof(HelpAnim))).textMeshes[5].text);
        }
        finally
        {
            // The cleanup clears LANG and destroys the Russian Localization. The last Begin then
            // builds the default one again, as the final assert checks.
            Environment.SetEnvironmentVariable("LANG", null);
            UnityEngine.Object.DestroyImmediate(((Localization)UnityEngine.Object.FindObjectOfType(typeof(Localization))).gameObject);
            Play.Begin();
        }
        Assert.False(Localization.IsRussian());
    }
}
