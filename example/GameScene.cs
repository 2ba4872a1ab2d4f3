// Builds scene 02_game: the level with its camera, and the menu camera above it with the bomb box,
// the pause, help, end and air-strike panels. The vertical layouts stay on layer 31.
using UnityEngine;
using static Build;

public static class GameScene
{
    public static void Build()
    {
        // A Localization is made only when none is found, so loading this scene after 01_main
        // keeps the one already there.
        LocalizationOnce();
        var sound = Obj("SOUND", null, 0, 0).AddComponent<Sound>();
        // Each AudioSource gets its own child object of SOUND at the origin, and the Sound
        // component keeps a reference to each one.
        AudioSource Source(string name) { return Obj(name, sound.transform, 0, 0).AddComponent<AudioSource>(); }
        sound.boxOpen = Source("box_open");
        sound.boxClose = Source("box_close");
        sound.menuOpen = Source("menu_open");
        sound.menuClose = Source("menu_close");
        sound.delay = Source("delay");
        sound.bombSet = Source("bomb_set");
        sound.error = Source("error");

        // The menu camera sits at y 100, z -10, far above the level camera at the origin. The
        // panels built between y 96 and 103 are therefore seen through it, and Host.CameraOf finds
        // it by walking up from any of them.
        var menuObject = Obj("MENU", null, 0, 100, -10);
        menuObject.AddComponent<Camera>();
        var menu = menuObject.AddComponent<GameMenu>();
        var m = menuObject.transform;
        Notice(m, 0, 96.5f);

        menu.box_hor = Obj("BOX", m, 0, 97.2f);
        Anim(menu.box_hor, "menu_game_2", "menu_game_3");
        var b = menu.box_hor.transform;
        menu.boxUp_hor = Obj("BOX_UP", b, 0, 103);
        // Each pair gives a button name and its x. All five buttons sit at y 102.9, under BOX_UP
        // at 103.
        foreach (var (name, x) in new[] { ("BUTTON_PAUSE", -4f), ("BUTTON_HELP", -3f), ("BUTTON_VIEW", -2f), ("BUTTON_CLEAR", 2f), ("BUTTON_BOOM", 4f) })
            Button(name, menu.boxUp_hor.transform, x, 102.9f);
        menu.bombGlows_hor = new GameObject[4];
        menu.bombCount_hor = new TextMesh[4];
        // Slot i holds bomb i + 1 at x = -4 + 1.1i, which gives x -4, -2.9, -1.8 and -0.7. Its
        // glow lies 0.1 further along z at the same point, and its count sits 0.4 lower.
        for (var i = 0; i < 4; i++)
        {
            Button("BOMB_" + (i + 1), b, -4 + 1.1f * i, 97.4f);
            menu.bombGlows_hor[i] = Lit("GLOW_" + (i + 1), b, -4 + 1.1f * i, 97.4f, 0.1f).gameObject;
            menu.bombCount_hor[i] = Text("COUNT_" + (i + 1), b, -4 + 1.1f * i, 97);
        }
        var switcher = Obj("SWITCH", b, 3, 97.4f);
        Anim(switcher, "switcher_on", "switcher_off");
        // The on and off buttons sit 0.4 to the left and 0.6 to the right of the switch at x 3.
        Button("BUTTON_ON", switcher.transform, 2.6f, 97.4f);
        Button("BUTTON_OFF", switcher.transform, 3.6f, 97.4f);

        menu.box_ver = Obj("BOX_V", m, 0, 97.2f);
        Anim(menu.box_ver, "menu_game_2", "menu_game_3");
        menu.boxUp_ver = Obj("BOX_UP_V", menu.box_ver.transform, 0, 103);
        menu.bombGlows_ver = new GameObject[4];
        menu.bombCount_ver = new TextMesh[4];
        for (var i = 0; i < 4; i++)
        {
            // The vertical glows and counts are all placed at the origin, and the vertical box
            // gets no bomb buttons of its own.
            menu.bombGlows_ver[i] = Lit("GLOW_V_" + (i + 1), menu.box_ver.transform, 0, 0).gameObject;
            menu.bombCount_ver[i] = Text("COUNT_V_" + (i + 1), menu.box_ver.transform, 0, 0);
        }

        menu.delay_hor = Obj("DELAY", m, 0, 98.4f);
        Anim(menu.delay_hor, "menu_game_3");
        menu.rule_hor = Button("RULE", menu.delay_hor.transform, 0, 98.4f);
        // The stretched scale, 4 by 0.4, replaces the scale that Button set.
        menu.rule_hor.transform.localScale = new Vector3(4, 0.4f, 0.1f);
        // Anim returns the Animation, whose indexer gives the clip's state. Its length is raised
        // from 0.3 to 20 here, and the same is done for RULE_V below.
        Anim(menu.rule_hor, "game_rule")["game_rule"].length = 20;
        menu.delay_ver = Obj("DELAY_V", m, 0, 98.4f);
        Anim(menu.delay_ver, "menu_game_3");
        menu.rule_ver = Obj("RULE_V", menu.delay_ver.transform, 0, 98.4f);
        Anim(menu.rule_ver, "game_rule")["game_rule"].length = 20;

        menu.pause = Obj("PAUSE", m, 0, 100);
        // Layer 10 is set before the three buttons are made, so through Obj they start on layer 10
        // too. Host.Show groups tappable objects by this layer.
        menu.pause.layer = 10;
        Anim(menu.pause, "menu_game_1");
        Button("BUTTON_RESUME", menu.pause.transform, 0, 101);
        Button("BUTTON_MENU", menu.pause.transform, 0, 100);
        Button("BUTTON_LEVEL", menu.pause.transform, 0, 99);

        menu.help = Obj("HELP", m, 0, 100);
        menu.help.layer = 10;
        Anim(menu.help, "01");
        menu.buttonHelp = new MeshFilter[3];
        // The three help buttons sit at x -2, 0 and 2, and each gets a MeshFilter. Six
        // help_button_ meshes are kept for the three buttons, and three help_page_ meshes for the
        // INFO filter.
        for (var i = 0; i < 3; i++) menu.buttonHelp[i] = Button("BUTTON_HELP_" + (i + 1), menu.help.transform, -2 + 2 * i, 102).AddComponent<MeshFilter>();
        menu.buttonHelpMeshes = Named<Mesh>("help_button_", 6);
        menu.infoHelp = Obj("INFO", menu.help.transform, 0, 100).AddComponent<MeshFilter>();
        menu.infoHelpMeshes = Named<Mesh>("help_page_", 3);
        Button("BUTTON_CLOSE", menu.help.transform, 4, 102);

        menu.end = Obj("END", m, 0, 100);
        menu.end.layer = 11;
        Anim(menu.end, "menu_game_1");
        var e = menu.end.transform;
        // The caption array has two slots. Slot 0 is END's caption, and slot 1 is filled below by
        // the caption of END_LOOSE.
        menu.caption = new[] { Obj("CAPTION", e, 0, 102.5f).AddComponent<MeshFilter>(), null };
        menu.stars = new Renderer[3];
        // The three stars sit at x -1, 0 and 1.
        for (var i = 0; i < 3; i++) menu.stars[i] = Lit("STAR_" + (i + 1), e, -1 + i, 101.8f);
        menu.scores = new[] { Text("SCORE", e, 0, 101.2f), Text("BEST", e, 0, 100.8f), Text("TOTAL", e, 0, 100.4f) };
        Button("BUTTON_MENU", e, -3, 98.5f);
        Button("BUTTON_RESTART", e, -1.5f, 98.5f);
        Button("BUTTON_NEXT", e, 0, 98.5f);
        menu.facebook = Button("BUTTON_FACEBOOK", e, 2, 98.5f).AddComponent<MeshFilter>();
        menu.twitter = Button("BUTTON_TWITTER", e, 3, 98.5f).AddComponent<MeshFilter>();
        menu.captionMeshes = new[] { new Mesh { name = "level_complete" }, new Mesh { name = "level_failed" }, new Mesh { name = "level_complete_ru" }, new Mesh { name = "level_failed_ru" } };
        menu.facebookMeshes = Named<Mesh>("facebook_", 2);
        menu.twitterMeshes = Named<Mesh>("twitter_", 2);

        // END_LOOSE is on layer 11 like END, and is set there before its buttons are built so they
        // inherit it.
        menu.endLoose = Obj("END_LOOSE", m, 0, 100);
        menu.endLoose.layer = 11;
        Anim(menu.endLoose, "loose_1");
        var f = menu.endLoose.transform;
        menu.caption[1] = Obj("CAPTION", f, 0, 102.5f).AddComponent<MeshFilter>();
        menu.grid = Lit("GRID", f, 0, 101.5f);
        menu.gridMaterials = new[] { Mat("grid_high"), Mat("grid_complete"), Mat("grid_bonus") };
        menu.symbols = new Renderer[4];
        // The four symbols sit 1 apart, at x -1.5, -0.5, 0.5 and 1.5.
        for (var i = 0; i < 4; i++) menu.symbols[i] = Lit("SYMBOL_" + (i + 1), f, -1.5f + i, 100.6f);
        menu.symbolMaterials = new[] { Mat("good"), Mat("bad") };
        menu.boxText = new[] { Text("GREEN_ZONES", f, -1.5f, 100.2f), Text("RED_ZONES", f, -0.5f, 100.2f) };
        Button("BUTTON_MENU", f, -3, 98.5f);
        Button("BUTTON_RESTART", f, -1.5f, 98.5f);
        Button("BUTTON_EYE", f, 0, 98.5f);
        Button("BUTTON_SKIP", f, 1.5f, 98.5f);
        menu.SkipText = Text("SKIP_TEXT", f, 0, 99.3f).gameObject;

        menu.continueText = Text("CONTINUE", m, 0, 96.8f, "Tap twice to go on").gameObject;
        menu.loading = new[] { Text("LOADING", m, 0, 100, "LOADING...").gameObject, Text("LOADING_V", m, 0, 100, "LOADING...").gameObject };

        menu.aerobombButton = Button("AERO_BOMB", m, 0, 102.9f);
        // Layer 8 is set before AERO_NUMBER is made beneath the button, so the number starts on
        // layer 8 as well.
        menu.aerobombButton.layer = 8;
        // AeroBombNumber reads the TextMesh on its own object, so it is added to the text's game
        // object and not to the button.
        menu.aeroBombNumber = Text("AERO_NUMBER", menu.aerobombButton.transform, 0.5f, 102.9f).gameObject.AddComponent<AeroBombNumber>();
        menu.aeroBombPrompt = Obj("AERO_PROMPT", m, 0, 100);
        menu.aeroBombPrompt.layer = 10;
        Text("PROMPT_TEXT", menu.aeroBombPrompt.transform, 0, 100.5f, "Air strike: watch a video or buy strikes");
        // The five purchase buttons sit 1.5 apart, from x -3 to 3, at y 99 on the prompt's layer
        // 10.
        foreach (var (name, x) in new[] { ("PURCHASE_BOMB_NO", -3f), ("PURCHASE_BOMB_FREE", -1.5f), ("PURCHASE_BOMB_1", 0f), ("PURCHASE_BOMB_3", 1.5f), ("PURCHASE_BOMB_10", 3f) })
            Button(name, menu.aeroBombPrompt.transform, x, 99);

        var tutorial = Obj("TUTORIAL", m, 0, 100).AddComponent<Tutorial>();
        // The tutorial gets a pair of captions and a pair of texts, one plain and one ending in
        // _V.
        tutorial.captions = new[] { Text("TUTORIAL_CAPTION", tutorial.transform, 0, 102), Text("TUTORIAL_CAPTION_V", tutorial.transform, 0, 102) };
        tutorial.texts = new[] { Text("TUTORIAL_TEXT", tutorial.transform, 0, 101.6f), Text("TUTORIAL_TEXT_V", tutorial.transform, 0, 101.6f) };

        var cameraObject = Obj("CAMERA", null, 0, 0, -10);
        // The MainCamera tag makes this camera the one Camera.main returns. Host.CameraOf falls
        // back to it for objects that have no camera among their parents.
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<CameraClass>();

        var all = Obj("ALL_OBJECTS", null, 0, 0).AddComponent<AllObjects>();
        all.decorPrefabs = new[] { Prefab<DecorEditorClass>("tree"), Prefab<DecorEditorClass>("fence") };
        all.animObjectPrefabs = new[] { Prefab<AnimObjectEditorClass>("crane") };

        var level = Obj("LEVEL", null, 0, 0).AddComponent<LevelGame>();
        level.allObjects = all;
        // The two height planes are lit objects at the origin with no parent, so Host.Path shows
        // them by their bare names.
        level.heightPlanes = new[] { Lit("HEIGHT_COMPLETE", null, 0, 0).gameObject.AddComponent<HeightPlaneClass>(),
                                     Lit("HEIGHT_BONUS", null, 0, 0).gameObject.AddComponent<HeightPlaneClass>() };
    }

    /// <summary>
    /// Builds a lit object at the origin with component T, hands the object to
    /// PlayerLoop.MakePrefab and returns the component, which is what the AllObjects arrays hold.
    /// </summary>
    static T Prefab<T>(string name) where T : Component
    {
        var go = Lit(name, null, 0, 0).gameObject;
        var component = go.AddComponent<T>();
        PlayerLoop.MakePrefab(go);
        return component;
    }
}
