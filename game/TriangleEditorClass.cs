/*
 * Component type for triangles, with no fields and an empty Main.
 */
using UnityEngine;

[System.Serializable]
public class TriangleEditorClass : MonoBehaviour{
	public TriangleEditorClass(){
	}
	public virtual void Main (){
		
	}
}
