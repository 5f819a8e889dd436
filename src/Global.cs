/*
 * Holds the game's shared static state and tuning: constants, the per-world and per-rank tables,
 * the current game's score and counters, and the player's lifetime progress. Initialize runs once,
 * builds the world and rank tables, sets defaults, and then reads saved settings and progress from
 * PlayerPrefs over them. The tables must exist before LoadProgress, because its level check reads
 * world info. Progress lives in parallel arrays indexed by world number; SaveProgress and
 * LoadProgress use the same key names, and any out-of-range value on load throws away all
 * progress. The scoring helpers turn combo, ship size, hit rate and level size into capped
 * bonuses.
 */
using UnityEngine;
using System.Collections.Generic;

//----------------------------------------------------------
public class XRankInfo
{
	public string m_rankName;
	/// <summary>
	/// Lifetime ships-sunk count tied to this rank; in the table built below it rises from 0 at the
	/// first rank to 1700 at the last.
	/// </summary>
	public int m_numShipsRequired;
	/// <summary>
	/// Indexed by bomb type, with length XBOMB_TYPE.NUM; read through GetBonusBombCount.
	/// </summary>
	public int[] m_bonusBombCount;
}

//----------------------------------------------------------
public static class XGlobal
{
	static public bool DEBUG = false;

	static public string URL_WEBSITE = "http://www.mygames.example/";
	static public string ADMOB_PUBLISHER_ID = "YOUR_ADMOB_PUBLISHER_ID";

	//--------------
	static public Color COLOR_WHITE = new Color(1f, 1f, 1f);
	static public Color COLOR_GREEN = new Color(0.4f, 1f, 0.4f);
	static public Color COLOR_RED = new Color(1f, 0.4f, 0.4f);
	static public Color COLOR_YELLOW = new Color(1f, 1f, 0.65f);
	static public Color COLOR_ORANGE = new Color(1f, 0.7f, 0.4f);
	static public Color COLOR_YELLOW_DARK = new Color(0.6f, 0.6f, 0f);
	static public Color COLOR_GLAY_LITE = new Color(0.75f, 0.75f, 0.75f);
	static public Color COLOR_FADE = new Color(0.5f, 0.5f, 0.5f);

	//--------------
	public const int VERSION_MAJOR = 1;
	public const int VERSION_MINOR = 0;
	public const int VERSION_MINI = 5;

	//--------------
	public const int NUM_WORLDS = 3;
	public const int NUM_RANKS = 14;

	public const int SIZE_GRID = 62;
	public const int SCORE_HIT = 10;
	public const float POSY_GRID_CENTER = -40f;
	public const int MAX_SCORE = 999999;
	public const int MAX_STATS = 99999;
	public const int NUM_SCORE_DIGITS = 6;
	public const int NUM_STATS_DIGITS = 5;
	public const int MAX_BOMBS = 99;
	public const float VOLUME_SOUND = 1f;
	public const float VOLUME_MUSIC = 1f;
	/// <summary>
	/// GetBonusBombCount adds one extra bomb of this type for each world medal earned, when the
	/// caller asks for it.
	/// </summary>
	public const XBOMB_TYPE MEDAL_BONUS_BOMB = XBOMB_TYPE.RADAR;

	//--------------
	static List<XWorldInfo> m_worldList = new List<XWorldInfo>();
	static List<XRankInfo> m_rankList = new List<XRankInfo>();
	static XLeaderboard m_leaderboard = new XLeaderboard();

	//--------------
	static public bool m_bInitialized = false;
	static public bool m_bShowRanking = true;

	//--------------
	static public int m_fireCount = 0;
	static public int m_comboCount = 0;
	static public bool m_bSubmarineFound = false;

	//--------------
	static public int m_world = (int)XWORLD.IRASHAI;
	static public int m_level = 0;
	/// <summary>
	/// Ships-sunk total for the current game, weighted by ship type in XGridInfo.Update and cleared
	/// by ResetGame.
	/// </summary>
	static public int m_numShipsSunkGame = 0;
	/// <summary>
	/// Private so that writes go through the capped Score setter; ResetGame is the only direct
	/// write.
	/// </summary>
	static int m_score = 0;

	//--------------
	static public bool m_bSoundOn = true;
	static public bool m_bMusicOn = true;

	//--------------
	static public int m_bTutorial = 1;
	static public int m_rank = (int)XRANK.SEAMAN;
	/// <summary>
	/// All per-world arrays are indexed by world number, saved as ints and checked on load;
	/// m_highestLevelReached uses -1 to mean no level reached yet.
	/// </summary>
	static public int[] m_highScore = new int[NUM_WORLDS];
	static public int[] m_numGamesPlayed = new int[NUM_WORLDS];
	static public int[] m_numShipsSunk = new int[NUM_WORLDS];
	static public int[] m_numGamesWon = new int[NUM_WORLDS];
	static public int[] m_highestLevelReached = new int[NUM_WORLDS];
	static public int[] m_requireSubmit = new int[NUM_WORLDS];
	static public int[] m_medalAwarded = new int[NUM_WORLDS];
	static public int[] m_worldUnlocked = new int[NUM_WORLDS];
	
	//--------------
	static public int Score
	{
		get {
			return m_score;
		}
		set {
			// Only the top is clamped; for example, setting 1200000 stores 999999, which fits the
			// six score digits and the load limit.
			m_score = JTools.MinI(value, MAX_SCORE);
		}
	}
	
	//--------------
	static public XLeaderboard Leaderboard
	{
		get { return m_leaderboard; }
	}

	//---------------------------------------------
	static public void Initialize()
	{
		if(!m_bInitialized)
		{
			// Caps the frame time Unity reports at 0.2 s, so after a stall per-frame timers such
			// as XGridInfo.Update advance by at most that much in one step.
			Application.targetFrameRate = 60;
			Time.maximumDeltaTime = 0.2f;			// this is important
	
			// these take place before load
			InitializeWorldList();
			InitializeRankList();
			AdBinding.fireHideShowEvents(true);
			AdMobAndroid.init(XGlobal.ADMOB_PUBLISHER_ID);

			// default
			m_bShowRanking = Application.platform == RuntimePlatform.IPhonePlayer;

			m_bSoundOn = true;
			m_bMusicOn = true;
			// Gives every progress field a valid default before the saved values are read.
			ResetProgress();
			m_leaderboard.Initialize();

			// then load
			LoadSettings();
			LoadProgress();
	
			// Set last, after everything above has run.
			m_bInitialized = true;
		}
	}

	//---------------------------------------------
	static public void ResetProgress()
	{
		// Starting state: tutorial on, first rank, empty stats and only the first world unlocked;
		// sound and music are left alone.
		m_bTutorial = 1;
		m_rank = (int)XRANK.SEAMAN;
		for(int i=0; i<NUM_WORLDS; ++i)
		{
			m_highScore[i] = 0;
			m_numGamesPlayed[i] = 0;
			m_numShipsSunk[i] = 0;
			m_numGamesWon[i] = 0;
			m_highestLevelReached[i] = -1;
			m_requireSubmit[i] = 0;
			m_medalAwarded[i] = 0;
			m_worldUnlocked[i] = 0;
		}
		m_worldUnlocked[(int)XWORLD.IRASHAI] = 1;
	}
	
	//---------------------------------------------
	static public void SaveProgress()
	{
		JTools.Log( "SaveProgress" );
	
		// Key names here must match LoadProgress exactly; for example, the high score of world 1
		// is stored under "HighScore[1]".
		PlayerPrefs.SetInt( "Tutorial", m_bTutorial );
		PlayerPrefs.SetInt( "Rank", m_rank );
		for(int i=0; i<NUM_WORLDS; ++i)
		{
			PlayerPrefs.SetInt( string.Format("HighScore[{0}]", i), m_highScore[i] );
			PlayerPrefs.SetInt( string.Format("NumGamesPlayed[{0}]", i), m_numGamesPlayed[i] );
			PlayerPrefs.SetInt( string.Format("NumShipsSunk[{0}]", i), m_numShipsSunk[i] );
			PlayerPrefs.SetInt( string.Format("NumGamesWon[{0}]", i), m_numGamesWon[i] );
			PlayerPrefs.SetInt( string.Format("HighestLevelReached[{0}]", i), m_highestLevelReached[i] );
			PlayerPrefs.SetInt( string.Format("RequireSubmit[{0}]", i), m_requireSubmit[i] );
			PlayerPrefs.SetInt( string.Format("MedalAwarded[{0}]", i), m_medalAwarded[i] );
			PlayerPrefs.SetInt( string.Format("WorldUnlocked[{0}]", i), m_worldUnlocked[i] );
		}
	}
	
	//---------------------------------------------
	static public void LoadProgress()
	{
		JTools.Log( "LoadProgress" );
		
		bool bError = false;
		// Defaults for missing keys match ResetProgress, so a first run loads as a fresh state.
		m_bTutorial = PlayerPrefs.GetInt( "Tutorial", 1 );
		m_rank = PlayerPrefs.GetInt( "Rank", (int)XRANK.SEAMAN );
		// Each check is ORed into bError, so one bad value anywhere fails the whole load.
		bError |= OutOfLimit(m_bTutorial, 0, 1);
		bError |= OutOfLimit(m_rank, 0, NUM_RANKS-1);
		for(int i=0; i<NUM_WORLDS; ++i)
		{
			m_highScore[i] = PlayerPrefs.GetInt( string.Format("HighScore[{0}]", i), 0 );
			m_numGamesPlayed[i] = PlayerPrefs.GetInt( string.Format("NumGamesPlayed[{0}]", i), 0 );
			m_numShipsSunk[i] = PlayerPrefs.GetInt( string.Format("NumShipsSunk[{0}]", i), 0 );
			m_numGamesWon[i] = PlayerPrefs.GetInt( string.Format("NumGamesWon[{0}]", i), 0 );
			m_highestLevelReached[i] = PlayerPrefs.GetInt( string.Format("HighestLevelReached[{0}]", i), -1 );
			m_requireSubmit[i] = PlayerPrefs.GetInt( string.Format("RequireSubmit[{0}]", i), 0 );
			m_medalAwarded[i] = PlayerPrefs.GetInt( string.Format("MedalAwarded[{0}]", i), 0 );
			m_worldUnlocked[i] = PlayerPrefs.GetInt( string.Format("WorldUnlocked[{0}]", i), 0 );
			bError |= OutOfLimit(m_highScore[i], 0, MAX_SCORE);
			bError |= OutOfLimit(m_numGamesPlayed[i], 0, MAX_STATS);
			bError |= OutOfLimit(m_numShipsSunk[i], 0, MAX_STATS);
			bError |= OutOfLimit(m_numGamesWon[i], 0, MAX_STATS);
			// The valid range depends on the world's level count; for example, a world with 10
			// levels accepts -1 through 9.
			bError |= OutOfLimit(m_highestLevelReached[i], -1, GetWorldInfo(i).GetNumLevel()-1);
			bError |= OutOfLimit(m_requireSubmit[i], 0, 1);
			bError |= OutOfLimit(m_medalAwarded[i], 0, 1);
			bError |= OutOfLimit(m_worldUnlocked[i], 0, 1);
		}
		// The first world is always unlocked, whatever was saved.
		m_worldUnlocked[(int)XWORLD.IRASHAI] = 1;

		// On any failure every progress field returns to its default, not just the bad one;
		// nothing is written back until SaveProgress is called.
		if(bError)
		{
			JTools.Log( "[ERROR] Out-Of-Limit detected!" );
			ResetProgress();
		}
	}

	//---------------------------------------------
	static public void LoadSettings()
	{
		JTools.Log( "LoadSettings" );

		// Any nonzero stored value counts as on, and a missing key defaults to on.
		m_bSoundOn = (PlayerPrefs.GetInt("SoundOn", 1) != 0);
		m_bMusicOn = (PlayerPrefs.GetInt("MusicOn", 1) != 0);
	}
	
	//---------------------------------------------
	static public void SaveSettings()
	{
		JTools.Log( "SaveSettings" );
		
		PlayerPrefs.SetInt("SoundOn", m_bSoundOn ? 1 : 0);
		PlayerPrefs.SetInt("MusicOn", m_bMusicOn ? 1 : 0);
	}
	

	//---------------------------------------------
	static public void ResetGame()
	{
		// Per-game reset, called apart from ResetLevel, which clears the per-level counters.
		m_level = 0;
		m_score = 0;
		m_numShipsSunkGame = 0;
	}
	
	//---------------------------------------------
	static public void ResetLevel()
	{
		m_fireCount = 0;
		m_comboCount = 0;
		m_bSubmarineFound = false;
	}

	//---------------------------------------------
	static public string GetVersion()
	{
		return VERSION_MAJOR.ToString() + "." + VERSION_MINOR.ToString() + "." + VERSION_MINI.ToString();
	}

	//---------------------------------------------
	static public int ComboBonus( int comboCount )
	{
		// With no combo, a hit earns the base 10; for example, comboCount 3 gives 10 + 20 = 30,
		// and from comboCount 17 (10 + 90) the result stays at 100.
		if( comboCount == 0 )
		{
			return SCORE_HIT;
		}
		int bonus = SCORE_HIT + (comboCount * 5 + 5);
		return JTools.MinI(bonus, 100);
	}

	//---------------------------------------------
	static public int PerfectHitBonus( int shipSize )
	{
		// For example, a ship of size 3 gives 200; the cap of 1000 is reached at size 19.
		int bonus = shipSize * 50 + 50;
		bonus = JTools.MinI(bonus, 1000);
		return bonus;
	}

	//---------------------------------------------
	static public int BombHitRateBonus( float hitRate )
	{
		// hitRate is a percentage clamped to 0..100 and then scaled by 10 and rounded; for
		// example, 73.46 gives 735, so the result lies between 0 and 1000.
		hitRate = JTools.ClampF( hitRate, 0f, 100f );
		return (int)(hitRate * 10f + 0.5f);
	}
	
	//---------------------------------------------
	static public int SubmarineBonus( int world, int level )
	{
		XLevelInfo levelInfo = GetLevelInfo(world, level);
		// Scales with the x component of the level's grid count; for example, x = 8 gives 400.
		return levelInfo.m_levelGridNum.x * 50;
	}

	//---------------------------------------------
	static public XWorldInfo GetWorldInfo( int world )
	{
		// world must lie between 0 and NUM_WORLDS-1, or the list index throws.
		return m_worldList[world];
	}
	
	//---------------------------------------------
	static public XLevelInfo GetLevelInfo( int world, int level )
	{
		return GetWorldInfo(world).GetLevelInfo(level);
	}

	//---------------------------------------------
	static public string GetRankName( int rank )
	{
		return m_rankList[rank].m_rankName;
	}
	
	//---------------------------------------------
	static public int GetRankNumShipsRequired( int rank )
	{
		return m_rankList[rank].m_numShipsRequired;
	}
	
	//---------------------------------------------
	static public int GetBonusBombCount( int rank, int bombTypeIndex, bool bIncludeMedalBonus )
	{
		// The table value for the rank, plus the medal count only for the medal bomb type when
		// asked; for example, a table value of 1 with 2 medals gives 3.
		int num = 0;
		if( (bIncludeMedalBonus) && (bombTypeIndex == (int)MEDAL_BONUS_BOMB) )
		{
			num += NumMedals();
		}
		
		return m_rankList[rank].m_bonusBombCount[bombTypeIndex] + num;
	}

	//---------------------------------------------
	static public bool IsHighestRank( int rank )
	{
		// True for rank 13 and above, the last index of the 14-entry rank table.
		return (rank >= (NUM_RANKS-1));
	}
	
	//---------------------------------------------
	static public int TotalHighScore()
	{
		int score = 0;
		for(int i=0; i<NUM_WORLDS; ++i)
		{
			// Even three maxed worlds, 3 × 999999, fit easily in an int.
			score += m_highScore[i];
		}
		return score;
	}
	
	//---------------------------------------------
	static public int TotalGamesPlayed()
	{
		int num = 0;
		for(int i=0; i<NUM_WORLDS; ++i)
		{
			num += m_numGamesPlayed[i];
		}
		return num;
	}
	
	//---------------------------------------------
	static public int TotalShipsSunk()
	{
		int num = 0;
		for(int i=0; i<NUM_WORLDS; ++i)
		{
			num += m_numShipsSunk[i];
		}
		return num;
	}
	
	//---------------------------------------------
	static public bool RequireScoreSubmit()
	{
		for(int i=0; i<NUM_WORLDS; ++i)
		{
			// True as soon as any one world still has its flag set.
			if(m_requireSubmit[i] != 0)
			{
				return true;
			}
		}
		return false;
	}
	
	//---------------------------------------------
	static public void ResetRequireSubmitFlag()
	{
		for(int i=0; i<NUM_WORLDS; ++i)
		{
			m_requireSubmit[i] = 0;
		}
	}

	//---------------------------------------------
	static public int NumMedals()
	{
		int num = 0;
		for(int i=0; i<NUM_WORLDS; ++i)
		{
			if(m_medalAwarded[i] != 0)
			{
				++num;
			}
		}
		return num;
	}

	//---------------------------------------------
	static public void IncrNumGamesPlayed( int world )
	{
		// Increments saturate at MAX_STATS, the same limit LoadProgress checks, so a stored count
		// never fails validation by growing too large.
		++m_numGamesPlayed[world];
		m_numGamesPlayed[world] = JTools.MinI( m_numGamesPlayed[world], MAX_STATS );
	}
	
	//---------------------------------------------
	static public void IncrNumGamesWon( int world )
	{
		++m_numGamesWon[world];
		m_numGamesWon[world] = JTools.MinI( m_numGamesWon[world], MAX_STATS );
	}
	
	//---------------------------------------------
	static public void IncrNumShipSunk( int world, int amount )
	{
		// amount is added first and then capped; for example, 99990 plus 20 stores 99999.
		m_numShipsSunk[world] += amount;
		m_numShipsSunk[world] = JTools.MinI( m_numShipsSunk[world], MAX_STATS );
	}

	//---------------------------------------------
	// private
	//---------------------------------------------
	static void InitializeWorldList()
	{
		// Clearing first keeps each list index equal to its world number if this is called again.
		m_worldList.Clear();
		for(int i=0; i<NUM_WORLDS; ++i)
		{
			m_worldList.Add( new XWorldInfo(i) );
		}
	}

	//---------------------------------------------
	static bool OutOfLimit(int value, int min, int max)
	{
		// Both bounds are inclusive; for example, OutOfLimit(-1, -1, 9) is false.
		return (value < min) || (value > max);
	}

	//---------------------------------------------
	// Bomb gain
	//---------------------------------------------
	static void InitializeRankList()
	{
		m_rankList.Clear();
		for(int i=0; i<NUM_RANKS; ++i)
		{
			XRankInfo rankInfo = new XRankInfo();
			// The list index is the rank number, so GetRankName and the other lookups index it
			// directly with values such as m_rank.
			if(i == (int)XRANK.SEAMAN)
			{
				rankInfo.m_rankName = "SEAMAN";
				rankInfo.m_numShipsRequired = 0;
				// The array size is the constant XBOMB_TYPE.NUM, so every initializer list here
				// must have exactly that many entries or the code does not compile.
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{0, 1, 0, 0, 0, 0, 0, 0};
			}
			if(i == (int)XRANK.LEADING_SEAMAN)
			{
				rankInfo.m_rankName = "LEADING SEAMAN";
				rankInfo.m_numShipsRequired = 30;
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{1, 1, 0, 0, 0, 0, 0, 0};
			}
			if(i == (int)XRANK.PETTY_OFFICER)
			{
				rankInfo.m_rankName = "PETTY OFFICER";
				rankInfo.m_numShipsRequired = 70;
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{2, 1, 0, 0, 0, 0, 0, 0};
			}
			if(i == (int)XRANK.WARRANT_OFFICER)
			{
				rankInfo.m_rankName = "WARRANT OFFICER";
				rankInfo.m_numShipsRequired = 120;
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{0, 2, 0, 0, 0, 0, 0, 0};
			}
			if(i == (int)XRANK.MIDSHIPMAN)
			{
				rankInfo.m_rankName = "MIDSHIPMAN";
				rankInfo.m_numShipsRequired = 180;
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{1, 2, 0, 0, 0, 0, 0, 0};
			}
			if(i == (int)XRANK.ENSIGN)
			{
				rankInfo.m_rankName = "ENSIGN";
				rankInfo.m_numShipsRequired = 260;
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{2, 0, 1, 0, 0, 0, 0, 0};
			}
			if(i == (int)XRANK.SUB_LIEUTENANT)
			{
				rankInfo.m_rankName = "SUB-LIEUTENANT";
				rankInfo.m_numShipsRequired = 360;
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{0, 1, 1, 0, 0, 0, 0, 0};
			}
			if(i == (int)XRANK.LIEUTENANT)
			{
				rankInfo.m_rankName = "LIEUTENANT";
				rankInfo.m_numShipsRequired = 480;
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{2, 0, 0, 1, 0, 0, 0, 0};
			}
			if(i == (int)XRANK.LIEUTENANT_COMMANDER)
			{
				rankInfo.m_rankName = "LIEUTENANT COMMANDER";
				rankInfo.m_numShipsRequired = 620;
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{0, 1, 0, 1, 0, 0, 0, 0};
			}
			if(i == (int)XRANK.COMMANDER)
			{
				rankInfo.m_rankName = "COMMANDER";
				rankInfo.m_numShipsRequired = 780;
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 0, 1, 0, 0, 0};
			}
			if(i == (int)XRANK.CAPTAIN)
			{
				rankInfo.m_rankName = "CAPTAIN";
				rankInfo.m_numShipsRequired = 960;
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{0, 1, 0, 0, 1, 0, 0, 0};
			}
			if(i == (int)XRANK.COMMODORE)
			{
				rankInfo.m_rankName = "COMMODORE";
				rankInfo.m_numShipsRequired = 1160;
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 1, 0, 1, 0, 0, 0};
			}
			if(i == (int)XRANK.ADMIRAL)
			{
				rankInfo.m_rankName = "ADMIRAL";
				rankInfo.m_numShipsRequired = 1400;
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 1, 1, 0, 0, 0};
			}
			if(i == (int)XRANK.ADMIRAL_OF_THE_FLEET)
			{
				rankInfo.m_rankName = "ADMIRAL OF THE FLEET";
				rankInfo.m_numShipsRequired = 1700;
				rankInfo.m_bonusBombCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 0, 2, 0, 0, 0};
			}

			m_rankList.Add(rankInfo);
		}
	}
}
