using UnityEngine;

/// <summary>
/// A zone of the level at run time; its kind is in the ZoneEditorClass beside it.
/// </summary>
[System.Serializable]
public class ZoneClass : MonoBehaviour{
	public bool activated;
	public static AcivatedStruct GetActivatedCount (){
		AcivatedStruct result	=	new AcivatedStruct();
		foreach (ZoneClass zone in FindObjectsOfType(typeof(ZoneClass))) {
			ZONE_TYPE type	=	((ZoneEditorClass)zone.GetComponent(typeof(ZoneEditorClass))).type;
			if (type == ZONE_TYPE.GREEN) {
				result.greenCount++;
				if (zone.activated) result.greenActivatedCount++;
			} else if (type == ZONE_TYPE.RED) {
				result.redCount++;
				if (zone.activated) result.redActivatedCount++;
			}
		}
		return result;
	}
}
