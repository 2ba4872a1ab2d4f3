/// <summary>
/// Zone counts after an explosion: how many of each kind there are and how many were reached.
/// </summary>
[System.Serializable]
public struct AcivatedStruct
{
    public int greenCount;
    public int greenActivatedCount;
    public int redCount;
    public int redActivatedCount;
}
