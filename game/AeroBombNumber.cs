using UnityEngine;

/// <summary>
/// Shows how many air strikes are stored.
/// </summary>
[System.Serializable]
public class AeroBombNumber : MonoBehaviour
{
    public virtual void Start()
    {
        SetNumber();
    }

    public void SetNumber()
    {
        ((TextMesh)GetComponent(typeof(TextMesh))).text = PlayerProgressDemolition.GetAerobombCount().ToString();
    }
}
