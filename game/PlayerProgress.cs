using UnityEngine;

/// <summary>
/// The stored progress of a game, kept in PlayerPrefs under a key prefix: high scores per
/// leaderboard, achievements and blobs of values. Scores and unlocks are read from storage each
/// time, so loading only records the lists and the prefix.
/// </summary>
[System.Serializable]
public class PlayerProgress : MonoBehaviour
{
    public static string prefix;
    public static Leaderboard[] _leaderboards;
    protected static Achievement[] _achievements;
    protected static Blob[] _blobs;

    /// <summary>
    /// The main scene's progress object loads the progress once for the run.
    /// </summary>
    public virtual void Start()
    {
        if (_leaderboards == null)
            Init();
    }

    public virtual void Init()
    {
    }

    public virtual void OnApplicationPause(bool pauseStatus)
    {
    }

    protected virtual void UserLogin(string name)
    {
    }

    protected virtual void ProgressLoaded()
    {
    }

    protected void Init(string prefix, Leaderboard[] leaderboards, Achievement[] achievements, Blob[] blobs)
    {
        PlayerProgress.prefix = prefix;
        _leaderboards = leaderboards;
        _achievements = achievements;
        _blobs = blobs;
        PlayGameServices.playerSignedInEvent += UserLogin;
        ProgressLoaded();
    }

    public static void NewHighScore(int leaderboard, long value)
    {
        if (value > _leaderboards[leaderboard].score)
            _leaderboards[leaderboard].score = value;
    }

    /// <summary>
    /// True only when the achievement was not unlocked before.
    /// </summary>
    public static bool UnlockAchievement(int achievement)
    {
        if (_achievements[achievement].unlocked)
            return false;
        _achievements[achievement].unlocked = true;
        return true;
    }

    public static int GetBlobValueInt(int blob, int slot)
    {
        return ((BlobInt)_blobs[blob]).Get(slot);
    }

    public static void SetBlobValueInt(int blob, int slot, int value)
    {
        ((BlobInt)_blobs[blob]).Set(slot, value);
    }

    public static string GetBlobValue(int blob, int slot)
    {
        return ((BlobString)_blobs[blob]).Get(slot);
    }

    public static void SetBlobValue(int blob, int slot, string value)
    {
        ((BlobString)_blobs[blob]).Set(slot, value);
    }
}
