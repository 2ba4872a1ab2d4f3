using System;
using UnityEngine;
using UnityScript.Lang;

public partial class LevelSelect
{
    [NonSerialized] private static string[] _locationNames = { "LONDON", "PARIS", "NEW YORK", "CAIRO", "SHANGHAI", "BONUS" };

    /// <summary>
    /// Shows the levels of the current location: each LEVEL_n button with its number and stars,
    /// and button_locked on a level that the progress does not open yet. The demo opens only the
    /// first location; any other shows the purchase panel instead.
    /// </summary>
    public static void SelectLevel()
    {
        var location = GetLocation();
        if (CONST.IS_DEMO() && location > 0)
        {
            ShowWeb();
            return;
        }
        _this.locations.SetActiveRecursively(false);
        _this.levels.SetActiveRecursively(true);
        _this.locationText.text = _locationNames[location];
        var first = location * 20;
        // The bonus location's levels sit on buttons 5 to 14, as Click counts them.
        var shift = location != PlayerProgressDemolition.LOCATION_COUNT - 1 ? 0 : 5;
        foreach (Transform button in _this.levels.transform)
        {
            var number = UnityBuiltins.parseInt(button.name.Split('_')[1]) - shift;
            var level = first + number;
            if (number < 0 || number >= PlayerProgressDemolition.GetLevelCount(location))
            {
                button.gameObject.SetActiveRecursively(false);
                continue;
            }
            ((TextMesh)button.Find("number").GetComponent(typeof(TextMesh))).text = (number + 1).ToString();
            ((TextMesh)button.Find("stars").GetComponent(typeof(TextMesh))).text = PlayerProgressDemolition.GetLevelStarCount(level).ToString();
            // A level opens while at most MAX_SKIP_COUNT - 1 levels before it are incomplete.
            button.Find("button_locked").gameObject.active = level > first && !PlayerProgressDemolition.CanSkipLevel(level - 1);
        }
    }
}
