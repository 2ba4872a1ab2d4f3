/// <summary>
/// Named slots of stored values. Slot 0 is kept under prefix + "_bl_" + name, slot n under the
/// same key followed by n.
/// </summary>
[System.Serializable]
public abstract class Blob
{
    public string name;
    public int slots;

    protected Blob(string name, int slots)
    {
        this.name = name;
        this.slots = slots;
    }

    protected string Key(int slot)
    {
        return PlayerProgress.prefix + "_bl_" + name + (slot > 0 ? slot.ToString() : "");
    }
}
