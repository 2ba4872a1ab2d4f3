/*
 * LevelBase subtype with no members; it inherits level text handling and building.
 */
using UnityEngine;

[System.Serializable]
public class DemolitionIO : LevelBase{
	public DemolitionIO(){
	}
}
