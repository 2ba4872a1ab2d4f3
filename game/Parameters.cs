/*
 * Plain data classes for level items. Most are built from one space-separated line and written
 * back by ToString in the same field order. Values are read by position with
 * UnityBuiltins.parseFloat and parseInt. Some constructors accept optional trailing fields and use
 * defaults when they are absent, and BombParameter is built only from numbers.
 */
using UnityScript.Lang;
using UnityEngine;
using System;

[System.Serializable]
public class AnimObjectParameter{
	public Vector3 position;
	public Vector3 dimentions;
	public float angle	;
	public int id	;
	public int fx_id;
	public AnimObjectParameter(string data){
		// " "[0] is the space character, so two spaces in a row give an empty field that shifts
		// every later position. Nine fields are needed: position xyz, dimensions xyz, angle, id
		// and fx_id. Fewer than nine throw on indexing.
		string[] values	=	data.Split(new char[]{" "[0]});
		position	=	new Vector3(UnityBuiltins.parseFloat(values[0]),UnityBuiltins.parseFloat(values[1]),UnityBuiltins.parseFloat(values[2]));
		dimentions	=	new Vector3(UnityBuiltins.parseFloat(values[3]),UnityBuiltins.parseFloat(values[4]),UnityBuiltins.parseFloat(values[5]));
		angle	=	UnityBuiltins.parseFloat(values[6]);
		id	=	UnityBuiltins.parseInt(values[7]);
		fx_id=UnityBuiltins.parseInt(values[8]);
	}
	public override string ToString(){
		return position.x+" "+position.y+" "+position.z+" "+dimentions.x+" "+dimentions.y+" "+dimentions.z+" "+angle+" "+id+" "+fx_id;
	}
}
[System.Serializable]
public class BeamParameter{
	public float length;
	public float width;
	public int type;
	public Vector3 position;
	public Vector3 rotation;
	public int isStrut;
	public float bombPosition;
	public int bombRotation;
	public BeamParameter(string data){
		// Needs ten fields. The bomb position and rotation are read only when more than ten are
		// present; otherwise both stay 0.
		string[] values	=	data.Split(new char[]{" "[0]});
		length	=	UnityBuiltins.parseFloat(values[0]);
		width	=	UnityBuiltins.parseFloat(values[1]);
		type	=	UnityBuiltins.parseInt(values[2]);
		position	=	new Vector3(UnityBuiltins.parseFloat(values[3]),UnityBuiltins.parseFloat(values[4]),UnityBuiltins.parseFloat(values[5]));
		rotation	=	new Vector3(UnityBuiltins.parseFloat(values[6]),UnityBuiltins.parseFloat(values[7]),UnityBuiltins.parseFloat(values[8]));
		isStrut	=	UnityBuiltins.parseInt(values[9]);
	
		if(values.Length >10){
			bombPosition=UnityBuiltins.parseFloat(values[10]);
			bombRotation=UnityBuiltins.parseInt(values[11]);
		}
	}
	public override string ToString(){
		// Example: length 2, width 0.5, type 1 at the origin, unrotated and not a strut, writes "2
		// 0.5 1 0 0 0 0 0 0 0".
		string line	=	length+" "+width+" "+type+" "+position.x+" "+position.y+" "+position.z+" "+rotation.x+" "+rotation.y+" "+rotation.z+" "+isStrut;
		// The bomb fields are written only for a beam that has them.
		return (bombPosition!=0 || bombRotation!=0)?(line+" "+bombPosition+" "+bombRotation):line;
	}
}
[System.Serializable]
public class BombParameter{
	public float pushForce;
	public float explosionRadius;
	public float breakForce;
	/// <summary>
	/// Has no string constructor and no ToString override, so it does not appear in the level text.
	/// </summary>
	public BombParameter(float pushForce,float explosionRadius,float breakForce){
		this.pushForce=pushForce;
		this.explosionRadius=explosionRadius;
		this.breakForce=breakForce;
	}
}
[System.Serializable]
public class CameraStartPosition{
	public float x;
	public float y;
	public float distance;
	public float height;
	public CameraStartPosition (){
		x=0;
		y=0;
		distance=5;
		height=1;
	}
	public CameraStartPosition (float x,float y,float distance,float height){
		this.x = x;
		this.y = y;
		this.distance = distance;
		this.height = height;
	}
	public CameraStartPosition (string data){
		// Reads the first four fields in the order ToString writes them: x, y, distance, height.
		string[] values	=	data.Split(new char[]{" "[0]});
		x	=	UnityBuiltins.parseFloat(values[0]);
		y	=	UnityBuiltins.parseFloat(values[1]);
		distance	=	UnityBuiltins.parseFloat(values[2]);
		height	=	UnityBuiltins.parseFloat(values[3]);
	}
	public override string ToString(){
		return x+" "+y+" "+distance+" "+height;
	}
}
[System.Serializable]
public class DecorParameter{
	public Vector3 position;
	public Vector3 dimentions;
	public Vector3 angle;
	public int id	;
	public int zone_id	;
	public DecorParameter(string data){
		// Fields 0 to 7 are required. Trailing fields are optional: angle.x defaults to 270,
		// angle.z to 0 and zone_id to -1.
		string[] values	=	data.Split(new char[]{" "[0]});
		position	=	new Vector3(UnityBuiltins.parseFloat(values[0]),UnityBuiltins.parseFloat(values[1]),UnityBuiltins.parseFloat(values[2]));
		dimentions	=	new Vector3(UnityBuiltins.parseFloat(values[3]),UnityBuiltins.parseFloat(values[4]),UnityBuiltins.parseFloat(values[5]));
		angle.y	=	UnityBuiltins.parseFloat(values[6]);
		id	=	UnityBuiltins.parseInt(values[7]);
		// Example: "0 0 0 1 1 1 90 3" gives angle (270, 90, 0), id 3 and zone_id -1. Note that
		// angle.y is read before id and angle.x after it, matching ToString.
		angle.x	=	((values.Length<=8)?(270):(UnityBuiltins.parseFloat(values[8])));
		angle.z	=	((values.Length<=9)?(0):(UnityBuiltins.parseFloat(values[9])));
		zone_id	=	((values.Length<=10)?(-1):(UnityBuiltins.parseInt(values[10])));
	}
	public override string ToString(){
		// Always writes all eleven fields, so a line loaded with defaults is saved with them
		// filled in.
		return position.x+" "+position.y+" "+position.z+" "+dimentions.x+" "+dimentions.y+" "+dimentions.z+" "+angle.y+" "+id+" "+angle.x+" "+angle.z+" "+zone_id;
	}
}
[System.Serializable]
public class HintCloudParameter{
	public Vector3 position;
	public HintCloudParameter(string data){
		// Reads only the first three fields; any extra ones are ignored.
		string[] values	=	data.Split(new char[]{" "[0]});
		position	=	new Vector3(UnityBuiltins.parseFloat(values[0]),UnityBuiltins.parseFloat(values[1]),UnityBuiltins.parseFloat(values[2]));
	}
	public override string ToString(){
		return position.x+" "+position.y+" "+position.z;
	}
}
[System.Serializable]
public class LevelParameter{
	public float heightGreen;
	public float heightGold;
	public int[] bombs;
	/// <summary>
	/// Two heights, then bomb counts. Example: "1.5 3 2 0 1" gives heightGreen 1.5, heightGold 3
	/// and bombs {2, 0, 1, 0}. Missing counts stay 0, and more than four counts throw on bombs[4].
	/// </summary>
	public LevelParameter(string data){
		bombs=new int[4];
		string[] values	=	data.Split(new char[]{" "[0]});
		heightGreen	=	UnityBuiltins.parseFloat(values[0]);
		heightGold	=	UnityBuiltins.parseFloat(values[1]);
		bombs=	new int[4];
		for(int i=0;i<values.Length-2;i++){
			bombs[i]	=	UnityBuiltins.parseInt(values[2+i]);
		}
	}
	public override string ToString(){
		// Always writes four bomb counts, so a line that had fewer is saved padded with zeros.
		return heightGreen+" "+heightGold+" "+bombs[0]+" "+bombs[1]+" "+bombs[2]+" "+bombs[3];
	}
}
[System.Serializable]
public class PileParameter{
	public Vector3 position;
	public Vector3 rotation;
	public float width	;
	public PileParameter(string data){
		// Seven fields: position xyz, rotation xyz, then width.
		string[] values	=	data.Split(new char[]{" "[0]});
		position	=	new Vector3(UnityBuiltins.parseFloat(values[0]),UnityBuiltins.parseFloat(values[1]),UnityBuiltins.parseFloat(values[2]));
		rotation	=	new Vector3(UnityBuiltins.parseFloat(values[3]),UnityBuiltins.parseFloat(values[4]),UnityBuiltins.parseFloat(values[5]));
		width	=	UnityBuiltins.parseFloat(values[6]);
	}
	public override string ToString(){
		return position.x+" "+position.y+" "+position.z+" "+rotation.x+" "+rotation.y+" "+rotation.z+" "+width;
	}
}
[System.Serializable]
public class TriangleParameter{
	public float width;
	public Vector3 position;
	public Vector3 rotation;
	public TriangleParameter(string data){
		// Width comes first here, unlike PileParameter, where it is last.
		string[] values	=	data.Split(new char[]{" "[0]});
		width	=	UnityBuiltins.parseFloat(values[0]);
		position	=	new Vector3(UnityBuiltins.parseFloat(values[1]),UnityBuiltins.parseFloat(values[2]),UnityBuiltins.parseFloat(values[3]));
		rotation	=	new Vector3(UnityBuiltins.parseFloat(values[4]),UnityBuiltins.parseFloat(values[5]),UnityBuiltins.parseFloat(values[6]));
	}
	public override string ToString(){
		return width+" "+position.x+" "+position.y+" "+position.z+" "+rotation.x+" "+rotation.y+" "+rotation.z;
	}
}
