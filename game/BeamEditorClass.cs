/*
 * Component type for beams, with no fields and an empty Main.
 */
using UnityEngine;

[System.Serializable]
public class BeamEditorClass : MonoBehaviour{
	public BeamEditorClass(){
	}
	public virtual void Main (){
		
	}
}
