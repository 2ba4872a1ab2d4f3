using UnityEngine;

/// <summary>
/// A hint cloud of the level; the tutorial shows the cloud whose index is its current step.
/// </summary>
[System.Serializable]
public class HintCloudClass : MonoBehaviour{
	public int index;
	public static void Show (int index){
		foreach (HintCloudClass hint in Resources.FindObjectsOfTypeAll(typeof(HintCloudClass))) {
			hint.gameObject.SetActiveRecursively(hint.index == index);
		}
	}
	/// <summary>
	/// Takes every hint cloud off the screen.
	/// </summary>
	public static void RemoveAllInterface (){
		Show(-1);
	}
	public static void RemoveAll (){
		foreach (HintCloudClass hint in Resources.FindObjectsOfTypeAll(typeof(HintCloudClass))) {
			Destroy(hint.gameObject);
		}
	}
}
