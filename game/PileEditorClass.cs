/*
 * Edit-mode component that keeps a pile's uniform scale equal to its width. Outside play mode, a
 * changed width is clamped to at least 0.1 and applied to all three scale axes.
 */
using UnityEngine;
using System;

[System.Serializable]
[RequireComponent(typeof(Collider))]
[ExecuteInEditMode()]
public class PileEditorClass : MonoBehaviour{
	public float width;
	private  float _width;
	public PileEditorClass(){
		width	=	0.2f;
		_width=-1;
	}
	public virtual void Update (){
		if (!Application.isPlaying)UpdateDimentions();
	}
	private void  UpdateDimentions (){
		UpdateDimentions(false);
	}
	private void  UpdateDimentions (bool force){
		if ((_width!=width) || force) {
			// _width starts at -1, so the first Update applies the width. For example, a width of
			// 0.05 becomes 0.1, with a scale of (0.1, 0.1, 0.1).
			_width	=	Mathf.Max(0.1f,width);
			width	=	_width;
			transform.localScale	=	new Vector3(_width,_width,_width);
		}
	}
	public virtual void Main (){
	}
}
