using UnityEngine;

/// <summary>
/// An achievement and whether it is stored as unlocked.
/// </summary>
[System.Serializable]
public class Achievement
{
    public string title;
    public string description;
    public int id;

    public Achievement(string title, string description, int id)
    {
        this.title = title;
        this.description = description;
        this.id = id;
    }

    public bool unlocked
    {
        get { return PlayerPrefs.GetInt(PlayerProgress.prefix + "_ac_" + id) == 1; }
        set { PlayerPrefs.SetInt(PlayerProgress.prefix + "_ac_" + id, value ? 1 : 0); }
    }
}
