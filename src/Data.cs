/*
 * Stores the player's progress, counters and settings as PlayerPrefs entries, with one getter and
 * usually one setter per value. Every key starts with Property.SaveVersion(), so a different
 * return value reads and writes a separate set of entries. Setters only change PlayerPrefs. Save
 * writes them to disk, and SetDailyPresentStatus is the only setter that also saves by itself.
 * Many counters are clamped into fixed ranges on write, and totals too large for an int are kept
 * as decimal strings. The daily present flag is the only value held in a static field, so it lasts
 * for the running session and is never written to PlayerPrefs.
 */
using System;
using System.Globalization;

public static class Data
{
	/// <summary>
	/// Holds the same text as the key suffix that UpdateDailyPresentStatus and
	/// SetDailyPresentStatus write out literally.
	/// </summary>
	private const string BOOT_SERVER_TIME = "BootServerTime";

	/// <summary>
	/// Upper bound for the stored total score. The other running totals clamp to the same value,
	/// written as a literal.
	/// </summary>
	private const long TotalMaxScore = 999999999L;

	public const int MaxHoney = 9999999;

	public const int MaxStage = 240;

	/// <summary>
	/// Session-only flag: it starts false on each launch and is raised by UpdateDailyPresentStatus
	/// or SetDailyPrenset. It is never read from storage.
	/// </summary>
	private static bool m_DairyPresentEnable = false;

	public static void Initialize()
	{
	}

	public static void Clear()
	{
	}

	/// <summary>
	/// Writes all pending PlayerPrefs changes to disk and always returns true. It logs only when
	/// Property.release is false.
	/// </summary>
	public static bool Save()
	{
		if (!Property.release)
		{
			UnityEngine.Debug.Log("!!!!Save!!!!");
		}
		UnityEngine.PlayerPrefs.Save();
		return true;
	}

	/// <summary>
	/// Does nothing and returns true, because each getter reads PlayerPrefs directly on every call.
	/// </summary>
	public static bool Load()
	{
		return true;
	}

	/// <summary>
	/// Writes the marker only while GetGameInitialize still reports true, that is while the stored
	/// value is 0 or missing. Once the marker is set, later calls write nothing.
	/// </summary>
	public static void SetGameInitialize()
	{
		if (Data.GetGameInitialize())
		{
			UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "GAME_INIT", 1);
		}
	}

	/// <summary>
	/// Inverted sense: true means the marker has not been written yet, so a fresh save reports
	/// true.
	/// </summary>
	public static bool GetGameInitialize()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "GAME_INIT", 0);
		bool result;
		if (value == 0)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public static void SetTutorial()
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "TUTORIAL_INIT", 1);
	}

	/// <summary>
	/// Same inverted sense as GetGameInitialize: true until SetTutorial has stored a nonzero value.
	/// </summary>
	public static bool GetTutorial()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "TUTORIAL_INIT", 0);
		bool result;
		if (value == 0)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public static void SetTutorialEnd(int id)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "TUTORIAL_" + id, 1);
	}

	/// <summary>
	/// Unlike GetTutorial, true means the entry for this id was set. An id never passed to
	/// SetTutorialEnd reads as false.
	/// </summary>
	public static bool GetTutorialEnd(int id)
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "TUTORIAL_" + id, 0);
		bool result;
		if (value == 0)
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	public static void SetTutorialGame()
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "TUTORIAL_GAME_INIT", 1);
	}

	/// <summary>
	/// True until SetTutorialGame has stored its marker.
	/// </summary>
	public static bool GetTutorialGame()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "TUTORIAL_GAME_INIT", 0);
		bool result;
		if (value == 0)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// The stored time only moves forward. A time earlier than the saved one is dropped, and an
	/// equal one is rewritten. Example: with 10:00 saved, SetLastTime(9:55) leaves 10:00 in place.
	/// </summary>
	public static void SetLastTime(DateTime time)
	{
		DateTime lastTime = Data.GetLastTime();
		if (lastTime > time)
		{
			return;
		}
		UnityEngine.PlayerPrefs.SetString(Property.SaveVersion() + "LAST_TIME", time.ToString("o", CultureInfo.InvariantCulture));
	}

	public static DateTime GetLastTime()
	{
		// With no saved value the default is the current time, so the first elapsed-time check
		// sees about zero minutes.
		string value = UnityEngine.PlayerPrefs.GetString(Property.SaveVersion() + "LAST_TIME", DateTime.Now.ToString());
		return Data.ParseTime(value);
	}

	/// <summary>
	/// Times are stored in the round-trip format, which reads the same in every culture; a save
	/// written before that holds the culture's own format and is read as before.
	/// </summary>
	private static DateTime ParseTime(string time)
	{
		DateTime result;
		if (DateTime.TryParseExact(time, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out result))
		{
			return result;
		}
		return DateTime.Parse(time);
	}

	/// <summary>
	/// Clamps to 0..MaxHoney before storing; the literal equals MaxHoney.
	/// </summary>
	public static void SetHoneyCount(int honey)
	{
		if (honey < 0)
		{
			honey = 0;
		}
		if (honey > 9999999)
		{
			honey = 9999999;
		}
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "HONEY_COUNT", honey);
	}

	/// <summary>
	/// Adds a signed amount to the stored count and clamps the result to 0..9999999, so spending
	/// more than the balance leaves 0. Example: 300 + (-500) stores 0.
	/// </summary>
	public static void AddHoneyCount(int honey)
	{
		int num = Data.GetHoneyCount() + honey;
		if (num < 0)
		{
			num = 0;
		}
		if (num > 9999999)
		{
			num = 9999999;
		}
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "HONEY_COUNT", num);
	}

	public static int GetHoneyCount()
	{
		return UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "HONEY_COUNT", 0);
	}

	/// <summary>
	/// Clamps to 0..MaxStage, so 0 can be stored even though GetStageNumber reads 1 when nothing is
	/// saved.
	/// </summary>
	public static void SetStageNumber(int number)
	{
		if (number < 0)
		{
			number = 0;
		}
		if (number > MaxStage)
		{
			number = MaxStage;
		}
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "STAGE_NUMBER", number);
	}

	public static void AddStageNumber(int number)
	{
		int num = Data.GetStageNumber() + number;
		if (num < 0)
		{
			num = 0;
		}
		if (num > MaxStage)
		{
			num = MaxStage;
		}
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "STAGE_NUMBER", num);
	}

	public static int GetStageNumber()
	{
		return UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "STAGE_NUMBER", 1);
	}

	/// <summary>
	/// Retry tickets are kept in 0..99 by both this setter and AddRetryTicketCount.
	/// </summary>
	public static void SetRetryTicketCount(int retry)
	{
		if (retry < 0)
		{
			retry = 0;
		}
		if (retry > 99)
		{
			retry = 99;
		}
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "RETRY_TICKET_COUNT", retry);
	}

	public static void AddRetryTicketCount(int retry)
	{
		int num = Data.GetRetryTicketCount() + retry;
		if (num < 0)
		{
			num = 0;
		}
		if (num > 99)
		{
			num = 99;
		}
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "RETRY_TICKET_COUNT", num);
	}

	public static int GetRetryTicketCount()
	{
		return UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "RETRY_TICKET_COUNT", 0);
	}

	/// <summary>
	/// Same 0..99 clamp as the retry tickets, in both the setter and AddBombCount.
	/// </summary>
	public static void SetBombCount(int bomb)
	{
		if (bomb < 0)
		{
			bomb = 0;
		}
		if (bomb > 99)
		{
			bomb = 99;
		}
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "BOMB_COUNT", bomb);
	}

	public static void AddBombCount(int bomb)
	{
		int num = Data.GetBombCount() + bomb;
		if (num < 0)
		{
			num = 0;
		}
		if (num > 99)
		{
			num = 99;
		}
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "BOMB_COUNT", num);
	}

	public static int GetBombCount()
	{
		return UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "BOMB_COUNT", 0);
	}

	/// <summary>
	/// Continues are kept in 0..5 by both this setter and AddContinueCount.
	/// </summary>
	public static void SetContinueCount(int conti)
	{
		if (conti < 0)
		{
			conti = 0;
		}
		if (conti > 5)
		{
			conti = 5;
		}
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "CONTINUE_COUNT", conti);
	}

	public static void AddContinueCount(int conti)
	{
		int num = Data.GetContinueCount() + conti;
		if (num < 0)
		{
			num = 0;
		}
		if (num > 5)
		{
			num = 5;
		}
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "CONTINUE_COUNT", num);
	}

	public static int GetContinueCount()
	{
		return UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "CONTINUE_COUNT", 0);
	}

	/// <summary>
	/// Refills continues by one per full interval of the given minutes since the stored last time,
	/// up to max. Example with minutes 30 and max 5: 95 minutes elapsed gives 3 intervals. With 1
	/// continue it adds 3 to reach 4; with 4 continues it adds only 1 to reach 5. After any refill
	/// the last time becomes now, so the 5 leftover minutes are not carried over.
	/// </summary>
	public static void UpdateContinueCount(int minutes, int max)
	{
		TimeSpan timeSpan = DateTime.Now - Data.GetLastTime();
		// The cast truncates toward zero, so 29 minutes with an interval of 30 gives 0 and nothing
		// is added.
		int num = (int)(timeSpan.TotalMinutes / (double)minutes);
		int continueCount = Data.GetContinueCount();
		if (num > 0)
		{
			if (continueCount + num <= max)
			{
				// AddContinueCount also clamps to 5, so a max above 5 still stops at 5.
				Data.AddContinueCount(num);
			}
			else if (continueCount < max)
			{
				Data.AddContinueCount(max - continueCount);
			}
			// Reset even when the count was already at max and nothing was added.
			Data.SetLastTime(DateTime.Now);
		}
		else if (continueCount >= max)
		{
			// While the count is full, the clock keeps moving to now, so time spent at max never
			// later turns into extra continues.
			Data.SetLastTime(DateTime.Now);
		}
	}

	/// <summary>
	/// Returns -1 cast to Main.TYPE when no type has been saved.
	/// </summary>
	public static Main.TYPE GetSelectType()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "SELECT_TYPE", -1);
		return (Main.TYPE)value;
	}

	public static void SetSelectType(Main.TYPE type)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "SELECT_TYPE", (int)type);
	}

	/// <summary>
	/// Each type has its own key built from its integer value, and any nonzero stored value counts
	/// as unlocked.
	/// </summary>
	public static bool CheckUnLockType(Main.TYPE type)
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "UNLOCK_TYPE_" + (int)type, 0);
		bool result;
		if (value == 0)
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	public static void UnLockType(Main.TYPE type)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "UNLOCK_TYPE_" + (int)type, 1);
	}

	/// <summary>
	/// Reads 0 cast to Main.LEVEL when no level has been saved for the type. Its key differs from
	/// the unlock flag's key by the LEVEL_ part.
	/// </summary>
	public static Main.LEVEL GetTypeLevel(Main.TYPE type)
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "UNLOCK_TYPE_LEVEL_" + (int)type, 0);
		return (Main.LEVEL)value;
	}

	public static void SetTypeLevel(Main.TYPE type, Main.LEVEL level)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "UNLOCK_TYPE_LEVEL_" + (int)type, (int)level);
	}

	/// <summary>
	/// Totals are kept as decimal strings because PlayerPrefs has no 64-bit integer entry. The sum
	/// is computed as a long and clamped to 0..TotalMaxScore. Example: 999,999,990 + 20 =
	/// 1,000,000,010, which stores 999,999,999.
	/// </summary>
	public static void AddTotalScore(int score)
	{
		long num = Data.GetTotalScore() + score;
		if (num < 0L)
		{
			num = 0L;
		}
		if (num > TotalMaxScore)
		{
			num = TotalMaxScore;
		}
		UnityEngine.PlayerPrefs.SetString(Property.SaveVersion() + "TOTAL_SCORE", string.Empty + num);
	}

	/// <summary>
	/// A missing entry reads as the empty string and is treated as 0. Any other text that is not a
	/// valid integer makes long.Parse throw.
	/// </summary>
	public static long GetTotalScore()
	{
		string value = UnityEngine.PlayerPrefs.GetString(Property.SaveVersion() + "TOTAL_SCORE");
		if (value == string.Empty)
		{
			value = "0";
		}
		return long.Parse(value);
	}

	/// <summary>
	/// Same string storage and 0..999,999,999 clamp as AddTotalScore. The shot-down, dead and bomb
	/// totals below work the same way.
	/// </summary>
	public static void AddTotalHoney(int honey)
	{
		long num = Data.GetTotalHoney() + honey;
		if (num < 0L)
		{
			num = 0L;
		}
		if (num > 999999999L)
		{
			num = 999999999L;
		}
		UnityEngine.PlayerPrefs.SetString(Property.SaveVersion() + "TOTAL_HONEY", string.Empty + num);
	}

	public static long GetTotalHoney()
	{
		string value = UnityEngine.PlayerPrefs.GetString(Property.SaveVersion() + "TOTAL_HONEY");
		if (value == string.Empty)
		{
			value = "0";
		}
		return long.Parse(value);
	}

	public static void AddTotalShotDown(int down)
	{
		long num = Data.GetTotalShotDown() + down;
		if (num < 0L)
		{
			num = 0L;
		}
		if (num > 999999999L)
		{
			num = 999999999L;
		}
		UnityEngine.PlayerPrefs.SetString(Property.SaveVersion() + "TOTAL_SHOTDOWN", string.Empty + num);
	}

	public static long GetTotalShotDown()
	{
		string value = UnityEngine.PlayerPrefs.GetString(Property.SaveVersion() + "TOTAL_SHOTDOWN");
		if (value == string.Empty)
		{
			value = "0";
		}
		return long.Parse(value);
	}

	public static void AddTotalDead(int dead)
	{
		long num = Data.GetTotalDead() + dead;
		if (num < 0L)
		{
			num = 0L;
		}
		if (num > 999999999L)
		{
			num = 999999999L;
		}
		UnityEngine.PlayerPrefs.SetString(Property.SaveVersion() + "TOTAL_DEAD", string.Empty + num);
	}

	public static long GetTotalDead()
	{
		string value = UnityEngine.PlayerPrefs.GetString(Property.SaveVersion() + "TOTAL_DEAD");
		if (value == string.Empty)
		{
			value = "0";
		}
		return long.Parse(value);
	}

	public static void AddTotalBomb(int bomb)
	{
		long num = Data.GetTotalBomb() + bomb;
		if (num < 0L)
		{
			num = 0L;
		}
		if (num > 999999999L)
		{
			num = 999999999L;
		}
		UnityEngine.PlayerPrefs.SetString(Property.SaveVersion() + "TOTAL_BOMB", string.Empty + num);
	}

	public static long GetTotalBomb()
	{
		string value = UnityEngine.PlayerPrefs.GetString(Property.SaveVersion() + "TOTAL_BOMB");
		if (value == string.Empty)
		{
			value = "0";
		}
		return long.Parse(value);
	}

	public static void SetReView()
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "REVIEW_CHECK", 1);
	}

	/// <summary>
	/// True only after a nonzero value has been stored by SetReView.
	/// </summary>
	public static bool GetReView()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "REVIEW_CHECK", 0);
		bool result;
		if (value == 0)
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Raises the session flag when no boot time has been saved, or when the current boot time
	/// falls on a later calendar day than the saved one. It never clears the flag, so the flag
	/// stays raised for the session unless SetDailyPrenset(false) is called.
	/// </summary>
	public static void UpdateDailyPresentStatus()
	{
		DateTime applicationBootTime = Native.GetApplicationBootTime();
		// Empty when SetDailyPresentStatus has never run for this save version.
		string @string = UnityEngine.PlayerPrefs.GetString(Property.SaveVersion() + "BootServerTime", string.Empty);
		if (@string.Equals(string.Empty))
		{
			Data.SetDailyPrenset(true);
		}
		else
		{
			DateTime t = Data.ParseTime(@string);
			// A later calendar day than the saved one.
			if (applicationBootTime.Date > t.Date)
			{
				Data.SetDailyPrenset(true);
			}
		}
	}

	/// <summary>
	/// Records the current boot time as the reference that UpdateDailyPresentStatus compares
	/// against on a later launch. It does not change the session flag.
	/// </summary>
	public static void SetDailyPresentStatus()
	{
		DateTime applicationBootTime = Native.GetApplicationBootTime();
		// The boot time is saved at once, unlike the other setters.
		UnityEngine.PlayerPrefs.SetString(Property.SaveVersion() + "BootServerTime", applicationBootTime.ToString("o", CultureInfo.InvariantCulture));
		UnityEngine.PlayerPrefs.Save();
	}

	public static bool IsDailyPresent()
	{
		return Data.m_DairyPresentEnable;
	}

	public static void SetDailyPrenset(bool enable)
	{
		Data.m_DairyPresentEnable = enable;
	}

	/// <summary>
	/// Only the exact stored value 1 counts as a paying user.
	/// </summary>
	public static bool GetPayUser()
	{
		int @int = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "P_USER", 0);
		bool result;
		if (@int == 1)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public static void SetPayUser()
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "P_USER", 1);
	}

	/// <summary>
	/// True only when the stored value is exactly 1.
	/// </summary>
	public static bool GetFirstMovie()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "FIRST_MOVIE", 0);
		bool result;
		if (value == 1)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public static void SetFirstMovie()
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "FIRST_MOVIE", 1);
	}

	/// <summary>
	/// The sound, vibration and screen-lock switches default to enabled when unset and read true
	/// only for the exact value 1. Their setters store any int as given, so a stored 2 reads back
	/// as false.
	/// </summary>
	public static bool GetBgmEnable()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "BGM_ENABLE", 1);
		bool result;
		if (value == 1)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public static void SetBgmEnable(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "BGM_ENABLE", val);
	}

	public static bool GetEnvEnable()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "ENV_ENABLE", 1);
		bool result;
		if (value == 1)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public static void SetEnvEnable(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "ENV_ENABLE", val);
	}

	public static bool GetSEEnable()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "SE_ENABLE", 1);
		bool result;
		if (value == 1)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public static void SetSEEnable(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "SE_ENABLE", val);
	}

	public static bool GetVibrateEnable()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "VIBRATE_ENABLE", 1);
		bool result;
		if (value == 1)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public static void SetVibrateEnable(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "VIBRATE_ENABLE", val);
	}

	public static bool GetScreenLockEnable()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "SCREEN_LOCK_ENABLE", 1);
		bool result;
		if (value == 1)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public static void SetScreenLockEnable(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "SCREEN_LOCK_ENABLE", val);
	}

	/// <summary>
	/// Defaults to false when unset. As with the switches above, only 1 reads as true.
	/// </summary>
	public static bool GetHandedness()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "HANDEDNESS", 0);
		bool result;
		if (value == 1)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public static void SetHandedness(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "HANDEDNESS", val);
	}

	/// <summary>
	/// The part type and level getters turn a negative stored value into 0, while the matching
	/// setters store the value unchecked.
	/// </summary>
	public static int GetPlayerPartHeadType()
	{
		int i = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "PLAYERPART_HEADTYPE", 0);
		if (i < 0)
		{
			i = 0;
		}
		return i;
	}

	public static void SetPlayerPartHeadType(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "PLAYERPART_HEADTYPE", val);
	}

	public static int GetPlayerPartTailType()
	{
		int i = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "PLAYERPART_TAILTYPE", 0);
		if (i < 0)
		{
			i = 0;
		}
		return i;
	}

	public static void SetPlayerPartTailType(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "PLAYERPART_TAILTYPE", val);
	}

	public static int GetPlayerPartLWingType()
	{
		int i = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "PLAYERPART_LWINGTYPE", 0);
		if (i < 0)
		{
			i = 0;
		}
		return i;
	}

	public static void SetPlayerPartLWingType(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "PLAYERPART_LWINGTYPE", val);
	}

	public static int GetPlayerPartRWingType()
	{
		int i = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "PLAYERPART_RWINGTYPE", 0);
		if (i < 0)
		{
			i = 0;
		}
		return i;
	}

	public static void SetPlayerPartRWingType(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "PLAYERPART_RWINGTYPE", val);
	}

	public static int GetPlayerPartHeadLevel()
	{
		int i = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "PLAYERPART_HEADLEVEL", 0);
		if (i < 0)
		{
			i = 0;
		}
		return i;
	}

	public static void SetPlayerPartHeadLevel(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "PLAYERPART_HEADLEVEL", val);
	}

	public static int GetPlayerPartTailLevel()
	{
		int i = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "PLAYERPART_TAILLEVEL", 0);
		if (i < 0)
		{
			i = 0;
		}
		return i;
	}

	public static void SetPlayerPartTailLevel(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "PLAYERPART_TAILLEVEL", val);
	}

	public static int GetPlayerPartLWingLevel()
	{
		int i = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "PLAYERPART_LWINGLEVEL", 0);
		if (i < 0)
		{
			i = 0;
		}
		return i;
	}

	public static void SetPlayerPartLWingLevel(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "PLAYERPART_LWINGLEVEL", val);
	}

	public static int GetPlayerPartRWingLevel()
	{
		int i = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "PLAYERPART_RWINGLEVEL", 0);
		if (i < 0)
		{
			i = 0;
		}
		return i;
	}

	public static void SetPlayerPartRWingLevel(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "PLAYERPART_RWINGLEVEL", val);
	}

	/// <summary>
	/// The key joins the three numbers with no separator: part 1, type 2, level 3 gives the suffix
	/// 123. With Property.debugMax set, every part reads as possessed whatever is stored.
	/// </summary>
	public static bool GetPlayerPartPossess(int part, int type, int level)
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "PLAYERPART_POSSESS_" + part + type + level, 0);
		if (Property.debugMax)
		{
			return true;
		}
		if (value <= 0)
		{
			return false;
		}
		return true;
	}

	public static void SetPlayerPartPossess(int part, int type, int level, int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "PLAYERPART_POSSESS_" + part + type + level, val);
	}

	/// <summary>
	/// Same separator-free key layout as the part flags, built from type and level. A stored value
	/// of 0 or less reads as not created.
	/// </summary>
	public static bool GetCannonCreated(int type, int level)
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "CANNON_POSSESS_" + type + level, 0);
		if (value <= 0)
		{
			return false;
		}
		return true;
	}

	public static void SetCannonCreated(int type, int level, int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "CANNON_POSSESS_" + type + level, val);
	}

	/// <summary>
	/// Returns the raw stored count. Only AddCannonCount clamps it, to 0..99, while SetCannonCount
	/// stores any value.
	/// </summary>
	public static int GetCannonCount(int type, int level)
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "CANNON_COUNT_" + type + level, 0);
		return value;
	}

	public static void SetCannonCount(int type, int level, int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "CANNON_COUNT_" + type + level, val);
	}

	public static void AddCannonCount(int type, int level, int val)
	{
		int num = Data.GetCannonCount(type, level);
		num += val;
		if (num > 99)
		{
			num = 99;
		}
		if (num < 0)
		{
			num = 0;
		}
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "CANNON_COUNT_" + type + level, num);
	}

	/// <summary>
	/// Reads -1 when nothing is assigned to this slot, whereas the matching level reads 0.
	/// </summary>
	public static int GetPartCannonType(int part, int elem)
	{
		return UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "PART_CANNON_TYPE_" + part + elem, -1);
	}

	public static void SetPartCannonType(int part, int elem, int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "PART_CANNON_TYPE_" + part + elem, val);
	}

	public static int GetPartCannonLevel(int part, int elem)
	{
		return UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "PART_CANNON_LEVEL_" + part + elem, 0);
	}

	public static void SetPartCannonLevel(int part, int elem, int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "PART_CANNON_LEVEL_" + part + elem, val);
	}

	/// <summary>
	/// Negative stored values read as 0; the setter does not clamp.
	/// </summary>
	public static int GetMaterialCount(int type)
	{
		int count = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "MATERIAL_COUNT_" + type, 0);
		if (count < 0)
		{
			count = 0;
		}
		return count;
	}

	public static void SetMaterialCount(int type, int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "MATERIAL_COUNT_" + type, val);
	}

	/// <summary>
	/// Two overrides open a stage without a stored flag: Property.debugMax always does, and in
	/// non-release builds so does holding the Q key at the moment of the call.
	/// </summary>
	public static bool IsStageOpen(int stage)
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "STAGE_OPEN_" + stage, 0);
		if (Property.debugMax)
		{
			return true;
		}
		if (value < 0)
		{
			value = 0;
		}
		if (!Property.release && UnityEngine.Input.GetKey(UnityEngine.KeyCode.Q))
		{
			value = 1;
		}
		return value > 0;
	}

	public static void SetStageOpen(int stage, int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "STAGE_OPEN_" + stage, val);
	}

	/// <summary>
	/// Counts open stages from stage 1 upward and stops at the first closed one, so open stages
	/// after a gap are not counted. Integer division rounds down: 60 open stages give 60 * 100 /
	/// 240 = 25, and 239 give 99.
	/// </summary>
	public static int GetClearStageClearPer()
	{
		int num = 0;
		for (int i = 0; i < MaxStage; i++)
		{
			if (!Data.IsStageOpen(i + 1))
			{
				break;
			}
			num++;
		}
		return num * 100 / MaxStage;
	}

	/// <summary>
	/// A positive stored value means set, while zero or a negative value reads false. The per-stage
	/// flags below follow the same rule.
	/// </summary>
	public static bool IsStageClearBonus(int stage)
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "STAGE_CLEARBONUS_" + stage, 0);
		if (value < 0)
		{
			value = 0;
		}
		return value > 0;
	}

	public static void SetStageClearBonus(int stage, int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "STAGE_CLEARBONUS_" + stage, val);
	}

	public static int GetStageShotDown(int stage)
	{
		int i = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "STAGE_SHOTDOWN_" + stage, 0);
		if (i < 0)
		{
			i = 0;
		}
		return i;
	}

	public static void SetStageShotDown(int stage, int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "STAGE_SHOTDOWN_" + stage, val);
	}

	/// <summary>
	/// Stage scores are stored as ints, unlike the running totals, which are kept as strings.
	/// </summary>
	public static int GetStageScore(int stage)
	{
		int i = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "STAGE_SCORE_" + stage, 0);
		if (i < 0)
		{
			i = 0;
		}
		return i;
	}

	public static void SetStageScore(int stage, int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "STAGE_SCORE_" + stage, val);
	}

	public static bool IsGetBonus(int stage)
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "STAGE_BONUS_" + stage, 0);
		if (value < 0)
		{
			value = 0;
		}
		return value > 0;
	}

	public static void SetGetBonus(int stage, int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "STAGE_BONUS_" + stage, val);
	}

	/// <summary>
	/// Each ending number has its own flag key.
	/// </summary>
	public static bool IsCallEnding(int num)
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "ENDING_" + num, 0);
		if (value < 0)
		{
			value = 0;
		}
		return value > 0;
	}

	public static void SetCallEnding(int num, int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "ENDING_" + num, val);
	}

	/// <summary>
	/// Property.debugMax makes this report true, as it also does for IsCustomizeOpen below.
	/// </summary>
	public static bool IsFirstDemo()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "FIRST_DEMO", 0);
		if (Property.debugMax)
		{
			return true;
		}
		if (value < 0)
		{
			value = 0;
		}
		return value > 0;
	}

	public static void SetFirstDemo()
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "FIRST_DEMO", 1);
	}

	public static bool IsCustomizeOpen()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "CUSTOM_OPEN", 0);
		if (Property.debugMax)
		{
			return true;
		}
		if (value < 0)
		{
			value = 0;
		}
		return value > 0;
	}

	public static void SetCustomizeOpen(int val)
	{
		UnityEngine.PlayerPrefs.SetInt(Property.SaveVersion() + "CUSTOM_OPEN", val);
	}
}
