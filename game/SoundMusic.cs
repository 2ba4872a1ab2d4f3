using UnityEngine;

[System.Serializable]
public class SoundMusic : MonoBehaviour
{
    /// <summary>
    /// The stored sound setting; sound is on unless the setting is 0.
    /// </summary>
    public static bool IsOnSound()
    {
        return PlayerPrefs.GetInt("am_d3d_sound", 1) != 0;
    }
}
