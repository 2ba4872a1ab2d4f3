using UnityEngine;

/// <summary>
/// A leaderboard and the best score stored for it.
/// </summary>
[System.Serializable]
public class Leaderboard
{
    public string title;
    public int id;

    public Leaderboard(string title, int id)
    {
        this.title = title;
        this.id = id;
    }

    public long score
    {
        get { return PlayerPrefs.GetInt(PlayerProgress.prefix + "_lb_" + id); }
        set { PlayerPrefs.SetInt(PlayerProgress.prefix + "_lb_" + id, (int)value); }
    }
}
