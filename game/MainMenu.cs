using UnityEngine;

/// <summary>
/// The main menu of scene 01_main. Its start button opens the level select on the laptop, and
/// the menu takes no tap while the laptop is open.
/// </summary>
[System.Serializable]
public class MainMenu : Base3dMenu
{
    /// <summary>
    /// Set when a location's cup was just won, so the game returns here to show it.
    /// </summary>
    public static bool showCup = false;
    /// <summary>
    /// Set by the game so that the menu opens the level select at start.
    /// </summary>
    public static bool openLevelSelect = false;

    /// <summary>
    /// One cup a location, shown once all its levels are passed.
    /// </summary>
    public GameObject[] cups;
    public TextMesh playerName;

    static MainMenu _this;

    public override void Awake()
    {
        _this = this;
        _layer = 8;
    }

    public override void Start()
    {
        showCup = false;
        SetCups();
        playerName.text = PlayerProgressDemolition.GetPlayerName();
        MobclixDemolitionBanner.ShowBanner();
        if (openLevelSelect)
        {
            openLevelSelect = false;
            OpenLaptop();
        }
    }

    public override void Update()
    {
        if (_layer != 8) return;
        Vector2 mouse = IsClick();
        RaycastHit hit = new RaycastHit();
        if (mouse != Vector2.zero && Physics.Raycast(camera.ScreenPointToRay(mouse), out hit, 100, 1 << _layer))
            StartCoroutine(ClickButton(hit.transform.gameObject));
    }

    protected override System.Collections.IEnumerator ClickButton(string name, GameObject btn)
    {
        if (name == "BUTTON_START") OpenLaptop();
        yield break;
    }

    static void OpenLaptop()
    {
        _this._layer = 31;
        HelpAnim.SetCanShow(false);
        LevelSelect.SelectLocation();
    }

    public static void FromLaptop()
    {
        _this._layer = 8;
        HelpAnim.SetCanShow(true);
    }

    public static void SetCups()
    {
        if (_this == null) return;
        for (int i = 0; i < _this.cups.Length; i++)
            _this.cups[i].active = PlayerProgressDemolition.GetPassCount(i) == PlayerProgressDemolition.GetLevelCount(i);
    }

    /// <summary>
    /// Keeps the name and shows it.
    /// </summary>
    public static void SetPlayerName(string name)
    {
        PlayerProgressDemolition.SetPlayerName(name);
        if (_this != null) _this.playerName.text = name;
    }
}
