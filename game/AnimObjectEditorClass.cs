/*
 * Scene component for an animated object. It holds the object's ids plus its animation and effect
 * references, which are hidden from the inspector, and draws a yellow wire sphere of radius 1 in
 * the scene view.
 */
using UnityEngine;

[System.Serializable]
public class AnimObjectEditorClass : MonoBehaviour{
	[HideInInspector]
	public int id	;
	public int fx_id;
	[HideInInspector]
	public Animation anim	;
	[HideInInspector]
	public Transform fxTransform;
	[HideInInspector]
	public ParticleEmitter fx;
	public AnimObjectEditorClass(){
			// -1 is the starting effect id, kept until one is set.
			fx_id=-1;
	}
	public virtual void OnDrawGizmos (){
		Gizmos.color	=	Color.yellow;
		Gizmos.DrawWireSphere(transform.position,1);
	}
}
