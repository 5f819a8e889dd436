/*
 * Checks XGlobal's saved progress and settings, its scoring bonuses, rank names, bonus bomb counts
 * and level table. Each test starts with Support.Reset, which gives a fresh PlayerPrefs file, and
 * then calls Initialize. The round-trip tests save, overwrite the values in memory and then
 * reinitialise, so their assertions can pass only if the values came back from PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class GlobalTests
{
	/// <summary>
	/// Clearing m_bInitialized first makes Initialize load again, which the round-trip tests rely
	/// on.
	/// </summary>
	static void Initialize()
	{
		XGlobal.m_bInitialized = false;
		XGlobal.Initialize();
	}

	[Fact]
	public void ProgressIsSavedAndLoadedThroughPlayerPrefs()
	{
		Support.Reset();
		XGlobal.Initialize();
		XGlobal.m_rank = (int)XRANK.ENSIGN;
		XGlobal.m_highScore[1] = 1234;
		XGlobal.m_highestLevelReached[2] = 4;
		XGlobal.m_worldUnlocked[1] = 1;
		XGlobal.SaveProgress();
		// Clearing the values in memory after the save leaves the reload as the only way to meet
		// the asserts below.
		XGlobal.ResetProgress();

		Initialize();

		Assert.Equal( (int)XRANK.ENSIGN, XGlobal.m_rank );
		Assert.Equal( 1234, XGlobal.m_highScore[1] );
		Assert.Equal( 4, XGlobal.m_highestLevelReached[2] );
		Assert.Equal( 1, XGlobal.m_worldUnlocked[1] );
	}

	[Fact]
	public void AnOutOfRangeStoredValueResetsAllProgressWithTheFirstWorldUnlocked()
	{
		Support.Reset();
		// Valid and invalid entries are mixed here: one bad entry makes Initialize discard them
		// all, so even the valid games-played count reads back as 0.
		PlayerPrefs.SetInt( "NumGamesPlayed[0]", 7 );
		PlayerPrefs.SetInt( "WorldUnlocked[1]", 1 );
		PlayerPrefs.SetInt( "WorldUnlocked[0]", 0 );
		// Level 5 is past the 5 levels of a world.
		PlayerPrefs.SetInt( "HighestLevelReached[2]", 5 );

		XGlobal.Initialize();

		Assert.Equal( 0, XGlobal.m_numGamesPlayed[0] );
		Assert.Equal( -1, XGlobal.m_highestLevelReached[2] );
		Assert.Equal( new int[] { 1, 0, 0 }, XGlobal.m_worldUnlocked );
	}

	[Fact]
	public void SettingsAreSavedAndLoaded()
	{
		Support.Reset();
		XGlobal.Initialize();
		Assert.True( XGlobal.m_bSoundOn && XGlobal.m_bMusicOn );
		XGlobal.m_bSoundOn = false;
		XGlobal.SaveSettings();
		// Turning sound back on in memory after the save means the false read below can only come
		// from PlayerPrefs.
		XGlobal.m_bSoundOn = true;

		Initialize();

		Assert.False( XGlobal.m_bSoundOn );
		Assert.True( XGlobal.m_bMusicOn );
	}

	[Fact]
	public void ScoringBonusesFollowTheirRules()
	{
		Support.Reset();
		XGlobal.Initialize();

		// The submarine bonus comes from the level data: 50 a column, 6 to 10 columns.
		Assert.Equal( 300, XGlobal.SubmarineBonus( 0, 0 ) );
		// (0, 0) expects the six-column 300, and (2, 4) the ten-column 500.
		Assert.Equal( 500, XGlobal.SubmarineBonus( 2, 4 ) );
		Assert.Equal( 10, XGlobal.ComboBonus( 0 ) );
		Assert.Equal( 20, XGlobal.ComboBonus( 1 ) );
		Assert.Equal( 100, XGlobal.ComboBonus( 17 ) );
		Assert.Equal( 200, XGlobal.PerfectHitBonus( 3 ) );
		Assert.Equal( 1000, XGlobal.PerfectHitBonus( 19 ) );
		// 735 is 73.46 times ten, rounded. A rate of 250 still expects only 1000.
		Assert.Equal( 735, XGlobal.BombHitRateBonus( 73.46f ) );
		Assert.Equal( 1000, XGlobal.BombHitRateBonus( 250f ) );
		XGlobal.Score = 5000000;
		// Assigning a score past the limit must leave Score at MAX_SCORE.
		Assert.Equal( XGlobal.MAX_SCORE, XGlobal.Score );
	}

	[Fact]
	public void RanksNameTheirBonusBombsAndMedalsAddRadarBombs()
	{
		Support.Reset();
		XGlobal.Initialize();
		Assert.Equal( "SEAMAN", XGlobal.GetRankName( (int)XRANK.SEAMAN ) );
		Assert.Equal( "LIEUTENANT COMMANDER", XGlobal.GetRankName( (int)XRANK.LIEUTENANT_COMMANDER ) );
		Assert.Equal( "ADMIRAL OF THE FLEET", XGlobal.GetRankName( XGlobal.NUM_RANKS - 1 ) );
		Assert.True( XGlobal.IsHighestRank( (int)XRANK.ADMIRAL_OF_THE_FLEET ) );
		Assert.False( XGlobal.IsHighestRank( (int)XRANK.ADMIRAL ) );

		XGlobal.m_medalAwarded[0] = 1;
		XGlobal.m_medalAwarded[2] = 1;
		// Medals 0 and 2 are set. The radar count rises from 1 to 3 when the last argument is
		// true, one more for each awarded medal.
		Assert.Equal( 2, XGlobal.GetBonusBombCount( (int)XRANK.PETTY_OFFICER, (int)XBOMB_TYPE.NORMAL, true ) );
		Assert.Equal( 1, XGlobal.GetBonusBombCount( (int)XRANK.PETTY_OFFICER, (int)XBOMB_TYPE.RADAR, false ) );
		Assert.Equal( 3, XGlobal.GetBonusBombCount( (int)XRANK.PETTY_OFFICER, (int)XBOMB_TYPE.RADAR, true ) );
	}

	[Fact]
	public void EveryLevelsShipsFitAndTheLastLevelHasTheBoss()
	{
		Support.Reset();
		XGlobal.Initialize();
		for( int world = 0; world < XGlobal.NUM_WORLDS; world++ )
		{
			Assert.Equal( 5, XGlobal.GetWorldInfo( world ).GetNumLevel() );
			for( int level = 0; level < 5; level++ )
			{
				XLevelInfo levelInfo = XGlobal.GetLevelInfo( world, level );
				int cells = 0;
				for( int i = 0; i < levelInfo.m_levelShipCount.Length; i++ )
				{
					cells += levelInfo.m_levelShipCount[i] * XShip.GetShipSize( (XSHIP_TYPE)i );
				}
				cells += levelInfo.IsBossLevel() ? XShip.GetShipSize( XSHIP_TYPE.BOSS ) : 0;
				// The ships, including any boss, must fill less than a third of the grid, and only
				// the fifth level of each world is a boss level.
				Assert.True( cells * 3 < levelInfo.m_levelGridNum.x * levelInfo.m_levelGridNum.y );
				Assert.Equal( level == 4, levelInfo.IsBossLevel() );
			}
		}
	}
}
