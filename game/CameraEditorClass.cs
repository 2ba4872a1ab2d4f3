/*
 * CameraClass subtype that also runs in edit mode and adds no behaviour.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class CameraEditorClass : CameraClass{
	public CameraEditorClass(){
	}
	public virtual void Main (){
		
	}
}
