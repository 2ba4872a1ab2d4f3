/*
 * Holds a level as parsed parameter objects and moves it between a line-based text format and
 * scene objects. ToString writes a version line, then each section key followed by one line per
 * item with a numbered trailing comment. FromString splits text into lines, strips those comments
 * and sorts lines into per-type arrays by the most recent section key. CreateObjects clears the
 * children and then calls the Create hooks, which return null here, in a fixed order so that zones
 * receive the built animated objects and decor receives the built zones.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class LevelBase : MonoBehaviour{
	/// <summary>
	/// Set by FromString from the line under the parameters key; ToString calls its ToString, so it
	/// must hold a value first.
	/// </summary>
	protected LevelParameter parameters;
	protected CameraStartPosition cameraStartPosition;
	/// <summary>
	/// These arrays are filled by FromString, and ToString and CreateObjects iterate them directly.
	/// </summary>
	protected BeamParameter[] beamParameters	;
	protected ZoneParameter[] zoneParameters;
	protected TriangleParameter[] triangleParameters;
	protected PileParameter[] pileParameters;
	protected HintCloudParameter[] hintParameters;
	protected DecorParameter[] decorParameters;
	protected AnimObjectParameter[] animObjectParameters;
	public LevelBase(){
	}
	/// <summary>
	/// Section keys looked up by index: ToString writes indices 1, 8, 2, 3, 4, 5, 7, 9, 10 in that
	/// order, and FromString recognises all of them. "default" is only read, never written.
	/// </summary>
	[System.NonSerialized]
	protected static  string[] fileKeys	=	new string[]{				"default",				"parameters",				"beams",				"zones",				"triangles",				"piles",				"joints",				"hints",				"camera",				"decor",				"anim"			}		;
	/// <summary>
	/// Children are gathered into a list first and destroyed afterwards, so the transform's child
	/// collection is not changed while it is being enumerated.
	/// </summary>
	public virtual void  Clear (){
		UnityScript.Lang.Array	objs	=	new UnityScript.Lang.Array();
		foreach (Transform t in transform) {
			objs.Add (t.gameObject);
		}
		foreach (GameObject obj in objs) {
			UnityEngine.Object.DestroyImmediate (obj);
		}
	}
	/// <summary>
	/// Example with one beam and nothing else: v.2.0, parameters, the level line, camera, the
	/// camera line, beams, then "&lt;beam fields&gt; // beam_00". After that come the zones,
	/// triangles, piles, hints, decor and anim keys, each written even when its section is empty.
	/// </summary>
	public override string  ToString (){
		string	content	=	("v.2.0" + "\n");
		int	i	=	0	;
		content=content+(fileKeys[1]+"\n");
		content=content+(parameters.ToString()	+ "\n");
		//camera position start
		content=content+(fileKeys[8]+"\n");
		content=content+(cameraStartPosition.ToString()+"\n");
		i=0;
		content=content+(fileKeys[2]+"\n");
		foreach (BeamParameter param in beamParameters) {
			// i.ToString("00") pads the index to two digits, so 0 becomes 00 and 12 stays 12;
			// FromString drops everything from " //" on.
			content=content+(param.ToString()	+ " // beam_" + i.ToString("00")	+ "\n");
			// Pre-increment assigned back to i, so i simply grows by one per item.
			i=++i;
		}
		i	=	0;
		content=content+(fileKeys[3]+"\n");
		foreach (ZoneParameter param in zoneParameters) {
			content=content+(param.ToString()	+ " // zone_" + i.ToString("00")	+ "\n");
			i=++i;
		}
		i	=	0;
		content=content+(fileKeys[4]+"\n");
		foreach (TriangleParameter param in triangleParameters) {
			content=content+(param.ToString()	+ " // triangle_" + i.ToString("00")	+ "\n");
			i=++i;
		}
		i	=	0;
		content=content+(fileKeys[5]+"\n");
		foreach (PileParameter param in pileParameters) {
			content=content+(param.ToString()	+ " // pile_" + i.ToString("00")	+ "\n");
			i=++i;
		}
		i	=	0;
		//tutorial hints
		content=content+(fileKeys[7]+"\n");
	
		foreach (HintCloudParameter param in hintParameters) {
			content=content+(param.ToString()	+ " // hint_" + i.ToString("00")	+ "\n");
			i=++i;
		}
		i	=	0;

		content=content+(fileKeys[9]+"\n");
		foreach (DecorParameter param in decorParameters) {
			content=content+(param.ToString()	+ " // decor_" + i.ToString("00")	+ "\n");
			i=++i;
		}
		i=0;
		// Animated objects are written last, although CreateObjects builds them before the zones.
		content=content+(fileKeys[10]+"\n");
		foreach (AnimObjectParameter param in animObjectParameters) {
			content=content+(param.ToString()	+ " // anim_object_" + i.ToString("00")	+ "\n");
			i=++i;
		}
		return content;
	}
	/// <summary>
	/// A key line switches the mode, and each later non-key line is parsed for that mode until the
	/// next key. Lines in DEFAULT mode, including the version line and anything before the first
	/// key, match no branch and are ignored.
	/// </summary>
	public virtual void  FromString (string data){
		// Splits on \n only; a \r left at a line end stays part of the line, so such a line
		// matches no key.
		string[] strings	=	System.Text.RegularExpressions.Regex.Split(data,"\n");
		UnityScript.Lang.Array beamsData	=	new UnityScript.Lang.Array();
		UnityScript.Lang.Array zonesData	=	new UnityScript.Lang.Array();
		UnityScript.Lang.Array trianglesData	=	new UnityScript.Lang.Array();
		UnityScript.Lang.Array pilesData	=	new UnityScript.Lang.Array();
		UnityScript.Lang.Array hintCloudData	=	new UnityScript.Lang.Array();
		UnityScript.Lang.Array decorData	=	new UnityScript.Lang.Array();
		UnityScript.Lang.Array animObjData	=	new UnityScript.Lang.Array();
		FILE_MODE mode	=	FILE_MODE.DEFAULT	;
		string	str;
		int i=0;
		for (i = 0; i < strings.Length; i++) {
			// Keeps the part before the first " //", so "1 2 3 // hint_00" becomes "1 2 3". A line
			// starting with " //" becomes empty and is skipped.
			strings[i] = System.Text.RegularExpressions.Regex.Split(strings[i]," //")[0];
			if (strings[i].Length==0) {
				continue;
			}
			str	=	strings[i];
			if(str == fileKeys[0])
			{
				mode=FILE_MODE.DEFAULT;
			}else
				if(str == fileKeys[1])
			{
				mode=FILE_MODE.PARAMETERS;
			}else
				if(str == fileKeys[8])
			{
				mode=FILE_MODE.CAMERA;
			}else
				if(str == fileKeys[2])
			{
				mode=FILE_MODE.BEAMS;
			}else
				if(str == fileKeys[3])
			{
				mode=FILE_MODE.ZONES;
			}else
				if(str == fileKeys[4])
			{
				mode=FILE_MODE.TRIANGLES;
			}else
				if(str == fileKeys[5])
			{
				mode=FILE_MODE.PILES;
			}else
				if(str == fileKeys[6])
			{
				mode=FILE_MODE.PILES;
			}else
				if(str == fileKeys[7])
			{
				mode=FILE_MODE.HINTS;
			}else
				if(str == fileKeys[9])
			{
				mode=FILE_MODE.DECOR;
			}else
				if(str == fileKeys[10])
			{
				mode=FILE_MODE.ANIM;
			}
			else {
				if(mode == FILE_MODE.PARAMETERS){
					// Only the last parameters or camera line is kept. If the text has no such
					// section, the earlier object stays as it was.
					parameters	=	new LevelParameter(strings[i]);
				}else if(mode == FILE_MODE.CAMERA){
					cameraStartPosition	=	new CameraStartPosition(strings[i]);
				}else if(mode == FILE_MODE.BEAMS){
					beamsData.Add (new BeamParameter(strings[i]));
				}else if(mode == FILE_MODE.ZONES){
					zonesData.Add (new ZoneParameter(strings[i]));
				}else if(mode == FILE_MODE.TRIANGLES){
					trianglesData.Add (new TriangleParameter(strings[i]));
				}else if(mode == FILE_MODE.PILES){
					pilesData.Add (new PileParameter(strings[i]));
				}else if(mode == FILE_MODE.HINTS){
					hintCloudData.Add (new HintCloudParameter(strings[i]));
				}else if(mode == FILE_MODE.DECOR){
					decorData.Add (new DecorParameter(strings[i]));
				}else if(mode == FILE_MODE.ANIM){
					animObjData.Add (new AnimObjectParameter(strings[i]));
				}
			}
		}
		// Every array field is reassigned on each call, so a section absent from the text gives an
		// empty array.
		beamParameters	=	(BeamParameter[])beamsData.ToBuiltin(typeof(BeamParameter));
		zoneParameters	=	(ZoneParameter[])zonesData.ToBuiltin(typeof(ZoneParameter));
		triangleParameters=(TriangleParameter[])trianglesData.ToBuiltin(typeof(TriangleParameter));
		pileParameters=(PileParameter[])pilesData.ToBuiltin(typeof(PileParameter));
		hintParameters=(HintCloudParameter[])hintCloudData.ToBuiltin(typeof(HintCloudParameter));
		decorParameters=(DecorParameter[])decorData.ToBuiltin(typeof(DecorParameter));
		animObjectParameters=(AnimObjectParameter[])animObjData.ToBuiltin(typeof(AnimObjectParameter));
	}
	/// <summary>
	/// Hooks a subclass overrides to build scene objects; with these null returns the base
	/// CreateObjects creates nothing.
	/// </summary>
	protected virtual object CreateBeam (BeamParameter param){
		return null;
	}
	/// <summary>
	/// animObjects holds the CreateAnimObject results in the same order as animObjectParameters.
	/// </summary>
	protected virtual object CreateZone (ZoneParameter param, UnityScript.Lang.Array animObjects){
		return null;
	}
	protected virtual object CreateAnimObject (AnimObjectParameter param){
		return null;
	}
	protected virtual object CreateTriangle (TriangleParameter param){
		return null;
	}
	protected virtual object CreatePile (PileParameter param){
		return null;
	}
	protected virtual object CreateHint (HintCloudParameter param, int index){
		return null;
	}
	/// <summary>
	/// zones holds the CreateZone results in the same order as zoneParameters.
	/// </summary>
	protected virtual object CreateDecor (DecorParameter param, UnityScript.Lang.Array zones){
		return null;
	}
	/// <summary>
	/// Animated objects are built before zones, and zones before decor, because each later step is
	/// handed the list from the earlier one.
	/// </summary>
	protected virtual void  CreateObjects (){
		// Removes the current children before any hook runs.
		Clear ();
		UnityScript.Lang.Array	beams	=	new UnityScript.Lang.Array();
		foreach (BeamParameter beam in beamParameters) {
			beams.Add(CreateBeam(beam));
		}
		UnityScript.Lang.Array	animObjects	=	new UnityScript.Lang.Array();
		foreach (AnimObjectParameter animObjectParam in animObjectParameters) {
			animObjects.Add (CreateAnimObject(animObjectParam));
		}
		UnityScript.Lang.Array	zones	=	new UnityScript.Lang.Array();
		foreach (ZoneParameter zoneParam in zoneParameters) {
			zones.Add (CreateZone(zoneParam, animObjects));
		}
		foreach (TriangleParameter triangleParam in triangleParameters) {
			CreateTriangle(triangleParam);
		}
		foreach (PileParameter pileParam in pileParameters) {
			CreatePile(pileParam);
		}
		// Each hint gets its 0-based position in hintParameters as its index.
		int hintIndex	=	0;
		foreach (HintCloudParameter param in hintParameters) {
			CreateHint(param,hintIndex++);
		}
		foreach (DecorParameter param in decorParameters) {
			CreateDecor(param,zones);
		}
	}
}
