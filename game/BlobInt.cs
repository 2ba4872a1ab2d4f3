/*
 * Stores one integer per slot in PlayerPrefs, under the key Blob.Key builds for that slot.
 */
using UnityEngine;

[System.Serializable]
public class BlobInt : Blob
{
    public BlobInt(string name, int slots) : base(name, slots)
    {
    }

    public int Get(int slot)
    {
        return PlayerPrefs.GetInt(Key(slot));
    }

    public void Set(int slot, int value)
    {
        PlayerPrefs.SetInt(Key(slot), value);
    }
}
