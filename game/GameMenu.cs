/*
 * Drives the in-game 3D menu: the bomb box and its delay dial, the pause and help panels, the win
 * and lose panels, and the air-bomb purchase prompt. One scene instance registers itself in static
 * fields in Awake, so the static methods reach it through _gameMenu and the level through _level.
 * Update reads taps, raycasts them against the current button layer and starts ClickButton
 * coroutines. ClickButton dispatches by the current _layer, and _SetMode plays panel animations
 * and then sets the next _layer. The _waiting flag is raised during a transition, and further
 * clicks and menu input are dropped until it is cleared.
 */
using UnityEngine;

[System.Serializable]
public class GameMenu : Base3dMenu
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so every static method needs the menu's Awake to have
    /// run first in the current scene.
    /// </summary>
    static private GameMenu _gameMenu = null;
    /// <summary>
    /// The scene's LevelGame, found once in Awake by FindObjectOfType and used for bombs,
    /// explosions and level changes.
    /// </summary>
    static private LevelGame _level = null;
    
    /// <summary>
    /// Update resets this to true each frame; menu input that takes a tap sets it back to false, so
    /// CanCameraUpdate tells callers whether the camera may react this frame.
    /// </summary>
    static bool _canCameraUpdate = true;

    //Instance объекты
    [HideInInspector] public GameObject box_hor;
    [HideInInspector] public GameObject box_ver;
    [HideInInspector] public GameObject boxUp_hor;
    [HideInInspector] public GameObject boxUp_ver;
    [HideInInspector] public GameObject delay_hor;
    [HideInInspector] public GameObject delay_ver;
    [HideInInspector] public GameObject rule_hor;
    [HideInInspector] public GameObject rule_ver;
    /// <summary>
    /// Indexed 0..3 for bomb types 1..4 by _GlowBomb; the horizontal and vertical copies are always
    /// set together.
    /// </summary>
    [HideInInspector] public GameObject[] bombGlows_hor;
    [HideInInspector] public GameObject[] bombGlows_ver;
    /// <summary>
    /// SetBombCount writes indexes 0..3 of both arrays, so each needs at least four labels.
    /// </summary>
    [HideInInspector] public TextMesh[] bombCount_hor;
    [HideInInspector] public TextMesh[] bombCount_ver;
    //Pause
    [HideInInspector] public GameObject pause;
    [HideInInspector] public GameObject[] loading;
    //Help
    [HideInInspector] public GameObject help;
    [HideInInspector] public MeshFilter[] buttonHelp;
    [HideInInspector] public Mesh[] buttonHelpMeshes;
    [HideInInspector] public MeshFilter infoHelp;
    [HideInInspector] public Mesh[] infoHelpMeshes;
    //End
    [HideInInspector] public GameObject continueText;
    private Animation pauseAnim;
    private Animation helpAnim;
    [HideInInspector] public GameObject end;
    private Animation endAnim;
    [HideInInspector] public GameObject endLoose;
    private Animation endLooseAnim;
    [HideInInspector] public MeshFilter next;
    [HideInInspector] public Mesh[] nextMeshes;
    /// <summary>
    /// Two slots per language: LevelEnd uses meshes 0 and 1 for English, or 2 and 3 when
    /// Localization.IsRussian() is true.
    /// </summary>
    public MeshFilter[] caption;
    public Mesh[] captionMeshes;
    [HideInInspector] public Renderer[] stars;
    [HideInInspector] public TextMesh[] scores;
    [HideInInspector] public Renderer grid;
    [HideInInspector] public Material[] gridMaterials;
    [HideInInspector] public Renderer[] symbols;
    [HideInInspector] public Material[] symbolMaterials;
    [HideInInspector] public TextMesh[] boxText;
    [HideInInspector] public MeshFilter twitter;
    [HideInInspector] public Mesh[] twitterMeshes;
    [HideInInspector] public MeshFilter facebook;
    [HideInInspector] public Mesh[] facebookMeshes;

    public GameObject SkipText; //Skip button

    private bool _waitingForEnd = false;
    
    /// <summary>
    /// Start sets this to false so that the next _SetOrientation call runs its setup once; after
    /// that call it stays true.
    /// </summary>
    bool _isCurrentOrientationHorisontal = true;
    ScreenOrientation _newOrientation = ScreenOrientation.LandscapeLeft;
    
    /// <summary>
    /// PlayAnim takes a 1-based position in this array, so number 7 plays "game_rule" and number 4
    /// plays "button_click".
    /// </summary>
    static string[] AnimName = new string[]{ "menu_game_1", "menu_game_2", "menu_game_3","button_click","switcher_on","switcher_off","game_rule"};
    
    /// <summary>
    /// Holds the total score after a level with a positive score, otherwise 0; the social buttons
    /// do nothing while it is 0 or below.
    /// </summary>
    static private int _lastScore = 0;
    
    /// <summary>
    /// Aspect-based shift computed in Awake and applied to the box and the air-bomb button;
    /// GetOffset exposes it.
    /// </summary>
    static private float _offset = 0;

    /// <summary>
    /// Zero means no dial drag is in progress; otherwise it holds the last pointer coordinate along
    /// the drag axis (x in horizontal, y in vertical).
    /// </summary>
    private float _startPos;
    /// <summary>
    /// Upper bound for the dial time in UpdateDelay; the lower bound is 1, or 0 when this is 0 or
    /// less.
    /// </summary>
    private int _maxDelay;
    public GameObject aerobombButton;
    public AeroBombNumber aeroBombNumber;
    public GameObject aeroBombPrompt;
    
    /// <summary>
    /// Called from outside when a bomb is to be set up; it opens the bomb box through the SETUP
    /// mode.
    /// </summary>
    public static void StartSetupBomb(){ SetMode(MENU_MODE.SETUP);}

    /// <summary>
    /// The "game_rule" clip is used as a dial: it is started, frozen with speed 0, and its time is
    /// set to the delay, so delay 3 shows the clip's frame at 3 seconds. Both orientation copies
    /// are kept at the same time.
    /// </summary>
    public static void InitBombDelay(int delay, int maxDelay)
    {
        PlayAnim(_gameMenu.rule_hor.animation,7,1);
        _gameMenu.rule_hor.animation[AnimName[6]].speed = 0;
        _gameMenu.rule_hor.animation[AnimName[6]].time = delay;
        PlayAnim(_gameMenu.rule_ver.animation,7,1);
        _gameMenu.rule_ver.animation[AnimName[6]].speed = 0;
        _gameMenu.rule_ver.animation[AnimName[6]].time = delay;        
        
        _gameMenu._maxDelay = maxDelay;
    }
    
    public static void GlowBomb(BOMB_TYPE type)
    {
        _gameMenu._GlowBomb(type);
    }
    
    public static void SetMode(MENU_MODE mode)
    {
        // _SetMode is a coroutine, so it must run through the instance's StartCoroutine; callers
        // return at once while the transition plays.
        _gameMenu.StartCoroutine(_gameMenu._SetMode(mode));
    }
    
    public static bool CanCameraUpdate(){ return _canCameraUpdate;}
    public static void SetCanCameraUpdate(bool value){ _canCameraUpdate = value;}
    
    //Методы доступа к сlassам уровня
    public static bool IsWaiting()
    {
        // True while a mode change or click is still running, or while the help or pause panel is
        // shown.
        return _gameMenu._waiting || _gameMenu.help.active || _gameMenu.pause.active;
    }    
    /// <summary>
    /// Expects at least four counts in index order; format "0" prints each count as a whole number
    /// with no padding, such as 12.
    /// </summary>
    public static void SetBombCount(int[] counts)
    {
        for (int i = 0; i < 4; ++i)
        {
            _gameMenu.bombCount_ver[i].text = counts[i].ToString("0");
            _gameMenu.bombCount_hor[i].text = counts[i].ToString("0");
        }
    }
    
    /// <summary>
    /// Fills the win or lose panel and starts the matching END or END_LOOSE mode; the return value
    /// is always false.
    /// </summary>
    public static bool LevelEnd(bool complete, int[] scores, int starCount)
    {
        _gameMenu.twitter.mesh = _gameMenu.twitterMeshes[1];
        _gameMenu.facebook.mesh = _gameMenu.facebookMeshes[1];
        
        
        // Adds 2 to pick the Russian caption meshes, so caption 0 gets mesh 0 in English or mesh 2
        // in Russian.
        _gameMenu.caption[0].mesh = _gameMenu.captionMeshes[0 + (!Localization.IsRussian() ? 0 : 2)];
        _gameMenu.caption[1].mesh = _gameMenu.captionMeshes[1 + (!Localization.IsRussian() ? 0 : 2)];
        if (complete)
        {
            // Shows the first starCount stars out of three, so starCount 2 lights stars 0 and 1;
            // values above 3 light all three.
            for (int i = 0; i < 3; ++i) _gameMenu.stars[i].enabled = complete && (i < starCount);
            
            // Score order in the array is 0 current, 1 total and 2 best; each is zero-padded to
            // seven digits, so 4520 prints as 0004520.
            Localization.SetTextMesh(_gameMenu.scores[0],Color.black ,"Score: "+scores[0].ToString("0000000"),
                                                          "Счет: "+scores[0].ToString("0000000"));
            Localization.SetTextMesh(_gameMenu.scores[1],Color.black ,"Best: "+scores[2].ToString("0000000"),
                                                          "Лучший: "+scores[2].ToString("0000000"));
            Localization.SetTextMesh(_gameMenu.scores[2], Color.black,"Total: "+scores[1].ToString("0000000"),
                                                          "Всего: "+scores[1].ToString("0000000"));
            
            // The total is kept for social posts only when this level scored above zero; otherwise
            // posting is blocked by resetting to 0.
            if(scores[0]>0)
                _lastScore = scores[1];
            else
                _lastScore = 0;
            
            SetMode(MENU_MODE.END);
        }
        else
        {
            // Compares the height value against two level thresholds: at or below the bonus height
            // gives grid material 2 and shows symbol 3; at or below the complete height gives
            // material 1; above both gives material 0 and symbol material 1 for symbol 2.
            if(HeightPlaneClass.GetValue() <= _level.GetLevelBonusHeight())
            {
                _gameMenu.grid.material = _gameMenu.gridMaterials[2];
                _gameMenu.symbols[3].enabled = true;
                _gameMenu.symbols[2].material = _gameMenu.symbolMaterials[0];
            }
            else if (HeightPlaneClass.GetValue() <= _level.GetLevelCompleteHeight())
            {
                _gameMenu.grid.material = _gameMenu.gridMaterials[1];
                _gameMenu.symbols[3].enabled = false;
                _gameMenu.symbols[2].material = _gameMenu.symbolMaterials[0];
            }
            else
            {
                _gameMenu.grid.material = _gameMenu.gridMaterials[0];
                _gameMenu.symbols[3].enabled = false;
                _gameMenu.symbols[2].material = _gameMenu.symbolMaterials[1];
            }
            
            // Green shows material 0 only when every green zone is activated, such as "4/4"; red
            // shows material 1 as soon as any red zone is activated, such as "1/3".
            AcivatedStruct ao = ZoneClass.GetActivatedCount();
            _gameMenu.boxText[0].text = ao.greenActivatedCount + "/" + ao.greenCount;
            _gameMenu.symbols[0].material = _gameMenu.symbolMaterials[(ao.greenActivatedCount!=ao.greenCount)?1:0];
            
            _gameMenu.boxText[1].text = ao.redActivatedCount + "/" + ao.redCount;
            _gameMenu.symbols[1].material = _gameMenu.symbolMaterials[(ao.redActivatedCount!=0)?1:0];
            
            SetMode(MENU_MODE.END_LOOSE);
        }
        return false;
    }
    
    /// <summary>
    /// Puts the dial for the current orientation on the bomb layer and the other copy on layer 31;
    /// for level numbers below 3 both copies go to layer 31.
    /// </summary>
    private void SetDelayVisibility()
    {
        if (_isCurrentOrientationHorisontal)
        {
            SetLayerRecursively(delay_hor, LevelGame.GetLevelNumber() < 3 ? 31 : (int)BUTTON_LAYER.BOMB);
            SetLayerRecursively(delay_ver, 31);
        }
        else
        {
            SetLayerRecursively(delay_hor, 31);
            SetLayerRecursively(delay_ver, LevelGame.GetLevelNumber() < 3 ? 31 : (int)BUTTON_LAYER.BOMB);
        }
    }
    
    /// <summary>
    /// Returns at once when the flag is already true, so the per-frame call from Update costs
    /// nothing after the first setup from Start.
    /// </summary>
    private void _SetOrientation()
    {
        if (_isCurrentOrientationHorisontal == true) return;
        _isCurrentOrientationHorisontal = true;
        
        if (_isCurrentOrientationHorisontal)
            {
                // Boxes go to the bomb layer and to layer 8, and the loading text to layer 9; the
                // copies for the other orientation go to layer 31.
                SetLayerRecursively(box_hor, (int)BUTTON_LAYER.BOMB);
                SetLayerRecursively(box_ver, 31);
                SetLayerRecursively(boxUp_hor, 8);
                SetLayerRecursively(boxUp_ver, 31);
                SetLayerRecursively(loading[0], 9);
                SetLayerRecursively(loading[1], 31);
                camera.fieldOfView = 41.5f;
            }else
            {
                SetLayerRecursively(box_hor, 31);
                SetLayerRecursively(box_ver, (int)BUTTON_LAYER.BOMB);
                SetLayerRecursively(boxUp_hor, 31);
                SetLayerRecursively(boxUp_ver, 8);
                SetLayerRecursively(loading[0], 31);
                SetLayerRecursively(loading[1], 9);
        
                var aspect = camera.aspect;
                if (aspect > 1) aspect = 1 / aspect;
                // Widens the vertical angle so that the horizontal view matches 41.5 degrees: with
                // aspect 0.5625, tan(20.75°)=0.379, divided by 0.5625 gives 0.674, atan gives 34°,
                // so the field of view becomes 68°.
                camera.fieldOfView = 2 * Mathf.Atan(Mathf.Tan(Mathf.Deg2Rad*41.5f/2)/aspect)*Mathf.Rad2Deg; 
            }
        SetDelayVisibility();
            // Animation references are cached here for the show and hide coroutines, so those need
            // this setup to have run first.
            pauseAnim = pause.animation;
            endAnim = end.animation;
            endLooseAnim = endLoose.animation;
            helpAnim = help.animation;
        // Tells the tutorial which orientation is active so its hints can match.
        Tutorial.SetOrientation(_isCurrentOrientationHorisontal);
        
    } 
    
    public static float GetOffset()
    {
        return _offset;
    }
    
    /// <summary>
    /// Clears the statics so the next scene load does not see this destroyed menu or its level.
    /// </summary>
    public override void OnDestroy()
    {
        _canCameraUpdate = true;
        _gameMenu = null;
        _level = null;
    }
    
    public override void Awake()
    {
        _canCameraUpdate = true;
        _gameMenu = this;
        _level = (LevelGame)FindObjectOfType(typeof(LevelGame));
        
        // Starts the dial clip at speed 0, so it rests frozen until InitBombDelay sets its time.
        PlayAnim(_gameMenu.rule_hor.animation, 7, 0);
        PlayAnim(_gameMenu.rule_ver.animation, 7, 0);
        
        float aspect = camera.aspect;
        if (aspect > 1) aspect = 1 / aspect;
        // The aspect is folded to at most 1 first. With a=0.5625: (0.135-0.16)=-0.025 and
        // (0.41625-1.75)=-1.33375, product 0.0333, so the offset is -0.0333; at a=2/3 the first
        // factor is 0 and so is the offset; at a=0.75 the offset is about 0.0239.
        _offset = -(0.24f * aspect - 0.16f) * (0.74f * aspect - 1.75f);
        Vector3 boxHorPosition = box_hor.transform.position;
        // The horizontal box moves left by the offset along x and the vertical box up by it along
        // y; with offset -0.0333 the horizontal box moves 0.0333 to the right.
        boxHorPosition.x = box_hor.transform.position.x - _offset;
        box_hor.transform.position = boxHorPosition;
        Vector3 boxVerPosition = box_ver.transform.position;
        boxVerPosition.y = box_ver.transform.position.y + _offset;
        box_ver.transform.position = boxVerPosition;
        Vector3 aerobombPosition = aerobombButton.transform.position;
        // Absolute position rather than a shift: with offset -0.0333 the button x is
        // -0.252-0.0433, about -0.295.
        aerobombPosition.x = -0.252f + _offset * 1.3f;
        aerobombButton.transform.position = aerobombPosition;
        
        continueText.active = false;
        Localization.SetTextMesh((TextMesh)loading[0].GetComponent(typeof(TextMesh)), "ЗАГРУЗКА...");
        Localization.SetTextMesh((TextMesh)loading[1].GetComponent(typeof(TextMesh)), "ЗАГРУЗКА...");

        // Clears leftover hint clouds, both interface ones and the rest, when the game scene
        // starts.
        HintCloudClass.RemoveAllInterface();
        HintCloudClass.RemoveAll();
        
        //Rescale loading for iPad
        if (Mathf.Max(Screen.width, Screen.height) > 1000)
        {
            // Only children of the vertical loading copy are stretched, each to a local y scale of
            // 4.6, when the longer screen side is above 1000 pixels.
            foreach (Transform child in loading[1].transform)
            {
                Vector3 scale = child.localScale;
                scale.y = 4.6f;
                child.localScale = scale;
            }
        }
        _startPos = 0;
        
        SkipText.active = false;
	
        // A destroyed button makes the later "if (aerobombButton)" checks false, so no code
        // touches it again; an available one is hidden until ShowHideBox shows it.
        if (!PlayerProgressDemolition.IsAerobombAvailable())
            Destroy(aerobombButton);
        else
            aerobombButton.SetActiveRecursively(false);
        
        aeroBombPrompt.SetActiveRecursively(false);
    }
    
    public static Camera GetCamera()
    {
        // Returns null before Awake or after OnDestroy instead of failing.
        return (null == _gameMenu) ? null : _gameMenu.camera;
    }
    
    public override void Start()
    {
        // Every panel starts inactive; they are activated again only inside the show and hide
        // coroutines.
        box_ver.SetActiveRecursively(false);
        box_hor.SetActiveRecursively(false);
        delay_ver.SetActiveRecursively(false);
        delay_hor.SetActiveRecursively(false);
        pause.SetActiveRecursively(false);
        end.SetActiveRecursively(false);
        endLoose.SetActiveRecursively(false);
        help.SetActiveRecursively(false);
        // Forces the orientation flag false so _SetOrientation does not return early and lays out
        // the layers and camera once.
        _isCurrentOrientationHorisontal = false;
        this._SetOrientation();
    }
    
    public override void Update() 
    {
        this._SetOrientation();
        _canCameraUpdate = true;
        // While a transition runs or the camera does not allow menu clicks, only the dial drag and
        // camera keep updating, and taps and Escape are ignored.
        if(_waiting || !CameraClass.CanClickMenuItem())
        {
            UpdateDelay();
            CameraClass.UpdateCam();
            return; 
        }
        
        // Escape maps to the back action of the current layer: pause on 8, close the box on the
        // bomb layer, and on 10 whichever of purchase prompt, help or pause is showing.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            switch (_layer)
            {
                case 8:
                    StartCoroutine(ClickButton("BUTTON_PAUSE"));
                    break;
                case (int)BUTTON_LAYER.BOMB:
                    StartCoroutine(ClickButton("BUTTON_OFF"));
                    break;
                case 10:
                    
                    if(aeroBombPrompt.active)
                        StartCoroutine(ClickButton("PURCHASE_BOMB_NO"));
                    else if(help.active)
                        StartCoroutine(ClickButton("BUTTON_CLOSE"));
                    else
                        StartCoroutine(ClickButton("BUTTON_RESUME"));
                    break;
                case 11:
                    StartCoroutine(ClickButton("BUTTON_MENU"));
                    break;
            }
        }

        // New taps are read only when no dial drag is in progress; during a drag UpdateDelay alone
        // follows the finger.
        if (_startPos == 0)
        {
            Vector2 mouse = IsClick();
            
            if (mouse == Vector2.zero)
            {
                CameraClass.UpdateCam();
                UpdateDelay();
                return;
            }
            // While the tutorial waits for a tap, the tap is taken only to stop the camera and is
            // not raycast.
            if(Tutorial.WaitForClick())
            {
                _canCameraUpdate = false;
            }
            else
            {
                RaycastHit hit = new RaycastHit();
                // The ray hits only colliders on the current _layer, so buttons of closed panels
                // (moved to other layers) cannot be pressed; the ray is 100 units long.
                if (Physics.Raycast(((Camera)gameObject.GetComponent(typeof(Camera))).ScreenPointToRay(mouse), out hit, 100, (1 << (_layer & 31))))
                {
                    // A hit on the dial starts a drag at the tap coordinate along the drag axis,
                    // if the tutorial allows setting the order.
                    if (hit.transform.name == "RULE")
                    {
                        if(Tutorial.CanSetOrder())
                        {
                            _startPos = (!_isCurrentOrientationHorisontal) ? mouse.y : mouse.x;
                        
                            _canCameraUpdate = false;
                        }
                    }
                    else if (null != hit.transform.gameObject)
                    {
                        StartCoroutine(ClickButton(hit.transform.gameObject));
                        _canCameraUpdate = false;
                    }

                }
            }
        }
        UpdateDelay();
        
        CameraClass.UpdateCam();
    }
    
    /// <summary>
    /// Moves the dial while a drag is in progress. Only the touch whose id matches _fingerID is
    /// followed; with no such touch the position stays at _startPos and the dial does not move.
    /// </summary>
    void UpdateDelay()
    {
        if (_startPos == 0) return;
        float currentPos = _startPos;
        bool wasClick = false;
        
        // The camera is held still for the whole drag, even when the tutorial blocks it below.
        _canCameraUpdate = false;
        
        if(!Tutorial.CanSetOrder())
        {
            Debug.Log("cant set order");
            return;
        }
        
        var count = Input.touchCount;
        for (var i = 0; i < count; ++i)
        {
            var touch = Input.GetTouch(i);
            if(_fingerID == touch.fingerId)
            {
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                    currentPos = (!_isCurrentOrientationHorisontal) ? touch.position.y : touch.position.x;
                // Lifting or cancelling the tracked finger ends the drag; the final value is still
                // applied below before PressEnd snaps it.
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    wasClick = true;
                    _fingerID = -1;
                }
            }
        }
        
        // Ten dial units per screen side: horizontal, height 640, dragging x from 300 to 364 gives
        // 10*64/640=1, so the time drops by 1. Dragging toward larger coordinates lowers the
        // delay.
        float newTime = _gameMenu.rule_hor.animation[AnimName[6]].time - 10 * (currentPos - _startPos) / ((!_isCurrentOrientationHorisontal) ? Screen.width : Screen.height);
		// With _maxDelay 5 the dial stays in 1..5; with _maxDelay 0 both bounds are 0, so the time
		// is always 0.
		newTime = Mathf.Clamp(newTime, (_maxDelay <= 0) ? 0 : 1, _maxDelay);
        _gameMenu.rule_hor.animation[AnimName[6]].time = _gameMenu.rule_ver.animation[AnimName[6]].time = newTime;
        // Moving the start to the current point makes each frame add only the new distance, not
        // the total since the tap.
        _startPos = currentPos;
        
        
        if (wasClick) StartCoroutine(PressEnd(newTime));
        
    }
    
    /// <summary>
    /// Snaps the dial to the nearest whole delay and passes it to the level as the bomb's order.
    /// </summary>
    private System.Collections.IEnumerator PressEnd(float newTime)
    {
        float nearestTime = Mathf.Round(newTime);
        // The speed is chosen so the clip reaches the whole value in the 0.1 second wait: 2.3
        // rounds to 2, so the speed is (2-2.3)/0.1=-3.
        _gameMenu.rule_hor.animation[AnimName[6]].speed = _gameMenu.rule_ver.animation[AnimName[6]].speed = (nearestTime - newTime) / 0.1f;
        
        // The delay sound plays only when more than one delay can be chosen.
        if (_maxDelay > 1) Sound.DelayBomb();
        _level.SetOrder((int)nearestTime);
        
        yield return new WaitForSeconds(0.1f);
        
        // Sets the exact whole time in case frame timing left the clip short of or past it, then
        // freezes both copies with speed 0.
        _gameMenu.rule_hor.animation[AnimName[6]].time = _gameMenu.rule_ver.animation[AnimName[6]].time = nearestTime;
        
        PlayAnim(_gameMenu.rule_hor.animation,7, 0);
        PlayAnim(_gameMenu.rule_ver.animation,7, 0);

        // Clearing the drag start lets Update take new taps again.
        _startPos = 0;
        
        Tutorial.CanSetOrder((int)nearestTime);
    }
    
    /// <summary>
    /// Filters raycast clicks before dispatch: the social buttons need a positive _lastScore, and
    /// the explode, view, clear and help buttons each need the tutorial's permission; a blocked
    /// click does nothing.
    /// </summary>
    protected override System.Collections.IEnumerator ClickButton(GameObject btn)
    {
        var name = btn.name;
        
        if (_lastScore <= 0)
            if (name == "BUTTON_FACEBOOK" || name == "BUTTON_TWITTER")
            yield break;
        
        if (name == "BUTTON_BOOM" && !Tutorial.CanExplode())
            yield break;
        if (name == "BUTTON_VIEW" && !Tutorial.CanShowHeightPlane())
            yield break;
        if (name == "BUTTON_CLEAR" && !Tutorial.CanClear())
            yield break;
        if (name == "BUTTON_HELP" && !Tutorial.CanHelp(-1))
            yield break;
        if (name == "BUTTON_HELP_1" && !Tutorial.CanHelp(1))
            yield break;
        if (name == "BUTTON_HELP_2" && !Tutorial.CanHelp(2))
            yield break;
        if (name == "BUTTON_HELP_3" && !Tutorial.CanHelp(3))
            yield break;
        if (name == "BUTTON_CLOSE" && !Tutorial.CanHelp(0))
            yield break;
        
        yield return StartCoroutine(ClickButton(name, btn));
    }
    
    /// <summary>
    /// A static way to press the confirm button with no button object, so ClickButton skips the
    /// click animation and sound.
    /// </summary>
    static public void DoubleClick()
    {
        _gameMenu.StartCoroutine(_gameMenu.ClickButton("BUTTON_ON"));
    }
    
    protected override System.Collections.IEnumerator ClickButton(string name)
    {
        yield return StartCoroutine(ClickButton(name, null));
    }
    
    /// <summary>
    /// Runs after any air-bomb purchase, use or ad. A false result closes back to the DEFAULT mode
    /// and shows the tutorial again; a true result clears placed bombs and starts the air-bomb
    /// explosion.
    /// </summary>
    protected override System.Collections.IEnumerator _UseAeroBombCallBack( bool result )
    {
        // The displayed count is refreshed first, so it matches whether the item was used or not.
        aeroBombNumber.SetNumber();

        Debug.Log( "UseAeroBombCallBack " + result );
        
        if( false == result )
        {
            yield return StartCoroutine( _SetMode( MENU_MODE.DEFAULT ) );
            Tutorial.HideUnhide(true);
        }
        else
        {
            _level.RemoveAllBombs();
            StartCoroutine( _level.ExplodeAeroBombLevel() );
            _waitingForEnd = true;
        }
    }
    
    /// <summary>
    /// A plain method wrapper so the result can be passed as a callback to purchase and ad code,
    /// which cannot start coroutines.
    /// </summary>
    private void UseAeroBombCallBack( bool result )
    {
        StartCoroutine( _UseAeroBombCallBack( result ) );
    }

    /// <summary>
    /// Plays the button's click clip and waits half of the value PlayAnim returns, plays its sound
    /// if enabled, and then runs the action for the current _layer and the button name.
    /// </summary>
    protected override System.Collections.IEnumerator ClickButton(string name, GameObject btn)
    {
        Animation anim = null;
        if (null != btn) anim = btn.animation;
        if (null != anim) yield return new WaitForSeconds(PlayAnim(anim,4, 1) * 0.5f);
        
        //ON_Click sound
        if (SoundMusic.IsOnSound() && null != btn && null != btn.audio) btn.audio.Play();

        // Clicks that arrive while another action or transition runs are dropped after their
        // animation; a name that matches no case only toggles _waiting.
        if (_waiting) yield break;
        _waiting = true;
        switch (_layer)
        {
            case 8:
                switch (name)
                {
                    case "AERO_BOMB":
                    {
                        Tutorial.ResetTutorial();
                        
                        // With no air bombs left the purchase prompt opens on layer 10; otherwise
                        // one bomb is used at once and the callback gets true.
                        if( PlayerProgressDemolition.GetAerobombCount() < 1 )
                        {
                            // EXPLODE mode ends by setting _layer to 0, so _layer is set to 10
                            // both before and after it; this keeps the prompt's buttons on the
                            // raycast layer.
                            _gameMenu._layer = 10;
                            yield return StartCoroutine( _SetMode( MENU_MODE.EXPLODE ) );
                            
                            aeroBombPrompt.SetActiveRecursively( true );
                            _gameMenu._layer = 10;
                        }
                        else
                        {
                            CameraClass.SetTarget( null );
                            _gameMenu._layer = 10;
                            
                            yield return StartCoroutine( _SetMode( MENU_MODE.EXPLODE ) );
                            _gameMenu._layer = 10;
                            
                            Tutorial.HideUnhide(false);
                            PlayerProgressDemolition.UseAerobomb();
                            UseAeroBombCallBack( true );
                        }
                    } break;
                    
                    case "BUTTON_PAUSE":
                        Tutorial.HideUnhide(false);
                        yield return StartCoroutine( _SetMode( MENU_MODE.PAUSE ) );
                        break;
                    case "BUTTON_HELP":
                        // Layer 10 is set before hiding the box and again after the help panel is
                        // shown, so help buttons work and Escape on 10 finds the help panel
                        // active.
                        _layer = 10;
                        yield return StartCoroutine(_gameMenu.ShowHideBox(false));
                        yield return StartCoroutine(_gameMenu.ShowHideHelp(true));
                        _layer = 10;
                        break;
                    case "BUTTON_VIEW":
                        // Started without waiting, so _waiting is cleared while the height planes
                        // are still shown.
                        StartCoroutine(_level.ShowHeightPlanes());
                        break;
                    case "BUTTON_CLEAR":
                        _level.RemoveAllBombs();
                        break;
                    
                    // The camera target is cleared before the explosion, and the box is hidden
                    // through EXPLODE, which leaves _layer at 0 so no menu buttons respond.
                    case "BUTTON_BOOM":
                        CameraClass.SetTarget(null);
                        
                        _level.ExplodeLevel();
                        
                        _waitingForEnd = true;
                        yield return StartCoroutine(_SetMode(MENU_MODE.EXPLODE));
                        break;
                }
                break;
            case (int)BUTTON_LAYER.BOMB:
                switch (name)
                {
                    // Confirms the bomb, then plays the switch-on clip on the button's parent;
                    // when called from DoubleClick there is no button and no clip.
                    case "BUTTON_ON":
                        _level.ConfirmSetupBomb();
                        if (null != btn)
                        {
                            anim = btn.transform.parent.animation;
                            yield return new WaitForSeconds(PlayAnim(anim,5, 1)*0.5f);
                        }
                        break;
                    case "BUTTON_OFF":
                        // Closing is allowed only by the tutorial. It resets the selected bomb to
                        // DEFAULT, sets the dial to 0 with maximum 0, drops the selected beam, and
                        // then returns to VIEW mode.
                        if (Tutorial.CanCloseBox(false))
                        {
                            GlowBomb(_level.SetChangeBomb(BOMB_TYPE.DEFAULT));
                            InitBombDelay(0, 0);
                            _level.DeselectBeam();
                            if (null != btn)
                            {
                                anim = btn.transform.parent.animation;
                                yield return new WaitForSeconds(PlayAnim(anim,6, 1)*0.5f);
                            }
    
                            yield return StartCoroutine(_SetMode(MENU_MODE.VIEW));
                        }
                        break;
                    // Each bomb button selects its type only if the tutorial allows it;
                    // SetChangeBomb's result decides which glow is lit.
                    case "BOMB_1":
                        if (Tutorial.CanSetChangeBomb(BOMB_TYPE.NORMAL))
                        GlowBomb(_level.SetChangeBomb(BOMB_TYPE.NORMAL));
                        break;
                    case "BOMB_2":
                        if (Tutorial.CanSetChangeBomb(BOMB_TYPE.DOUBLE))
                        GlowBomb(_level.SetChangeBomb(BOMB_TYPE.DOUBLE));
                        break;
                    case "BOMB_3":
                        if (Tutorial.CanSetChangeBomb(BOMB_TYPE.SPECIAL))
                        GlowBomb(_level.SetChangeBomb(BOMB_TYPE.SPECIAL));
                        break;
                    case "BOMB_4":
                        if (Tutorial.CanSetChangeBomb(BOMB_TYPE.VACUUM))
                        GlowBomb(_level.SetChangeBomb(BOMB_TYPE.VACUUM));
                        break;
                }
                break;
            case 10:
                
                
                switch (name)
                {
                    case "PURCHASE_BOMB_NO":
                    {
                        aeroBombPrompt.SetActiveRecursively(false);
                        UseAeroBombCallBack( false );
                    } break;
                    
                    // Hides the prompt and shows a video ad; a played ad uses the air bomb, a
                    // cancelled one fades and returns false, and any other status returns false.
                    case "PURCHASE_BOMB_FREE":
                    {
                        Debug.Log( "FREE: TO DO!!!" );
                        aeroBombPrompt.SetActiveRecursively( false );
                        
                        PAI_PluginManager.ShowVideoAdv(
                            delegate( PAI_PluginManager.StatusAdv Status )
                            {
                                Debug.Log( "Test callback" + Status );

                                if(  Status == PAI_PluginManager.StatusAdv.STATUS_ADV_PLAYED )
                                {
                                    UseAeroBombCallBack( true );
                                }
                                else
                                {
                                    if( Status == PAI_PluginManager.StatusAdv.STATUS_ADV_CANCELED )
                                    {
                                        StartCoroutine( PAI_PluginManager.Fade1() );
                                        UseAeroBombCallBack( false );
                                    }
                                    else  //fail
                                    {
                                        UseAeroBombCallBack( false );
                                    }
                                }
                            }
                        );
                    } break;
                    
                    // The three purchase buttons differ only in the item passed; the purchase code
                    // calls UseAeroBombCallBack with the result.
                    case "PURCHASE_BOMB_1":
                    {
                        aeroBombPrompt.SetActiveRecursively( false );
                        PlayerProgressDemolition.UseAerobomb( DM3D_ITEM.AEROBOMB_1, UseAeroBombCallBack );
                    } break;
                    
                    case "PURCHASE_BOMB_3":
                    {
                        aeroBombPrompt.SetActiveRecursively( false );
                        PlayerProgressDemolition.UseAerobomb( DM3D_ITEM.AEROBOMB_3, UseAeroBombCallBack );
                    } break;
                    
                    case "PURCHASE_BOMB_10":
                    {
                        aeroBombPrompt.SetActiveRecursively( false );
                        PlayerProgressDemolition.UseAerobomb( DM3D_ITEM.AEROBOMB_10, UseAeroBombCallBack );
                    } break;
                    
                    // Hides the pause panel, then shows the box and sets _layer to 8 through
                    // RESTORE before the tutorial is shown again.
                    case "BUTTON_RESUME":

                        yield return StartCoroutine( _SetMode( MENU_MODE.RESTORE ) );
                        
                        Tutorial.HideUnhide(true);
                        
                        break;
                        
                    case "BUTTON_MENU":

                        yield return StartCoroutine( _SetMode(MENU_MODE.CLOSE_PAUSE) );
                        GoToMainMenu();
                        break;
                        
                    case "BUTTON_LEVEL":
                        yield return StartCoroutine( _SetMode(MENU_MODE.CLOSE_PAUSE) );
                        // Integer division picks the group of 20 levels, so level 45 opens
                        // location 2.
                        LevelSelect.SetLocation(LevelSelect.GetLevel()/20);
                        MainMenu.openLevelSelect = true;
                        
                        GoToMainMenu();
                        break;
                        
                    // Reverses BUTTON_HELP: hides the help panel, shows the box again and returns
                    // to layer 8.
                    case "BUTTON_CLOSE":
                        yield return StartCoroutine(_gameMenu.ShowHideHelp(false));
                        yield return StartCoroutine(_gameMenu.ShowHideBox(true));
                        _layer = 8;
                        break;
                        
                    // The three help tabs swap the mesh of each tab button (index 0/1, 2/3 and 4/5
                    // for tabs 1, 2 and 3) and the info page 0, 1 or 2.
                    case "BUTTON_HELP_1":
                        buttonHelp[0].mesh = buttonHelpMeshes[1];
                        buttonHelp[1].mesh = buttonHelpMeshes[2];
                        buttonHelp[2].mesh = buttonHelpMeshes[4];
                        infoHelp.mesh = infoHelpMeshes[0];
                        break;
                    case "BUTTON_HELP_2":
                        buttonHelp[0].mesh = buttonHelpMeshes[0];
                        buttonHelp[1].mesh = buttonHelpMeshes[3];
                        buttonHelp[2].mesh = buttonHelpMeshes[4];
                        infoHelp.mesh = infoHelpMeshes[1];
                        break;
                    case "BUTTON_HELP_3":
                        buttonHelp[0].mesh = buttonHelpMeshes[0];
                        buttonHelp[1].mesh = buttonHelpMeshes[2];
                        buttonHelp[2].mesh = buttonHelpMeshes[5];
                        infoHelp.mesh = infoHelpMeshes[2];
                        break;
                }
                break;
            case 11:
                {
                    switch (name)
                    {
                        case "BUTTON_MENU":
                            
                            // Closes whichever end panel is active before loading the main menu.
                            if (end.active) 
                                yield return StartCoroutine(_SetMode(MENU_MODE.CLOSE_END));
                            else 
                                yield return StartCoroutine(_SetMode(MENU_MODE.CLOSE_END_LOOSE));
                            GoToMainMenu();
                            break;
                        
                        case "BUTTON_NEXT":
                            
                            yield return StartCoroutine(_SetMode(MENU_MODE.CLOSE_END));
                            
                            PAI_PluginManager.ShowBannerAdv( null );
                            
                            // After the last level of a group of 20 the level selection opens
                            // instead of the next level: level 19 gives (19+1)%20=0.
                            if (MainMenu.showCup) GoToMainMenu();
                            else if ((LevelSelect.GetLevel() + 1) % 20 == 0)
                            {
                                MainMenu.openLevelSelect = true;
                                GoToMainMenu();
                            }
                            else _level.NextLevel();
                            break;
                        case "BUTTON_SKIP":
                            // Skipping also returns to level selection at the end of a group or at
                            // the level given by (LOCATION_COUNT-1)*20+9; when skipping is not
                            // allowed a red message is shown and the panel stays open.
                            if(PlayerProgressDemolition.CanSkipLevel(LevelSelect.GetLevel()))
                            {
                                yield return StartCoroutine(_SetMode(MENU_MODE.CLOSE_END_LOOSE));
                                if (MainMenu.showCup) GoToMainMenu();
                                else if ((LevelSelect.GetLevel() + 1) % 20 == 0 || LevelSelect.GetLevel() == (PlayerProgressDemolition.LOCATION_COUNT - 1) * 20 + 10 - 1)
                                {
                                    MainMenu.openLevelSelect = true;
                                    GoToMainMenu();
                                }
                                else _level.NextLevel();
                            }
                            else
                            {
                                SkipText.active = true;
                                Localization.SetTextMesh((TextMesh)SkipText.GetComponent(typeof(TextMesh)),"At most 2 incomplete levels allowed","Можно_пропустить_только_2_уровня");
                                SkipText.renderer.material.color = Color.red;
                                Sound.SetBomb(false);
                            }
                            break;
                        // Hides the lose panel and shows it again through END_LOOSE, which first
                        // allows the level to be viewed for up to 3 seconds.
                        case "BUTTON_EYE":
                            yield return StartCoroutine(ShowHideEndLoose(false));
                            yield return StartCoroutine(_SetMode(MENU_MODE.END_LOOSE));
                            break;
                        // Clears any skip message, closes the active end panel, restarts the level
                        // and shows the box again through DEFAULT.
                        case "BUTTON_RESTART":
                            SkipText.active = false;
                            PAI_PluginManager.ShowBannerAdv( null );
                            
                            if (end.active) yield return StartCoroutine(_SetMode(MENU_MODE.CLOSE_END));
                            else yield return StartCoroutine(_SetMode(MENU_MODE.CLOSE_END_LOOSE));
                            
                            _level.RetryLevel();
                            yield return StartCoroutine(_SetMode(MENU_MODE.DEFAULT));
                            break;
                        // The achievement is recorded on every press, but a post is made only when
                        // _lastScore is positive; the score is padded to eight digits.
                        case "BUTTON_FACEBOOK":
                            PlayerProgressDemolition.FacebookAchievement();
                            if (_lastScore > 0)
                            SocialIntegrationBinding.FaceBookWallPost("I just scored "+(_lastScore).ToString("00000000")+" in #DemolitionMaster3D!!! Beat that! http://game.example/dm3d");
                            break;
                        case "BUTTON_TWITTER":
                            PlayerProgressDemolition.TwitterAchievement();
                            if (_lastScore > 0)
                            SocialIntegrationBinding.TwitterWallPost("I just scored "+(_lastScore).ToString("00000000")+" in #DemolitionMaster3D!!! Beat that! http://game.example/dm3d");
                            break;
                    }
                } break;
        }
        // Reached after every action path, so a later click can run again.
        _waiting = false;
    }
    
    /// <summary>
    /// Shows both loading texts and stops the camera before a scene change.
    /// </summary>
    static public void Loading()
    {
        _gameMenu.loading[0].SetActiveRecursively(true);
        _gameMenu.loading[1].SetActiveRecursively(true);
        CameraClass.Deactivate();
    }
    
    /// <summary>
    /// Clears the level's bombs before loading the main menu scene by name.
    /// </summary>
    static public void GoToMainMenu()
    {
        Loading();
        _level.RemoveAllBombs();
        Application.LoadLevel("01_main");
    }

    //Интерфейсы методов
    static public bool IsPause(){ return _gameMenu._layer == 10;}
    
    /// <summary>
    /// Lights the glow whose index is one less than the type's value, in both orientations; a value
    /// outside 1..4 turns all four off.
    /// </summary>
    private void _GlowBomb(BOMB_TYPE type)
    {
        for (int i = 0; i < 4; ++i)
        {
        bombGlows_hor[i].active = (int)type == i+1;
        bombGlows_ver[i].active = (int)type == i+1;
        }
        // Stored so that closing the box with OpenCloseBox can restore the last shown glow.
        _oldBombType = type;
    }
    
    private BOMB_TYPE _oldBombType;
    
    /// <summary>
    /// Plays the transition for a mode and then sets the raycast layer for it: 8 for the box, the
    /// bomb layer for setup, 10 for pause or help, 11 for end panels and 0 for none. _waiting is
    /// raised for the whole transition.
    /// </summary>
    private System.Collections.IEnumerator _SetMode( MENU_MODE mode)
    {
        _waiting = true;
        switch (mode)
        {
            case MENU_MODE.DEFAULT:
                
                loading[0].SetActiveRecursively(false);
                loading[1].SetActiveRecursively(false);
                
                var levelNumber = LevelSelect.GetLevel();
                
                // DEFAULT also hides the loading texts and resets the tutorial for the current
                // level after the box is shown.
                yield return StartCoroutine(_gameMenu.ShowHideBox(true));
                _layer = 8;
                
                Tutorial.Reset(levelNumber);
                
                SetDelayVisibility();
                
                break;
            case MENU_MODE.SETUP:
                yield return StartCoroutine(_gameMenu.OpenCloseBox(true));
                _layer = (int)BUTTON_LAYER.BOMB;
                break;
            case MENU_MODE.VIEW:
                CameraClass.SetTarget(null);
                yield return StartCoroutine(_gameMenu.OpenCloseBox(false));
                _layer = 8;
                break;
            case MENU_MODE.PAUSE:
                _layer = 10;
                // The box hides at the same time as the pause panel shows; only the pause
                // animation is waited for.
                StartCoroutine(_gameMenu.ShowHideBox(false));
                yield return StartCoroutine(_gameMenu.ShowHidePause(true));
                _layer = 10;
                
                Debug.Log("Pause");
                PAI_PluginManager.ShowBannerAdv( null );
                
                break;
            case MENU_MODE.CLOSE_PAUSE:
                yield return StartCoroutine(_gameMenu.ShowHidePause(false));
                _layer = 0;
                break;
            case MENU_MODE.RESTORE:
                // The pause panel hides on its own while this waits a fixed 0.5 seconds before
                // showing the box.
                StartCoroutine(_gameMenu.ShowHidePause(false));
                yield return new WaitForSeconds(0.5f);
                yield return StartCoroutine(_gameMenu.ShowHideBox(true));
                _layer = 8;
                break;
            case MENU_MODE.EXPLODE:
                yield return StartCoroutine(_gameMenu.ShowHideBox(false));
                _layer = 0;
                break;
            case MENU_MODE.END:
                // Before the end panel, the player gets up to 3 seconds to look at the result, cut
                // short by a double tap.
                yield return StartCoroutine(WaitForDoubleClick(3.0f));
                yield return StartCoroutine(_gameMenu.ShowHideEnd(true));
                _layer = 11;
                break;
            case MENU_MODE.END_LOOSE:
                yield return StartCoroutine(WaitForDoubleClick(3.0f));
                yield return StartCoroutine(_gameMenu.ShowHideEndLoose(true));
                _layer = 11;
                break;
            case MENU_MODE.CLOSE_END:
                yield return StartCoroutine(_gameMenu.ShowHideEnd(false));
                _layer = 0;
                break;
            case MENU_MODE.CLOSE_END_LOOSE:
                yield return StartCoroutine(_gameMenu.ShowHideEndLoose(false));
                _layer = 0;
                break;
        }
        _waiting = false;
    }
    
    /// <summary>
    /// Shows the continue text and waits until the time passes on Time.fixedTime or any touch has a
    /// tap count above 1, checking once per frame.
    /// </summary>
    public override System.Collections.IEnumerator WaitForDoubleClick(float time)
    {
		continueText.active = true;
		float startTime = Time.fixedTime;
		bool wasDoubleClick = false;
		while ((!wasDoubleClick) && ((Time.fixedTime - startTime) < time))
		{
			var count = Input.touchCount;
			for (var i = 0; i < count; ++i)
			{
				var touch = Input.GetTouch(i);
				if (touch.tapCount > 1)
				{
					wasDoubleClick = true;
                    // Setting time to 0 also ends the loop, together with the flag.
                    time = 0;
				}
			}
			yield return new WaitForEndOfFrame();
		}
		continueText.active = false;
    }
    
    /// <summary>
    /// Converts the 1-based number to an index; callers use the returned value as the time to wait
    /// for the clip.
    /// </summary>
    private static float PlayAnim(Animation anim, int number, float speed)
    {
        return Base3dMenu.PlayAnim(anim,AnimName[--number], speed);
    }
    
    /// <summary>
    /// Plays clip 2 forward to show or with speed -1 to hide, on both box copies, and waits for the
    /// vertical copy. The air-bomb button is hidden before hiding and shown after showing only from
    /// level 4 on.
    /// </summary>
    private System.Collections.IEnumerator ShowHideBox(bool show)
    {
		if (!show && aerobombButton) aerobombButton.SetActiveRecursively(false);
        if (show) Sound.BombBox(show);
        box_hor.SetActiveRecursively(true);
        box_ver.SetActiveRecursively(true);
        PlayAnim(box_hor.animation,2, (!show) ? -1 : 1);
        yield return new WaitForSeconds(PlayAnim(box_ver.animation, 2, (!show) ? -1 : 1));
		if (!show) 
		{
			box_ver.SetActiveRecursively(false);
        	box_hor.SetActiveRecursively(false);
		}
        if (show && aerobombButton) aerobombButton.SetActiveRecursively(LevelSelect.GetLevel() >= 4);
    }

    /// <summary>
    /// Plays clip 3 on both boxes and both dials to open or close the bomb setup, waiting on the
    /// vertical box. The dials are deactivated only after closing, and the air-bomb button comes
    /// back from level 4 on.
    /// </summary>
    private System.Collections.IEnumerator OpenCloseBox(bool open)
    {
        if (open && aerobombButton) aerobombButton.SetActiveRecursively(false);
        Sound.BombBox(open);
        box_hor.SetActiveRecursively(true);
        box_ver.SetActiveRecursively(true);
        if (!open)
        {
            // Closing restores the glow of the last type set by _GlowBomb.
            GlowBomb(_oldBombType);
        }
        delay_hor.SetActiveRecursively(true);
        delay_ver.SetActiveRecursively(true);
        PlayAnim(delay_hor.animation,3, (!open) ? -1 : 1);
        PlayAnim(delay_ver.animation,3, (!open) ? -1 : 1);
        PlayAnim(box_hor.animation,3, (!open) ? -1 : 1);
        yield return new WaitForSeconds(PlayAnim(box_ver.animation,3, (!open) ? -1 : 1));
		if (!open)
		{
			delay_hor.SetActiveRecursively(false);
			delay_ver.SetActiveRecursively(false);
		}
        if (!open && aerobombButton) aerobombButton.SetActiveRecursively(LevelSelect.GetLevel() >= 4);
    }

    /// <summary>
    /// Plays the pause clip forward or backward and deactivates the panel only after hiding; the
    /// sound call is made only on hide.
    /// </summary>
    private System.Collections.IEnumerator ShowHidePause(bool show)
    {
        if (!show) Sound.Menu(show);
        pause.SetActiveRecursively(true);
        yield return new WaitForSeconds(PlayAnim(pauseAnim, 1, (!show) ? -1 : 1));
		if (!show) pause.SetActiveRecursively(false);
    }

    /// <summary>
    /// Hiding either end panel deactivates both, so whichever was showing is closed.
    /// </summary>
    private System.Collections.IEnumerator ShowHideEnd(bool show)
    {
        Sound.Menu(show);
        end.SetActiveRecursively(true);
        yield return new WaitForSeconds(PlayAnim(endAnim, 1, (!show) ? -1 : 1));
		if (!show) 
		{
			end.SetActiveRecursively(false);
			endLoose.SetActiveRecursively(false);
		}
    }
    
    private System.Collections.IEnumerator ShowHideEndLoose(bool show)
    {
        Sound.Menu(show);
        endLoose.SetActiveRecursively(true);
        // Uses the clip name "loose_1" directly instead of an AnimName position.
        yield return new WaitForSeconds(Base3dMenu.PlayAnim(endLooseAnim, "loose_1", (!show) ? -1 : 1));
		if (!show) 
		{
			end.SetActiveRecursively(false);
			endLoose.SetActiveRecursively(false);
		}
    }
    
    /// <summary>
    /// Plays the help clip "01" forward or backward and deactivates the panel after hiding.
    /// </summary>
    private System.Collections.IEnumerator ShowHideHelp(bool show)
    {
        Sound.Menu(show);
        help.SetActiveRecursively(true);
        yield return new WaitForSeconds(Base3dMenu.PlayAnim(helpAnim, "01", (!show) ? -1 : 1));
        if (!show) help.SetActiveRecursively(false);
    }
}
