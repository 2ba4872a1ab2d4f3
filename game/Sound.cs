/*
 * Static calls reach the instance that Awake stores, pick one of its sources by a flag, and play
 * it only while SoundMusic reports sound on.
 */
using UnityEngine;

/// <summary>
/// The menu's sound effects, played while sound is on.
/// </summary>
[System.Serializable]
public class Sound : MonoBehaviour
{
    public AudioSource boxOpen;
    public AudioSource boxClose;
    public AudioSource menuOpen;
    public AudioSource menuClose;
    public AudioSource delay;
    public AudioSource bombSet;
    public AudioSource error;

    /// <summary>
    /// Every static method reads its sources from here, so a Sound must have run Awake before any
    /// is called.
    /// </summary>
    static Sound _this;

    public virtual void Awake()
    {
        _this = this;
    }

    static void Play(AudioSource source)
    {
        if (SoundMusic.IsOnSound())
            source.Play();
    }

    public static void BombBox(bool open)
    {
        Play(open ? _this.boxOpen : _this.boxClose);
    }

    public static void Menu(bool show)
    {
        Play(show ? _this.menuOpen : _this.menuClose);
    }

    public static void DelayBomb()
    {
        Play(_this.delay);
    }

    /// <summary>
    /// LevelGame passes false when none of the chosen bomb type is left, which plays the error
    /// sound.
    /// </summary>
    public static void SetBomb(bool done)
    {
        Play(done ? _this.bombSet : _this.error);
    }
}
