using UnityEngine;

/// <summary>
/// A plane that marks one of the level's heights.
/// </summary>
[System.Serializable]
public class HeightPlaneClass : MonoBehaviour{
	/// <summary>
	/// The height of what still stands: the top of the highest beam, 0 when none is left.
	/// </summary>
	public static float GetValue (){
		float height	=	0;
		foreach (BeamEditorClass beam in FindObjectsOfType(typeof(BeamEditorClass))) {
			height	=	Mathf.Max(height, beam.collider.bounds.max.y);
		}
		return height;
	}
}
