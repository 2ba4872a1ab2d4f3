/*
 * Holds the decor and animated-object prefab arrays, which are assigned in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class AllObjects : MonoBehaviour{
	public DecorEditorClass[]	 decorPrefabs;
	public AnimObjectEditorClass[]	 animObjectPrefabs;
}
