// Builds scene 01_main: the main menu and, to its right, the laptop with the level select.
using UnityEngine;
using static Build;

public static class MainScene
{
    public static void Build()
    {
        LocalizationOnce();
        // The banner and FlurryReport are made only when none exists, while PROGRESS is added on
        // every build.
        if (Object.FindObjectOfType(typeof(MobclixDemolitionBanner)) == null)
        {
            // The GUI texture's position is a screen fraction: x 0.5 is the middle and y 1 the top
            // edge.
            var banner = Obj("BANNER", null, 0.5f, 1);
            banner.AddComponent<GUITexture>();
            banner.AddComponent<MobclixDemolitionBanner>();
        }
        if (Object.FindObjectOfType(typeof(FlurryReport)) == null) Obj("FLURRY", null, 0, 0).AddComponent<FlurryReport>();
        Obj("PROGRESS", null, 0, 0).AddComponent<PlayerProgressDemolition>();

        var menuObject = Obj("MENU", null, 0, 0, -10);
        menuObject.AddComponent<Camera>();
        var menu = menuObject.AddComponent<MainMenu>();
        var m = menuObject.transform;
        // Only the start button is moved to layer 8. The button itself is returned, so the layer
        // is set on it directly.
        Button("BUTTON_START", m, 0, -1).layer = 8;
        menu.playerName = Text("PLAYER_NAME", m, 0, 2.8f);
        menu.cups = new GameObject[PlayerProgressDemolition.LOCATION_COUNT];
        // There is one cup per location, LOCATION_COUNT in all, placed 1.2 apart starting at x -3.
        for (var i = 0; i < menu.cups.Length; i++) menu.cups[i] = Lit("CUP_" + i, m, -3 + 1.2f * i, 1.8f).gameObject;
        Notice(m, 0, -2.5f);

        // The hints have slots for sound, music, cups, name, score, start; this menu has no
        // sound, music or score buttons.
        var help = Obj("HELP", m, 0, 0).AddComponent<HelpAnim>();
        help.materialsToAnim = new[] { Mat("hint_1"), Mat("hint_2"), Mat("hint_font") };
        help.textMeshes = new[] { null, null, Text("HINT_CUPS", help.transform, 0, 1.3f, "CUPS"),
            Text("HINT_NAME", help.transform, 0, 2.3f, "NAME"), null, Text("HINT_START", help.transform, 0, -0.5f, "START") };

        // At x 100 the laptop camera is far from the main menu at 0, so the level select between
        // about x 96 and 104 is seen only through it.
        var laptop = Obj("LAPTOP", null, 100, 0, -10);
        laptop.AddComponent<Camera>();
        var select = laptop.AddComponent<LevelSelect>();
        var l = laptop.transform;
        select.locations = Obj("locations", l, 100, 0);
        Anim(select.locations, "select_location")["select_location"].length = PlayerProgressDemolition.LOCATION_COUNT - 1;
        // Location 0 gets no lock, so the lock for location i is kept at index i - 1.
        select.locationLock = new GameObject[PlayerProgressDemolition.LOCATION_COUNT - 1];
        for (var i = 0; i < PlayerProgressDemolition.LOCATION_COUNT; i++)
        {
            var location = Button("LOCATION_" + i, select.locations.transform, 97 + 1.2f * i, 0.5f);
            Text("levels", location.transform, 97 + 1.2f * i, 0.2f);
            Text("stars", location.transform, 97 + 1.2f * i, -0.1f);
            if (i > 0) select.locationLock[i - 1] = Lit("LOCK_" + i, l, 97 + 1.2f * i, 0.5f, -0.5f).gameObject;
        }
        select.fbLike = Lit("LIKE", l, 97 + 1.2f * (PlayerProgressDemolition.LOCATION_COUNT - 1), 1.2f).gameObject;
        select.levels = Obj("levels", l, 100, 0);
        // The 20 level buttons form 5 columns and 4 rows. For example, i = 7 is column 2, row 1,
        // at x 97.6 + 2.4 = 100.0 and y 2 - 1.1 = 0.9.
        for (var i = 0; i < 20; i++)
        {
            float x = 97.6f + 1.2f * (i % 5), y = 2 - 1.1f * (i / 5);
            var button = Button("LEVEL_" + i, select.levels.transform, x, y);
            Text("number", button.transform, x, y + 0.2f);
            Text("stars", button.transform, x, y - 0.2f);
            Lit("button_locked", button.transform, x, y, -0.1f);
        }
        Button("BACK", l, 96, -2.8f);
        select.locationText = Text("LOCATION_TEXT", l, 100, 2.9f);
        select.loding = Text("LOADING", l, 100, -2.4f, "LOADING...").gameObject;
        // The web panel and its buttons sit at z -2, closer to the laptop camera at z -10 than the
        // rest of the select at z 0.
        select._web = Obj("WEB", l, 100, 0, -2);
        Text("WEB_TEXT", select._web.transform, 100, 0.5f, "Buy the full game to open every location");
        Button("GOOGLE", select._web.transform, 99, -1, -2);
        Button("CLOSE", select._web.transform, 101, -1, -2);
        select.WebMat = Mat("web");
        // hideWhenLoding holds the locations group and the levels group.
        select.hideWhenLoding = new[] { select.locations, select.levels };
    }
}
