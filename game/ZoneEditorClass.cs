/*
 * Edit-mode zone component that holds its type, effect id and linked animated object; type and
 * _type both start as DEFAULT.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class ZoneEditorClass : MonoBehaviour{
	public ZONE_TYPE type;
	private  ZONE_TYPE _type;
	public int fx_id;
	public AnimObjectEditorClass animObject;
	public ZoneEditorClass(){
		type	=	ZONE_TYPE.DEFAULT;
		_type	=	ZONE_TYPE.DEFAULT;
	}
	public virtual void Main (){
	}
}
