// Stand-in for the ads plug-in (PAI_PluginManager): the banner shows nothing, and a video "plays"
// at once and reports that it was watched (SUCCESS and STATUS_ADV_PLAYED are that one outcome).
using System;
using System.Collections;

public class PAI_PluginManager
{
    public enum StatusAdv { SUCCESS, STATUS_ADV_PLAYED = SUCCESS, FAIL, STATUS_ADV_CANCELED }

    public static PAI_PluginManager _this = new PAI_PluginManager();

    public static void ShowBannerAdv(Action<StatusAdv> callback) { }

    public static void ShowVideoAdv(Action<StatusAdv> callback) { callback(StatusAdv.STATUS_ADV_PLAYED); }

    public static IEnumerator Fade1() { yield break; }

    public void StartCor() { }
}
