using UnityScript.Lang;
using UnityEngine;
using System;

[System.Serializable]
public class ZoneParameter{
	public Vector3 position;
	public Vector3 dimentions;
	public int type;
	public int fx_id;
	public int animObject;
	public ZoneParameter(string data){
		// Needs 9 fields: position xyz, size xyz, ZONE_TYPE, fx_id and the index of the zone's
		// anim object in the anim section, where -1 means none.
		string[] values	=	data.Split(new char[]{" "[0]});
		position	=	new Vector3(UnityBuiltins.parseFloat(values[0]),UnityBuiltins.parseFloat(values[1]),UnityBuiltins.parseFloat(values[2]));
		dimentions	=	new Vector3(UnityBuiltins.parseFloat(values[3]),UnityBuiltins.parseFloat(values[4]),UnityBuiltins.parseFloat(values[5]));
		type	=	UnityBuiltins.parseInt(values[6]);
		fx_id	=	UnityBuiltins.parseInt(values[7]);
		animObject	=	UnityBuiltins.parseInt(values[8]);
	}
	public override string ToString(){
		return position.x+" "+position.y+" "+position.z+" "+dimentions.x+" "+dimentions.y+" "+dimentions.z+" "+type+" "+fx_id+" "+animObject;
	}
}
