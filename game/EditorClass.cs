/*
 * DemolitionIO subtype with no members of its own, inheriting everything from LevelBase.
 */
using UnityEngine;

[System.Serializable]
public class EditorClass : DemolitionIO{
	public EditorClass(){
	}
}
