using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Starts the game as the host does, with fresh progress and an unpaid store.
static class Play
{
    public static void Begin()
    {
        GoogleIAB.paysInTest = false;
        GoogleIAB.owned.Clear();
        PlayerPrefs.path = null;
        PlayerPrefs.DeleteAll();
        LevelSelect.SetLocation(0);
        LevelSelect.SetLevel(0);
        MainMenu.openLevelSelect = MainMenu.showCup = false;
        Host.Start();
    }

    /// The game scene on a level, reached as from the level select.
    public static LevelGame Level(int number)
    {
        Begin();
        LevelSelect.SetLevel(number);
        PlayerLoop.Load("02_game");
        Host.Wait(1);
        return (LevelGame)Object.FindObjectOfType(typeof(LevelGame));
    }

    public static string Run(params string[] commands)
    {
        var output = "";
        foreach (var command in commands) output = Host.Run(command);
        return output;
    }

    public static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }

    public static bool Shown(string path) { return GameObject.Find(path) != null; }
}
