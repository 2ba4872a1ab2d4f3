using UnityEngine;

[System.Serializable]
public class BlobString : Blob
{
    public BlobString(string name, int slots) : base(name, slots)
    {
    }

    public string Get(int slot)
    {
        return PlayerPrefs.GetString(Key(slot));
    }

    /// <summary>
    /// Keeps, character by character, the greater of the stored and the new value, so a star count
    /// never goes down and a space never overwrites a digit.
    /// </summary>
    public void Set(int slot, string value)
    {
        string old = Get(slot);
        char[] merged = new char[Mathf.Max(old.Length, value.Length)];
        for (int i = 0; i < merged.Length; i++)
        {
            char a = i < old.Length ? old[i] : ' ';
            char b = i < value.Length ? value[i] : ' ';
            merged[i] = a > b ? a : b;
        }
        PlayerPrefs.SetString(Key(slot), new string(merged));
    }
}
