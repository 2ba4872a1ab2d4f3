/*
 * Extends the shared PlayerProgress base with this game's data: it registers 110 level
 * leaderboards, 35 achievements and two saved blobs, and mirrors scores and achievement unlocks to
 * PlayGameServices when signed in. It also keeps a bomb counter in PlayerPrefs that purchases add
 * to. Init must run first, because it starts the purchase module, whose InitCallback sets the flag
 * that UseAerobomb checks, and it fills the Russian titles that UnlockAchievement reads. Level
 * results flow from LevelComplete through NewHighScore and the achievement unlocks. A purchase
 * starts in UseAerobomb, which parks the item and callback in static fields so that BuyCallback
 * can credit bombs and answer the caller.
 */
using UnityEngine;

[System.Serializable]
public partial class PlayerProgressDemolition : PlayerProgress
{
	/// <summary>
	/// Drives the loops and the level mapping. LOCATION_COUNT - 1 = 5 gives GetPassCount's five
	/// indices, 5 * 20 = 100 starts the highest range in LevelNumberToLeaderboardNumber, and 5 * 20
	/// + 10 = 110 is the length of LevelComplete's star string, matching the 110 leaderboards.
	/// Changing it moves all three.
	/// </summary>
	public static int LOCATION_COUNT = 6;
   	public static int MAX_SKIP_COUNT = 3;
    public static int HALF_MAX_SCORE = 100000;
	public static int MAX_SCORE = 1000000;

    public static string DEFAULT_NAME = "Anonymous";
	/// <summary>
	/// PlayerPrefs key that keeps the name across sessions; _playerName caches it in memory.
	/// </summary>
	static string _playerNameKey = "am_d3d_player_name";

    /// <summary>
    /// Loads lazily. A null or empty cache triggers a PlayerPrefs read, which falls back to
    /// DEFAULT_NAME when the key is absent. Later calls return the cache without touching
    /// PlayerPrefs.
    /// </summary>
    public static string GetPlayerName()
    {
        if (string.IsNullOrEmpty(_playerName))
            _playerName = PlayerPrefs.GetString(_playerNameKey, DEFAULT_NAME);
        return _playerName;
    }
    /// <summary>
    /// Updates the cache and the stored key together, so GetPlayerName returns the new value at
    /// once.
    /// </summary>
    public static void SetPlayerName(string value)
    {
        _playerName = value;
        PlayerPrefs.SetString(_playerNameKey, _playerName);
    }

    /// <summary>
    /// Play Games achievement ids, indexed in parallel with the achievements passed to Init and
    /// with _achievementsRU. All three hold 35 entries, so one ProfileAchievements index selects
    /// the same achievement in each. Adding or removing an entry in one requires the same change in
    /// the other two.
    /// </summary>
    static string[] _playAchievements = { "CgkIyvOytJMaEAIQAA", "CgkIyvOytJMaEAIQBA", "CgkIyvOytJMaEAIQBQ", "CgkIyvOytJMaEAIQBg", "CgkIyvOytJMaEAIQBw",
										  "CgkIyvOytJMaEAIQCA", "CgkIyvOytJMaEAIQCQ", "CgkIyvOytJMaEAIQCg", "CgkIyvOytJMaEAIQCw", "CgkIyvOytJMaEAIQDA",
										  "CgkIyvOytJMaEAIQDQ", "CgkIyvOytJMaEAIQDg", "CgkIyvOytJMaEAIQDw", "CgkIyvOytJMaEAIQEA", "CgkIyvOytJMaEAIQEQ",
										  "CgkIyvOytJMaEAIQEg", "CgkIyvOytJMaEAIQEw", "CgkIyvOytJMaEAIQFA", "CgkIyvOytJMaEAIQFQ", "CgkIyvOytJMaEAIQFg",
										  "CgkIyvOytJMaEAIQFw", "CgkIyvOytJMaEAIQGA", "CgkIyvOytJMaEAIQGQ", "CgkIyvOytJMaEAIQGg", "CgkIyvOytJMaEAIQGw",
										  "CgkIyvOytJMaEAIQHA", "CgkIyvOytJMaEAIQHg", "CgkIyvOytJMaEAIQHw", "CgkIyvOytJMaEAIQIA", "CgkIyvOytJMaEAIQIQ",
										  "CgkIyvOytJMaEAIQIg", "CgkIyvOytJMaEAIQIw", "", "", "CgkIyvOytJMaEAIQJA"
									    };

    public override void OnApplicationPause(bool pauseStatus)
    {
    }

	public override void Init()
    {
        // Logs whatever DM3D_Purchase.Init returns; the purchase result arrives later through
        // InitCallback.
        Debug.Log(DM3D_Purchase.Init(InitCallback));
		
		// The leaderboards are not in numeric order: levels 1-60 come first, then 71-110, then
		// 61-70, 110 in all. The same literal prefix and the blob name CampProg appear in the
		// PlayerPrefs key that the aerobomb methods use directly. Blob 0 is the int blob whose
		// slot 1 OneTry uses as a counter, and blob 1 is the string blob that LevelComplete
		// writes.
		Init("am_d3d_", new Leaderboard[] {
				new Leaderboard("Level 1", 691146),
				new Leaderboard("Level 2", 691156),
				new Leaderboard("Level 3", 691166),
				new Leaderboard("Level 4", 691626),
				new Leaderboard("Level 5", 691636),
				new Leaderboard("Level 6", 691646),
				new Leaderboard("Level 7", 691656),
				new Leaderboard("Level 8", 691666),
				new Leaderboard("Level 9", 691676),
				new Leaderboard("Level 10", 691686),
				new Leaderboard("Level 11", 691696),
				new Leaderboard("Level 12", 691706),
				new Leaderboard("Level 13", 691716),
				new Leaderboard("Level 14", 691726),
				new Leaderboard("Level 15", 691736),
				new Leaderboard("Level 16", 691746),
				new Leaderboard("Level 17", 691756),
				new Leaderboard("Level 18", 691766),
				new Leaderboard("Level 19", 691776),
				new Leaderboard("Level 20", 691786),
				new Leaderboard("Level 21", 691796),
				new Leaderboard("Level 22", 691806),
				new Leaderboard("Level 23", 691816),
				new Leaderboard("Level 24", 691826),
				new Leaderboard("Level 25", 691836),
				new Leaderboard("Level 26", 691846),
				new Leaderboard("Level 27", 691856),
				new Leaderboard("Level 28", 691866),
				new Leaderboard("Level 29", 691876),
				new Leaderboard("Level 30", 691886),
				new Leaderboard("Level 31", 691896),
				new Leaderboard("Level 32", 691906),
				new Leaderboard("Level 33", 691916),
				new Leaderboard("Level 34", 691926),
				new Leaderboard("Level 35", 691936),
				new Leaderboard("Level 36", 691946),
				new Leaderboard("Level 37", 691956),
				new Leaderboard("Level 38", 691976),
				new Leaderboard("Level 39", 691986),
				new Leaderboard("Level 40", 691996),
				new Leaderboard("Level 41", 692006),
				new Leaderboard("Level 42", 692016),
				new Leaderboard("Level 43", 692026),
				new Leaderboard("Level 44", 692036),
				new Leaderboard("Level 45", 692046),
				new Leaderboard("Level 46", 692056),
				new Leaderboard("Level 47", 692066),
				new Leaderboard("Level 48", 692076),
				new Leaderboard("Level 49", 692086),
				new Leaderboard("Level 50", 692096),
				new Leaderboard("Level 51", 692106),
				new Leaderboard("Level 52", 692116),
				new Leaderboard("Level 53", 692126),
				new Leaderboard("Level 54", 692136),
				new Leaderboard("Level 55", 692146),
				new Leaderboard("Level 56", 692156),
				new Leaderboard("Level 57", 692166),
				new Leaderboard("Level 58", 692176),
				new Leaderboard("Level 59", 692186),
				new Leaderboard("Level 60", 692196),
				new Leaderboard("Level 71", 897577),
				new Leaderboard("Level 72", 897587),
				new Leaderboard("Level 73", 897597),
				new Leaderboard("Level 74", 897607),
				new Leaderboard("Level 75", 897617),
				new Leaderboard("Level 76", 897627),
				new Leaderboard("Level 77", 897637),
				new Leaderboard("Level 78", 897647),
				new Leaderboard("Level 79", 897657),
				new Leaderboard("Level 80", 897667),
				new Leaderboard("Level 81", 897677),
				new Leaderboard("Level 82", 897687),
				new Leaderboard("Level 83", 897697),
				new Leaderboard("Level 84", 897707),
				new Leaderboard("Level 85", 897717),
				new Leaderboard("Level 86", 897727),
				new Leaderboard("Level 87", 897737),
				new Leaderboard("Level 88", 897747),
				new Leaderboard("Level 89", 897757),
				new Leaderboard("Level 90", 897767),
				new Leaderboard("Level 91", 928497),
				new Leaderboard("Level 92", 928507),
				new Leaderboard("Level 93", 928517),
				new Leaderboard("Level 94", 928537),
				new Leaderboard("Level 95", 928547),
				new Leaderboard("Level 96", 928557),
				new Leaderboard("Level 97", 928567),
				new Leaderboard("Level 98", 928577),
				new Leaderboard("Level 99", 928587),
				new Leaderboard("Level 100", 928597),
				new Leaderboard("Level 101", 928607),
				new Leaderboard("Level 102", 928617),
				new Leaderboard("Level 103", 928627),
				new Leaderboard("Level 104", 928637),
				new Leaderboard("Level 105", 928647),
				new Leaderboard("Level 106", 928657),
				new Leaderboard("Level 107", 928667),
				new Leaderboard("Level 108", 928677),
				new Leaderboard("Level 109", 928687),
				new Leaderboard("Level 110", 928697),
				new Leaderboard("Level 61", 692206),
				new Leaderboard("Level 62", 692216),
				new Leaderboard("Level 63", 692226),
				new Leaderboard("Level 64", 692236),
				new Leaderboard("Level 65", 692246),
				new Leaderboard("Level 66", 692256),
				new Leaderboard("Level 67", 692266),
				new Leaderboard("Level 68", 692276),
				new Leaderboard("Level 69", 692286),
				new Leaderboard("Level 70", 692296)}, 
		                          
		                          new Achievement[] { new Achievement("Novice", "Achieve all stars on 3 levels.", 895862),
														   new Achievement("Amateur", "Achieve all stars on 7 levels.", 895872),
														   new Achievement("Medal Winner", "Achieve all stars on 15 levels.", 895882),
														   new Achievement("Honourable", "Achieve all stars on 25 levels.", 895892),
														   new Achievement("Master", "Achieve all stars on 40 levels.", 895902),
														   new Achievement("Glorious", "Achieve all stars on 55 levels.", 895922),
														   new Achievement("I'm the Legend", "Achieve all stars on 70 levels.", 895942),
														   new Achievement("London Gold", "Pass all levels of London for gold.", 895962),
														   new Achievement("Paris Gold", "Pass all levels of Paris for gold.", 895972),
														   new Achievement("New York Gold", "Pass all levels of New York for gold.", 896012),
														   new Achievement("Cairo Gold", "Pass all levels of Cairo for gold.", 1216152),
														   new Achievement("Shanghai Gold", "Pass all levels of Shanghai for gold.", 1269962),
														   new Achievement("Bonus Gold", "Pass all bonus levels for gold.", 896042),
														   new Achievement("Goodbye London", "Pass all levels of London.", 896072),
														   new Achievement("Goodbye Paris", "Pass all levels of Paris.", 896232),
														   new Achievement("Goodbye New York", "Pass all levels of New York.", 896262),
														   new Achievement("Goodbye Cairo", "Pass all levels of Cairo.", 1216142),
														   new Achievement("Goodbye Shanghai", "Pass all levels of Shanghai.", 1269992),
														   new Achievement("Want more", "Pass all bonus levels.", 896282),
														   new Achievement("Congratulations", "Pass absolutely all.", 896292),
														   new Achievement("Starter", "Pass the 1st level.", 896302),
														   new Achievement("Rookie", "Pass 5 levels.", 896312),
														   new Achievement("Student", "Pass 10 levels.", 896322),
														   new Achievement("Advanced", "Pass 20 levels.", 896332),
														   new Achievement("That's It", "Pass 30 levels.", 896342),
														   new Achievement("The Best", "Pass 50 levels.", 896352),
														   new Achievement("Thrifty", "Pass the level using only 1 bomb.", 896362),
														   new Achievement("Wasteful", "Pass the leve using 8 bombs.", 896372),
														   new Achievement("Lucky", "Pass the level from the first try.", 896382),
														   new Achievement("Sharpshooter", "Pass 3 levels from the first try.", 896392),
														   new Achievement("Prof", "Pass 5 levels from the first try.", 896402),
														   new Achievement("Who's the Daddy?", "Pass 10 levels from the first try.", 896412),
														   new Achievement("Twitter", "Posted the score to Twitter.", 896422),
														   new Achievement("Facebook", "Posted the score to Facebook", 896432),
														   new Achievement("Super Bomb", "Buy Super Bomb", 1269972),
														   }, 
														   
														   new Blob[2] { new BlobInt("CampProg", 2),
		
														   new BlobString("Ach", 1)});
		// Russian titles in the same order as the achievements above. UnlockAchievement picks them
		// when Localization.IsRussian() is true.
		_achievementsRU = new string[] { "Новичек",
														   "Любитель",
														   "Медалист",
														   "Почесный взрыватель",
														   "Мастер",
														   "Великий взрыватель",
														   "Я легенда",
														   "Золото Лондона",
														   "Золото Парижа",
														   "Золото Нью Йорка",
														   "Золото Каира",
														   "Золото Шанхая",
														   "Золото за бонусы",
														   "Прощай Лондон",
														   "Прощай Париж",
														   "Прощай Нью Йорк",
														   "Прощай Каир",
														   "Прощай Шанхай",
														   "Хочу еще",
														   "Поздравляем!",
														   "Первый пошел",
														   "Салага",
														   "Студент",
														   "Продвинутый",
														   "То, что надо",
														   "Лучший",
														   "Экономный",
														   "Транжира",
														   "Везунчик",
														   "Меткий",
														   "Спец",
														   "Кто тут папочка?",
														   "Твиттер",
														   "Фейсбук",
														   "Супер бомба"};
	}
	
	/// <summary>
	/// Runs after login: it first pushes the name into the menu, then replays achievement unlocks
	/// from stored progress.
	/// </summary>
	protected override void UserLogin(string name)
	{
		MainMenu.SetPlayerName(name);
		UnlockAllAchievementFromProgress();
	}
	
	/// <summary>
	/// Sums the per-location pass counts for indices 0 through LOCATION_COUNT - 2, which is 0-4
	/// with the current value.
	/// </summary>
	public static int GetPassCount()
	{
        int passCount = 0;
        for (int i = 0; i < LOCATION_COUNT - 1; i++)
            passCount += GetPassCount(i);
        return passCount;
	}

    /// <summary>
    /// Records the score through the base class first. When signed in, the value parameter is then
    /// reused to hold the sum of every leaderboard's score, and that total goes to one overall Play
    /// Games leaderboard. For example, scores of 500 and 300 on two levels, with all others 0,
    /// submit 800.
    /// </summary>
    public static void NewHighScore(int leaderboard, long value)
	{
        PlayerProgress.NewHighScore(leaderboard, value);
        if (PlayGameServices.isSignedIn())
        {
            value = 0;
            for (int i = 0; i < _leaderboards.Length; i++)
                value += _leaderboards[i].score;
         
          PlayGameServices.submitScore("CgkIyvOytJMaEAIQAQ", value);

        }
	}
	
	/// <summary>
	/// Called once progress is available. It re-applies achievements, then clears showCup before
	/// SetCups recomputes the cups.
	/// </summary>
	protected override void ProgressLoaded()
	{		
		UnlockAllAchievementFromProgress();
		MainMenu.showCup = false;
		MainMenu.SetCups();
	}

	/// <summary>
	/// Shifts level numbers in three ranges, using 100 = (LOCATION_COUNT - 1) * 20 and 40 =
	/// (LOCATION_COUNT - 4) * 20. Below 60 is unchanged, 60-99 gets 10 added, and 100 and up has 40
	/// subtracted. For example 59 stays 59, 75 becomes 85, and 105 becomes 65, so inputs 0-109 map
	/// one-to-one onto 0-109.
	/// </summary>
	public static int LevelNumberToLeaderboardNumber(int levelNumber)
	{
		int leaderboardNumber = levelNumber;
        if (levelNumber >= 60 && levelNumber < (LOCATION_COUNT - 1) * 20)
			leaderboardNumber += 10;
        else if (levelNumber >= (LOCATION_COUNT - 1) * 20)
			leaderboardNumber -= (LOCATION_COUNT - 4) * 20;
		return leaderboardNumber;
	}

	/// <summary>
	/// Builds a 110-character string of spaces with the star count at the mapped position and
	/// stores it in blob 1. It then records the score under the unmapped number and re-applies
	/// achievements. For example, number 75 with 3 stars puts '3' at index 85. A mapped number
	/// outside 0-109 leaves the string all spaces.
	/// </summary>
	public static void LevelComplete(int number, int points, int starCount)
	{
		Debug.Log("LevelComplete");
		int levelNumber = LevelNumberToLeaderboardNumber(number);
		int passCount = GetPassCount();
		string str = string.Empty;
		for (int i = 0; i < (LOCATION_COUNT - 1) * 20 + 10; i++)
			str += (i == levelNumber ? starCount.ToString("0") : " ");
		SetBlobValue(1,0,str);
		NewHighScore(number, points);
		UnlockAllAchievementFromProgress();
	}

    public static void RateApp()
    {
    }

    public static void GiftApp()
    {
    }

	/// <summary>
	/// Each of these wrappers goes through this class's UnlockAchievement, so the popup and the
	/// Play Games unlock happen too.
	/// </summary>
	public static void TwitterAchievement()
	{
		UnlockAchievement((int)ProfileAchievements.Twitter);
	}

	public static void FacebookAchievement()
	{
		UnlockAchievement((int)ProfileAchievements.Facebook);
	}

    public static void OneBombPass()
    {
		UnlockAchievement((int)ProfileAchievements.Thrifty);
    }

    public static void EightBombsPass()
    {
		UnlockAchievement((int)ProfileAchievements.Wasteful);
    }

    /// <summary>
    /// Counts levels passed on the first try in int blob 0, slot 1. Each call increments the count
    /// and requests every tier it has reached (1, 3, 5 and 10), so tiers already reached are
    /// requested again. For example, a stored 4 becomes 5, which requests Lucky, Sharpshooter and
    /// Prof, and 5 is written back.
    /// </summary>
    public static void OneTry()
    {
        int levelPassedCount = PlayerProgress.GetBlobValueInt(0, 1);
        levelPassedCount++;
        if (levelPassedCount >= 1)
            UnlockAchievement((int)ProfileAchievements.Lucky);
        if (levelPassedCount >= 3)
            UnlockAchievement((int)ProfileAchievements.Sharpshooter);
        if (levelPassedCount >= 5)
            UnlockAchievement((int)ProfileAchievements.Prof);
        if (levelPassedCount >= 10)
            UnlockAchievement((int)ProfileAchievements.WhoTheDaddy);
        PlayerProgress.SetBlobValueInt(0, 1, levelPassedCount);
    }

	/// <summary>
	/// Returns the base result, which also decides whether the localized popup appears. The Play
	/// Games unlock is sent whenever the player is signed in, whatever the base returned. The index
	/// must fit all three parallel arrays.
	/// </summary>
	public static bool UnlockAchievement(int achievement)
	{
		bool unlock = PlayerProgress.UnlockAchievement(achievement);
		if (unlock)
			AchievementShow.Show(0, Localization.IsRussian() ? _achievementsRU[achievement] : _achievements[achievement].title);
		if (PlayGameServices.isSignedIn())
		     PlayGameServices.unlockAchievement(_playAchievements[achievement], true);
        return unlock;
	}

    /// <summary>
    /// Stores whether the purchase module initialised. UseAerobomb reads this to choose between
    /// buying and retrying Init.
    /// </summary>
    static void InitCallback(bool result)
    {
        Debug.Log("InitCallback " + result);
        _canPurchase = result;
    }

    /// <summary>
    /// Reads AM_Purchase.canPurchase, not the _canPurchase flag that InitCallback sets.
    /// </summary>
    public static bool IsAerobombAvailable()
    {
        return AM_Purchase.canPurchase;
    }

    /// <summary>
    /// Completes a purchase started by UseAerobomb. It shows the localized outcome, and on success
    /// unlocks SuperBomb and credits the stored count: +2 for CareTaker and +9 for Marshal,
    /// counting from 0 if the key is missing. Other items add nothing. The saved callback is
    /// answered in both cases, so UseAerobomb must set it before BuyItem runs.
    /// </summary>
    static void BuyCallback(bool result)
    {
        Debug.Log("BuyCallback " + result);
        AchievementShow.Show(0, result ? (Localization.IsRussian() ? "Покупка прошла успешно" : "InApp Purchase done") : (Localization.IsRussian() ? "Ошибка покупки" : "InApp Purchase failed"));
        if (result)
        {
			UnlockAchievement((int)ProfileAchievements.SuperBomb);
            switch (_item)
            {
                case DM3D_ITEM.CareTaker: PlayerPrefs.SetInt("am_d3d__bl_CampProg", PlayerPrefs.GetInt("am_d3d__bl_CampProg", 0) + 2); break;
                case DM3D_ITEM.Marshal: PlayerPrefs.SetInt("am_d3d__bl_CampProg", PlayerPrefs.GetInt("am_d3d__bl_CampProg", 0) + 9); break;
            }
        }
        _callback(result);
    }

    /// <summary>
    /// Defaults to 1 when the key is missing, so a fresh install reports one bomb.
    /// </summary>
    public static int GetAerobombCount()
    {
        return PlayerPrefs.GetInt("am_d3d__bl_CampProg", 1);
    }

    public static void UseAerobomb()
    {
        // Uses the same default of 1, so a missing key becomes 0 after one use.
        PlayerPrefs.SetInt("am_d3d__bl_CampProg", PlayerPrefs.GetInt("am_d3d__bl_CampProg", 1) - 1);
    }

    /// <summary>
    /// Hold the pending purchase between UseAerobomb and BuyCallback. A second purchase started
    /// before the first answers overwrites them.
    /// </summary>
    static CallbackBombResult _callback;
    static DM3D_ITEM _item;
    /// <summary>
    /// The first call on a device with no stored key grants the use for free: it creates the key at
    /// 0 and answers true without a purchase. Otherwise it shows a waiting message and then does
    /// one of two things. It starts a purchase, which BuyCallback answers later, or, if purchasing
    /// is not initialised, it reports failure at once and retries DM3D_Purchase.Init.
    /// </summary>
    public static void UseAerobomb(DM3D_ITEM item, CallbackBombResult callback)
    {
        _item = item;
        if (!PlayerPrefs.HasKey("am_d3d__bl_CampProg"))
        {
            PlayerPrefs.SetInt("am_d3d__bl_CampProg", 0);
            callback(true);
        }
        else
        {
            AchievementShow.Show(0, Localization.IsRussian() ? "!Ожидание..." : "!Waiting...");
            if (_canPurchase)
            {
                _callback = callback;
                DM3D_Purchase.BuyItem(item, BuyCallback);
            }
            else
            {
                AchievementShow.Show(0, Localization.IsRussian() ? "Ошибка покупки" : "InApp Purchase failed");
                DM3D_Purchase.Init(InitCallback);
                callback(false);
            }
        }
    }

    /// <summary>
    /// Filled by Init and read by UnlockAchievement.
    /// </summary>
    static string[] _achievementsRU;
    /// <summary>
    /// Set only by InitCallback; it stays false until the purchase module reports success.
    /// </summary>
    static bool _canPurchase;
    static string _playerName;
}
