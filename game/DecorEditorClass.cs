/*
 * Component that links a decor object's hidden id to a zone component.
 */
using UnityEngine;

[System.Serializable]
public class DecorEditorClass : MonoBehaviour{
	[HideInInspector]
	public int id	;
	public ZoneEditorClass zone	;
}
