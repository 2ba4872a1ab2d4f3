/*
 * Hint marker component. Create makes it on a new GameObject named HintEditor, and in the scene
 * view it draws a small cyan three-axis cross with a sphere at its centre.
 */
using UnityEngine;
using System;

[System.Serializable]
public class HintEditorClass : MonoBehaviour{
	public HintEditorClass(){
	}
	public static HintEditorClass  Create (){
		GameObject	go	=	new GameObject("HintEditor");
		return	(HintEditorClass)	go.AddComponent(typeof(HintEditorClass));
	}
	public virtual void OnDrawGizmos (){
		// Each axis line spans 2*size = 0.4 units centred on the object, and the sphere radius is
		// size*0.5 = 0.1.
		float	size	=	0.2f;
		Gizmos.color	=	Color.cyan;
		Gizmos.DrawLine(transform.position - Vector3.up*size,transform.position + Vector3.up*size);
		Gizmos.DrawLine(transform.position - Vector3.right*size,transform.position + Vector3.right*size);
		Gizmos.DrawLine(transform.position - Vector3.forward*size,transform.position+Vector3.forward*size);
		Gizmos.DrawWireSphere(transform.position, size*0.5f);
	}
}
