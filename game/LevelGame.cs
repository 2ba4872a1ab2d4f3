using System.Collections;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// The level of the game scene: it reads the level chosen in LevelSelect from the shipped level
/// data, builds it, keeps the bombs that the player puts on its beams and blows it up.
/// </summary>
[System.Serializable]
public class LevelGame : DemolitionIO{
	public AllObjects allObjects;
	/// <summary>
	/// The complete height's plane, then the bonus height's.
	/// </summary>
	public HeightPlaneClass[] heightPlanes;
	/// <summary>
	/// Per bomb type (DEFAULT unused): radius of the blast, and the beam types it breaks are those
	/// below its break force. The push force is kept for the rigid-body engine that is not here.
	/// </summary>
	protected static BombParameter[] bombParameters	=	new BombParameter[]{
		null,
		new BombParameter(1,1.2f,1),
		new BombParameter(2,2.2f,2),
		new BombParameter(1,1.2f,3),
		new BombParameter(-1,1.8f,2)
	};
	/// <summary>
	/// Restarts since the level was loaded; a pass with none is a pass from the first try.
	/// </summary>
	private int _tries;
	private UnityScript.Lang.Array _beams	=	new UnityScript.Lang.Array();
	private BOMB_TYPE[] _bombs;
	private int[] _delays;
	private int[] _bombCount;
	private int _selected	=	-1;
	private bool _exploded;
	public static int GetLevelNumber (){
		return LevelSelect.GetLevel();
	}
	public float GetLevelCompleteHeight (){
		return parameters.heightGreen;
	}
	public float GetLevelBonusHeight (){
		return parameters.heightGold;
	}
	public virtual void Start (){
		FromString(((TextAsset)Resources.Load("levels/" + GetLevelNumber())).text);
		Build();
		GameMenu.SetMode(MENU_MODE.DEFAULT);
	}
	private void  Build (){
		_beams	=	new UnityScript.Lang.Array();
		_exploded	=	false;
		_selected	=	-1;
		_bombCount	=	(int[])parameters.bombs.Clone();
		CreateObjects();
		_bombs	=	new BOMB_TYPE[_beams.Count];
		_delays	=	new int[_beams.Count];
		for (int i = 0; i < beamParameters.Length; i++) {
			// A beam line with bomb fields comes with a NORMAL bomb on it, outside the counts.
			if (beamParameters[i].bombPosition != 0 || beamParameters[i].bombRotation != 0) {
				_bombs[i]	=	BOMB_TYPE.NORMAL;
				_delays[i]	=	BombsPlaced();
				PutBombObject(i, beamParameters[i].bombPosition, beamParameters[i].bombRotation);
			}
		}
		for (int i = 0; i < heightPlanes.Length; i++) {
			heightPlanes[i].gameObject.active	=	false;
		}
		GameMenu.SetBombCount(_bombCount);
		CameraClass.SetStartPosition(cameraStartPosition);
	}
	protected override object CreateBeam (BeamParameter param){
		GameObject beam	=	CreatePart("beam_" + _beams.Count.ToString("00"), param.position, param.rotation, new Vector3(param.length, param.width, param.width));
		beam.layer	=	CameraClass.BEAM_LAYER;
		beam.AddComponent(typeof(BoxCollider));
		beam.AddComponent(typeof(BeamEditorClass));
		_beams.Add(beam);
		return beam;
	}
	protected override object CreateZone (ZoneParameter param, UnityScript.Lang.Array animObjects){
		GameObject zoneObject	=	CreatePart("zone", param.position, Vector3.zero, param.dimentions);
		zoneObject.AddComponent(typeof(BoxCollider));
		zoneObject.AddComponent(typeof(ZoneClass));
		ZoneEditorClass zone	=	(ZoneEditorClass)zoneObject.AddComponent(typeof(ZoneEditorClass));
		zone.type	=	(ZONE_TYPE)param.type;
		zone.fx_id	=	param.fx_id;
		zone.animObject	=	(param.animObject < 0) ? null : (AnimObjectEditorClass)animObjects[param.animObject];
		return zone;
	}
	protected override object CreateAnimObject (AnimObjectParameter param){
		AnimObjectEditorClass animObject	=	(AnimObjectEditorClass)Instantiate(allObjects.animObjectPrefabs[param.id]);
		Place(animObject.transform, param.position, new Vector3(0, param.angle, 0), param.dimentions);
		animObject.id	=	param.id;
		animObject.fx_id	=	param.fx_id;
		return animObject;
	}
	protected override object CreateTriangle (TriangleParameter param){
		GameObject triangle	=	CreatePart("triangle", param.position, param.rotation, new Vector3(param.width, param.width, param.width));
		triangle.AddComponent(typeof(TriangleEditorClass));
		return triangle;
	}
	protected override object CreatePile (PileParameter param){
		GameObject pileObject	=	CreatePart("pile", param.position, param.rotation, new Vector3(param.width, param.width, param.width));
		pileObject.AddComponent(typeof(BoxCollider));
		PileEditorClass pile	=	(PileEditorClass)pileObject.AddComponent(typeof(PileEditorClass));
		pile.width	=	param.width;
		return pile;
	}
	protected override object CreateHint (HintCloudParameter param, int index){
		GameObject hintObject	=	CreatePart("hint_" + index, param.position, Vector3.zero, Vector3.one);
		hintObject.AddComponent(typeof(Renderer));
		HintCloudClass hint	=	(HintCloudClass)hintObject.AddComponent(typeof(HintCloudClass));
		hint.index	=	index;
		hintObject.active	=	false;
		return hint;
	}
	protected override object CreateDecor (DecorParameter param, UnityScript.Lang.Array zones){
		DecorEditorClass decor	=	(DecorEditorClass)Instantiate(allObjects.decorPrefabs[param.id]);
		Place(decor.transform, param.position, param.angle, param.dimentions);
		decor.id	=	param.id;
		decor.zone	=	(param.zone_id < 0) ? null : (ZoneEditorClass)zones[param.zone_id];
		return decor;
	}
	private GameObject CreatePart (string name, Vector3 position, Vector3 rotation, Vector3 scale){
		GameObject part	=	new GameObject(name);
		Place(part.transform, position, rotation, scale);
		return part;
	}
	private void  Place (Transform part, Vector3 position, Vector3 rotation, Vector3 scale){
		part.parent	=	transform;
		part.position	=	position;
		part.eulerAngles	=	rotation;
		part.localScale	=	scale;
	}
	public BOMB_TYPE GetSelectedBomb (){
		return (_selected < 0) ? BOMB_TYPE.DEFAULT : _bombs[_selected];
	}
	public int GetBombCount (BOMB_TYPE type){
		return _bombCount[(int)type - 1];
	}
	public bool IsSelected (GameObject beam){
		return _selected >= 0 && (GameObject)_beams[_selected] == beam;
	}
	/// <summary>
	/// Opens the bomb box for the beam; the selected beam itself is left as it is, so that a
	/// second tap on it can confirm.
	/// </summary>
	public void  SelectBeam (GameObject beam){
		if (_exploded || IsSelected(beam) || !Tutorial.CanSelectBeam()) return;
		_selected	=	_beams.IndexOf(beam);
		GameMenu.StartSetupBomb();
		GameMenu.InitBombDelay(_delays[_selected], BombsPlaced());
		GameMenu.GlowBomb(_bombs[_selected]);
		CameraClass.SetTarget(beam.transform);
	}
	public void  DeselectBeam (){
		_selected	=	-1;
	}
	public void  ConfirmSetupBomb (){
		_selected	=	-1;
		GameMenu.SetMode(MENU_MODE.VIEW);
	}
	/// <summary>
	/// Puts a bomb of the type on the selected beam, changes its bomb to that type, or, for the
	/// type it already has or DEFAULT, takes it off. Returns the beam's bomb type after.
	/// </summary>
	public BOMB_TYPE SetChangeBomb (BOMB_TYPE type){
		if (_selected < 0) return BOMB_TYPE.DEFAULT;
		BOMB_TYPE old	=	_bombs[_selected];
		bool put	=	type != BOMB_TYPE.DEFAULT && type != old;
		// With none of that type left, the beam keeps what it has.
		if (put && _bombCount[(int)type - 1] == 0) {
			Sound.SetBomb(false);
			return old;
		}
		if (old != BOMB_TYPE.DEFAULT) TakeBomb(_selected);
		if (put) {
			_bombCount[(int)type - 1]--;
			_bombs[_selected]	=	type;
			_delays[_selected]	=	BombsPlaced();
			PutBombObject(_selected, 0, 0);
			Sound.SetBomb(true);
		}
		GameMenu.SetBombCount(_bombCount);
		GameMenu.InitBombDelay(_delays[_selected], BombsPlaced());
		return _bombs[_selected];
	}
	public void  SetOrder (int delay){
		if (_selected >= 0 && _bombs[_selected] != BOMB_TYPE.DEFAULT) _delays[_selected]	=	delay;
	}
	public void  RemoveAllBombs (){
		for (int i = 0; i < _bombs.Length; i++) {
			if (_bombs[i] != BOMB_TYPE.DEFAULT) TakeBomb(i);
		}
		GameMenu.SetBombCount(_bombCount);
	}
	private void  TakeBomb (int beam){
		_bombCount[(int)_bombs[beam] - 1]++;
		_bombs[beam]	=	BOMB_TYPE.DEFAULT;
		// The bombs after it move up one, so that the delays stay 1 to the number of bombs.
		for (int i = 0; i < _delays.Length; i++) {
			if (_delays[i] > _delays[beam]) _delays[i]--;
		}
		_delays[beam]	=	0;
		DestroyImmediate(((GameObject)_beams[beam]).transform.Find("bomb").gameObject);
	}
	private void  PutBombObject (int beam, float position, int rotation){
		Transform beamTransform	=	((GameObject)_beams[beam]).transform;
		GameObject bomb	=	new GameObject("bomb");
		bomb.transform.parent	=	beamTransform;
		bomb.transform.position	=	beamTransform.position + beamTransform.right * position;
		bomb.transform.eulerAngles	=	beamTransform.eulerAngles + new Vector3(rotation, 0, 0);
		bomb.AddComponent(typeof(Renderer));
	}
	private int BombsPlaced (){
		int count	=	0;
		foreach (BOMB_TYPE bomb in _bombs) {
			if (bomb != BOMB_TYPE.DEFAULT) count++;
		}
		return count;
	}
	public IEnumerator ShowHeightPlanes (){
		heightPlanes[0].transform.position	=	new Vector3(0, GetLevelCompleteHeight(), 0);
		heightPlanes[1].transform.position	=	new Vector3(0, GetLevelBonusHeight(), 0);
		heightPlanes[0].gameObject.active	=	heightPlanes[1].gameObject.active	=	true;
		yield return new WaitForSeconds(2);
		heightPlanes[0].gameObject.active	=	heightPlanes[1].gameObject.active	=	false;
	}
	public void  ExplodeLevel (){
		_exploded	=	true;
		_selected	=	-1;
		Tutorial.HideUnhide(false);
		StartCoroutine(Explode());
	}
	/// <summary>
	/// The bombs go off in the order of their delays, half a second apart.
	/// </summary>
	private IEnumerator Explode (){
		int used	=	BombsPlaced();
		int maxDelay	=	0;
		Vector3[] positions	=	new Vector3[_bombs.Length];
		for (int i = 0; i < _bombs.Length; i++) {
			if (_bombs[i] == BOMB_TYPE.DEFAULT) continue;
			positions[i]	=	((GameObject)_beams[i]).transform.Find("bomb").position;
			if (_delays[i] > maxDelay) maxDelay	=	_delays[i];
		}
		for (int delay = 1; delay <= maxDelay; delay++) {
			for (int i = 0; i < _bombs.Length; i++) {
				if (_bombs[i] != BOMB_TYPE.DEFAULT && _delays[i] == delay) Blast(i, positions[i]);
			}
			yield return new WaitForSeconds(0.5f);
		}
		Collapse();
		yield return new WaitForSeconds(1);
		Judge(used, false);
	}
	/// <summary>
	/// No rigid bodies here: a blast breaks the beams within its radius whose type is below its
	/// break force and reaches the zones within it; then every beam that no longer rests on the
	/// ground or on a standing beam that is not a strut falls, and the top of what is left is the
	/// level's height.
	/// </summary>
	private void  Blast (int beam, Vector3 position){
		BombParameter bomb	=	bombParameters[(int)_bombs[beam]];
		_bombs[beam]	=	BOMB_TYPE.DEFAULT;
		foreach (Collider hit in Physics.OverlapSphere(position, bomb.explosionRadius)) {
			int index	=	_beams.IndexOf(hit.gameObject);
			if (index >= 0 && (index == beam || beamParameters[index].type < bomb.breakForce)) Break(index);
			ZoneClass zone	=	(ZoneClass)hit.GetComponent(typeof(ZoneClass));
			if (zone != null) zone.activated	=	true;
		}
	}
	private void  Break (int beam){
		GameObject beamObject	=	(GameObject)_beams[beam];
		beamObject.active	=	false;
		Destroy(beamObject);
	}
	private void  Collapse (){
		bool fell	=	true;
		while (fell) {
			fell	=	false;
			foreach (GameObject beam in _beams) {
				if (beam.active && !Supported(beam)) {
					Break(_beams.IndexOf(beam));
					fell	=	true;
				}
			}
		}
	}
	private bool Supported (GameObject beam){
		Bounds bounds	=	beam.collider.bounds;
		if (bounds.min.y <= 0.05f) return true;
		foreach (GameObject other in _beams) {
			if (other == beam || !other.active || beamParameters[_beams.IndexOf(other)].isStrut != 0) continue;
			Bounds below	=	other.collider.bounds;
			if (below.center.y < bounds.center.y && below.max.y >= bounds.min.y - 0.05f
				&& below.min.x <= bounds.max.x && below.max.x >= bounds.min.x
				&& below.min.z <= bounds.max.z && below.max.z >= bounds.min.z) return true;
		}
		return false;
	}
	/// <summary>
	/// Complete when what stands is at or below the complete height, every green zone was reached
	/// and no red one. One star for that, one for the bonus height and one for a bomb to spare;
	/// the score counts the stars and the unused bombs. The air strike passes with one star and no
	/// score.
	/// </summary>
	private void  Judge (int used, bool aeroBomb){
		float height	=	HeightPlaneClass.GetValue();
		AcivatedStruct zones	=	ZoneClass.GetActivatedCount();
		bool complete	=	aeroBomb || (height <= GetLevelCompleteHeight() && zones.greenActivatedCount == zones.greenCount && zones.redActivatedCount == 0);
		int spare	=	0;
		foreach (int count in _bombCount) spare	+=	count;
		int stars	=	aeroBomb ? 1 : 1 + (height <= GetLevelBonusHeight() ? 1 : 0) + (spare > 0 ? 1 : 0);
		int score	=	(complete && !aeroBomb) ? stars * 10000 + spare * 1000 : 0;
		if (complete) {
			PlayerProgressDemolition.LevelComplete(GetLevelNumber(), score, stars);
			if (!aeroBomb && used == 1) PlayerProgressDemolition.OneBombPass();
			if (!aeroBomb && used >= 8) PlayerProgressDemolition.EightBombsPass();
			if (!aeroBomb && _tries == 0) PlayerProgressDemolition.OneTry();
		}
		long total	=	0;
		foreach (Leaderboard leaderboard in PlayerProgress._leaderboards) total	+=	leaderboard.score;
		GameMenu.LevelEnd(complete, new int[]{score, (int)total, (int)PlayerProgress._leaderboards[GetLevelNumber()].score}, stars);
	}
	/// <summary>
	/// The air strike: every beam falls, and the level passes.
	/// </summary>
	public IEnumerator ExplodeAeroBombLevel (){
		_exploded	=	true;
		_selected	=	-1;
		yield return new WaitForSeconds(1);
		for (int i = 0; i < _beams.Count; i++) Break(i);
		yield return new WaitForSeconds(1);
		Judge(0, true);
	}
	public void  RetryLevel (){
		_tries++;
		Build();
	}
	public void  NextLevel (){
		LevelSelect.SetLevel(GetLevelNumber() + 1);
		GameMenu.Loading();
		Application.LoadLevel("02_game");
	}
}
