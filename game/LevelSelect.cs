/*
 * Runs the location and level selection screen. A single instance, stored statically in Awake, is
 * driven by static calls and by its own Update. The current location, the level and a like flag
 * are cached in static fields and written through to PlayerPrefs. Scrolling between locations
 * freezes the select_location animation and sets its time, where each whole number of time is one
 * location index. Update runs a touch state machine that turns a short touch into a raycast Click,
 * dispatched on the hit object's name prefix. It turns a longer drag into Slide calls followed by
 * a snapping Sliding coroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class LevelSelect : MonoBehaviour
{
    /// <summary>
    /// This is only a starting value; Awake replaces it with the highest location index that is
    /// kept.
    /// </summary>
    private int _maxLoc = PlayerProgressDemolition.LOCATION_COUNT + 1;

    /// <summary>
    /// -1 marks the cache as not yet read; GetLocation loads the value from PlayerPrefs on first
    /// use, defaulting to 0, and SetLocation writes through.
    /// </summary>
    [NonSerialized] private static int _location = -1;
    [NonSerialized] private static string _locKey = "am_d3d_location";

    public static void SetLocation(int value)
    {
        _location = value;
        PlayerPrefs.SetInt(_locKey, _location);
    }

    public static int GetLocation()
    {
        if (_location < 0)
            _location = PlayerPrefs.GetInt(_locKey, 0);
        return _location;
    }

    /// <summary>
    /// Uses the same lazy cache scheme as the location, under its own PlayerPrefs key.
    /// </summary>
    [NonSerialized] private static int _level = -1;
    [NonSerialized] private static string _levKey = "am_d3d_level";

    public static void SetLevel(int value)
    {
        _level = value;
        PlayerPrefs.SetInt(_levKey, _level);
    }

    public static int GetLevel()
    {
        if (_level < 0)
            _level = PlayerPrefs.GetInt(_levKey, 0);
        return _level;
    }

    [NonSerialized] private static string _likeKey = "am_d3d_like";

    [NonSerialized] private static bool _like;

    public static void SetLike(bool value)
    {
        _like = value;
        PlayerPrefs.SetInt(_likeKey, !_like ? 0 : 1);
    }

    public static bool GetLike()
    {
        // Re-reads the preference on every call; the cached value only serves as the default when
        // the key is absent, so before any SetLike this returns false.
        _like = PlayerPrefs.GetInt(_likeKey, !_like ? 0 : 1) != 0;
        return _like;
    }

    public virtual void Awake()
    {
        // Keeps children named LOCATION_n only for n up to LOCATION_COUNT - 1; with LOCATION_COUNT
        // 5, LOCATION_5 and above are destroyed. Each name is split on '_' and its second part is
        // parsed as n.
        _maxLoc = PlayerProgressDemolition.LOCATION_COUNT - 1;

        // Matching children are collected first and destroyed only after the enumeration of the
        // hierarchy ends.
        var objectToRemove = new UnityScript.Lang.Array();

        foreach (Transform transform in locations.transform)
        {
            var strArray = transform.name.Split('_');
            if (strArray[0] == "LOCATION")
            {
                if (UnityBuiltins.parseInt(strArray[1]) <= _maxLoc)
                    continue;
                objectToRemove.Add(transform);
            }
        }

        foreach (Transform transform in objectToRemove)
            Destroy(transform.gameObject);
        // The instance must be stored before any static method of this class is used.
        _this = this;
        locAnim = locations.animation;
        Reset();
        // The screen stays inactive until SelectLocation turns it on.
        gameObject.SetActiveRecursively(false);
        _location = GetLocation();
        // Demo builds restyle every lock object with WebMat and force the like flag on.
        if (CONST.IS_DEMO())
        {
            foreach (var go in locationLock)
            {
                go.transform.localScale = new Vector3(5f, 5f, 6f);
                go.renderer.material = WebMat;
            }
            SetLike(true);
        }
        // Click makes the same layer change when it first sets the flag.
        if (GetLike())
            fbLike.layer = 31;
        _web.SetActiveRecursively(false);
    }

    public virtual void Start()
    {
        Localization.SetTextMesh((TextMesh) loding.GetComponent(typeof (TextMesh)), "ЗАГРУЗКА...");
    }

    public GameObject locations;
    public GameObject levels;
    public GameObject[] hideBonus;
    public GameObject[] locationLock;
    public GameObject fbLike;

    private Animation locAnim;

    public GameObject loding;
    public GameObject[] hideWhenLoding;
    public GameObject _web;
    public GameObject _ok;
    public GameObject _buy;
    [NonSerialized] private static LevelSelect _this;
    public Material WebMat;
    private int rightSide;

    public TextMesh locationText;

    /// <summary>
    /// Does nothing when no screen exists or in demo builds; otherwise it hides lock objects 0
    /// through LOCATION_COUNT - 2 and leaves higher indices untouched.
    /// </summary>
    public static void AfterUnlock()
    {
        if (_this != null && !CONST.IS_DEMO())
        {
            for (var i = 0; i < PlayerProgressDemolition.LOCATION_COUNT-2; ++i)
                _this.locationLock[i].active = false;
            _this.locationLock[PlayerProgressDemolition.LOCATION_COUNT - 2].active = false;
        }
    }

    public static void SelectLocation()
    {
        _this.gameObject.SetActiveRecursively(true);

        _this.loding.active = false;

        _this.levels.SetActiveRecursively(false);

        // Setting the time to the saved location index with speed 0 shows that location as a still
        // pose; for example, location 2 shows the frame at 2.0 seconds.
        _this.locAnim["select_location"].time = GetLocation();
        _this.locAnim["select_location"].speed = 0.0f;
        _this.locAnim.Play("select_location");

        _this.locationText.text = "LOCATIONS";

        // Demo builds show locks 0 through LOCATION_COUNT - 3, while full builds hide locks 0
        // through LOCATION_COUNT - 2.
        if (CONST.IS_DEMO())
        {
            for (var i = 0; i < PlayerProgressDemolition.LOCATION_COUNT-2; ++i)
            {
                _this.locationLock[i].active = true;
            }
        }
        else
        {
            for (var i = 0; i < PlayerProgressDemolition.LOCATION_COUNT-2; ++i)
                _this.locationLock[i].active = false;
            _this.locationLock[PlayerProgressDemolition.LOCATION_COUNT - 2].active = false;
        }

        // Fills each location's levels and stars child text with its passed-level and star counts,
        // zero-padded to two digits (7 becomes 07).
        foreach (Transform transform in _this.locations.transform)
        {
            var strArray = transform.name.Split('_');
            if (strArray[0] == "LOCATION")
            {
                var location = UnityBuiltins.parseInt(strArray[1]);
                foreach (Transform transform2 in transform)
                {
                    TextMesh textMesh = null;
                    var name = transform2.name;
                    if (name == "levels")
                    {
                        textMesh = (TextMesh) transform2.GetComponent(typeof (TextMesh));
                        textMesh.text = PlayerProgressDemolition.GetPassCount(location).ToString("00", null);
                    }
                    else if (name == "stars")
                    {
                        textMesh = (TextMesh) transform2.GetComponent(typeof (TextMesh));
                        textMesh.text = PlayerProgressDemolition.GetLocationStarCount(location).ToString("00", null);
                    }
                }
            }
        }
        _this._web.SetActiveRecursively(false);
    }

    public static void ShowWeb()
    {
        _this._web.SetActiveRecursively(true);
    }

    public static void Back()
    {
        _this.gameObject.SetActiveRecursively(false);
        MainMenu.FromLaptop();
    }

    private int _fingerID;
    private Vector2 _startTouchPosition;
    private LS_TOUCH_STATE _state;

    public virtual void Reset()
    {
        _fingerID = -1;
        _state = LS_TOUCH_STATE.WAIT_FOR_DOWN;
    }

    public virtual void Slide(float delta)
    {
        // A positive finger delta sets rightSide to 1 and a negative one to -1; a zero delta keeps
        // the last direction for Sliding.
        if (!(delta <= 0.0f))
            rightSide = 1;
        else if (!(delta >= 0.0f))
            rightSide = -1;
        // The pixel delta is scaled by -1.15 / screen height. On a 480-pixel-high screen, a
        // 100-pixel drag to the right moves the animation time back by about 0.24, clamped to
        // 0.._maxLoc.
        delta *= -1.15f / Screen.height;
        locAnim["select_location"].time =
            Mathf.Clamp(locAnim["select_location"].time + delta, 0.0f, _maxLoc);
    }

    public virtual IEnumerator Sliding()
    {
        float location;
        // Chooses the integer to snap to: after a rightward drag the time is floored, after a
        // leftward one it is ceiled, and otherwise it is rounded. For example, 2.3 becomes 2, 3 or
        // 2 respectively.
        if (rightSide > 0)
            location = Mathf.Clamp(Mathf.Floor(locAnim["select_location"].time), 0.0f, _maxLoc);
        else if (rightSide < 0)
            location = Mathf.Clamp(Mathf.Ceil(locAnim["select_location"].time), 0.0f, _maxLoc);
        else
            location = Mathf.Clamp(Mathf.Round(locAnim["select_location"].time), 0.0f, _maxLoc);
        // Returns the timed enumerator instead of yielding itself, so the caller starts that one.
        return Sliding((int) location);
    }

    public virtual IEnumerator Sliding(int newTime)
    {
        const float slideTime = 0.2f;
        // Sets the speed so the animation covers the remaining distance in 0.2 seconds; going from
        // 2.3 to 3 gives a speed of 3.5. Afterwards the time is forced to the exact integer and
        // stored as the location.
        locAnim["select_location"].speed = (newTime - locAnim["select_location"].time) / slideTime;
        yield return new WaitForSeconds(slideTime);
        locAnim["select_location"].speed = 0.0f;
        locAnim["select_location"].time = newTime;
        SetLocation(newTime);
    }

    private void Click(Vector2 pos)
    {
        var raycastHit = new RaycastHit();
        var str = string.Empty;
        if (Physics.Raycast(camera.ScreenPointToRay(pos), out raycastHit, 100.0f))
            str = raycastHit.transform.name;
        // A miss leaves the name empty, which splits into a single empty part that matches no
        // branch.
        var strArray = str.Split('_');
        var symb = strArray[0];
        if (symb == "GOOGLE")
        {
            _web.SetActiveRecursively(false);
            // When already unlocked, the purchase step is skipped and PayStatus receives success
            // directly; otherwise PayStatus serves as the purchase callback.
            if (AM_Purchase.wasUnlocked)
                LevelBuy.PayStatus(true);
            else
                DM3D_Purchase.BuyItem(DM3D_ITEM.ALL, LevelBuy.PayStatus);
        }
        else if (symb == "CLOSE")
        {
            _web.SetActiveRecursively(false);
        }
        else if (symb == "LOCATION")
        {
            // Tapping the selected location acts on it. Index LOCATION_COUNT - 1 opens the like
            // page once, unless all levels are unlocked. LOCATION_COUNT rates and LOCATION_COUNT +
            // 1 gifts. Any other index, including an already liked LOCATION_COUNT - 1, opens its
            // levels.
            if (UnityBuiltins.parseInt(strArray[1]) == _location)
            {// tap on current location
                if (!CONST.UNLOCK_ALL_LEVELS&& _location == PlayerProgressDemolition.LOCATION_COUNT - 1 && !GetLike())
                {//LIKE
                    SetLike(true);
                    fbLike.layer = 31;
                    AlwaysFullScreen.OpenURL(CONST.likeLinkFaceBook);
                }
                else if (_location == PlayerProgressDemolition.LOCATION_COUNT)
                {// RATE
                    PlayerProgressDemolition.RateApp();
                }
                else if (_location == PlayerProgressDemolition.LOCATION_COUNT + 1)
                {// GIFT
                    PlayerProgressDemolition.GiftApp();
                }
                else
                {// GO TO GAME
                    Action<PAI_PluginManager.StatusAdv> afterVideo = delegate(PAI_PluginManager.StatusAdv Status)
                    {
                        Debug.Log("Test callback" + Status.ToString());
                        // Only SUCCESS opens the levels and FAIL starts the plugin's coroutine;
                        // any other status leaves the screen as it is.
                        if (Status == PAI_PluginManager.StatusAdv.SUCCESS)
                            SelectLevel();

                        else if (Status == PAI_PluginManager.StatusAdv.FAIL)
                            PAI_PluginManager._this.StartCor();
                    };
                    // Location 0 opens without a video; later locations go through the video
                    // callback.
                    if (GetLocation() > 0)
                        PAI_PluginManager.ShowVideoAdv(afterVideo);
                    else
                        SelectLevel();
                }
            }
            else
            {
                // change location
                if (UnityBuiltins.parseInt(strArray[1]) <= _maxLoc)
                {
                    // Tapping a different location within range snaps the scroll to it over 0.2
                    // seconds.
                    StartCoroutine(Sliding(UnityBuiltins.parseInt(strArray[1])));
                }
            }
        }
        else if (strArray[0] == "LEVEL")
        {
            // A level counts as locked while GameObject.Find can locate a child at the path
            // name/button_locked; Find skips inactive objects.
            var buttonLocked = GameObject.Find(str + "/button_locked");
            if (CONST.UNLOCK_ALL_LEVELS || !buttonLocked)
            {
                // The global level index is location × 20 plus the button number, minus 5 on
                // location LOCATION_COUNT - 1. For example, location 1 with LEVEL_3 gives 23, and
                // with LOCATION_COUNT 5, location 4 with LEVEL_7 gives 82.
                SetLevel(GetLocation() * 20 + UnityBuiltins.parseInt(strArray[1]) -
                         (GetLocation() != PlayerProgressDemolition.LOCATION_COUNT - 1 ? 0 : 5));
                LoadGame();
            }
            else if (CONST.IS_DEMO())
            {
                // In demo builds a locked button numbered 20 or more opens the web panel;
                // lower-numbered locked buttons do nothing.
                if (UnityBuiltins.parseInt(strArray[1]) >= 20)
                    _web.SetActiveRecursively(true);
            }
        }
        else if (strArray[0] == "BACK")
        {
            // Back steps from the levels to the locations, then from the locations out of the
            // screen.
            if (levels.active)
                SelectLocation();
            else if (locations.active)
                Back();
        }
    }

    public static void LoadGame()
    {
        // Keeps the screen active but hides the hideWhenLoding objects, leaving the loading text
        // visible while scene 02_game loads.
        _this.gameObject.SetActiveRecursively(true);
        foreach (var go in _this.hideWhenLoding)
            go.SetActiveRecursively(false);
        Application.LoadLevel("02_game");
        _this._web.SetActiveRecursively(false);
    }

    public virtual void Update()
    {
        // Escape mirrors the BACK button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (levels.active)
                SelectLocation();
            else if (locations.active)
                Back();
        }
        var touchCount = Input.touchCount;
        // Lifting all fingers returns the machine to WAIT_FOR_DOWN and forgets the tracked finger.
        if (touchCount <= 0)
            Reset();
        else
        {
            // The three state blocks are sequential ifs, so a state entered in one block is
            // processed by the next block in the same frame.
            if (_state == LS_TOUCH_STATE.WAIT_FOR_DOWN)
            {
                for (var i = 0; i < touchCount; ++i)
                {
                    var touch = Input.GetTouch(i);
                    // Touches for which RemoveAds returns true are ignored. Each other Began touch
                    // overwrites the tracked finger, so the last one in the list wins, and the
                    // animation is paused in place.
                    if (touch.phase == TouchPhase.Began && !MobclixDemolitionBanner.RemoveAds(touch.position))
                    {
                        locAnim["select_location"].speed = 0.0f;
                        locAnim.Play("select_location");
                        _fingerID = touch.fingerId;
                        _startTouchPosition = touch.position;
                        _state = LS_TOUCH_STATE.WAIT_FOR_UP;
                    }
                }
            }
            if (_state == LS_TOUCH_STATE.WAIT_FOR_UP)
            {
                for (var i = 0; i < touchCount; ++i)
                {
                    var touch = Input.GetTouch(i);
                    if (touch.fingerId == _fingerID)
                        if (touch.phase == TouchPhase.Moved)
                        {
                            // The touch becomes a drag only while the locations list is visible
                            // and the finger has moved farther than CAMERA_ROTATION_DISTANCE_K ×
                            // screen width; otherwise its release counts as a click.
                            if (!((touch.position - _startTouchPosition).magnitude <=
                                  CONST.CAMERA_ROTATION_DISTANCE_K*Screen.width) && locations.active)
                                _state = LS_TOUCH_STATE.SLIDE;
                        }
                        else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        {
                            // The state stays WAIT_FOR_UP after the click until the finger count
                            // drops to zero.
                            Click(touch.position);
                        }
                }
            }
            if (_state == LS_TOUCH_STATE.SLIDE)
            {
                for (var i = 0; i < touchCount; ++i)
                {
                    var touch = Input.GetTouch(i);
                    if (touch.fingerId == _fingerID)
                        if (touch.phase == TouchPhase.Moved)
                        {
                            // The start position advances after each move, so Slide receives
                            // per-frame deltas.
                            Slide(touch.position.x - _startTouchPosition.x);
                            _startTouchPosition = touch.position;

                        }
                        else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        {
                            // Release snaps to a whole location, using the direction of the last
                            // nonzero move.
                            StartCoroutine(Sliding());
                        }
                }
            }
        }
    }
}
