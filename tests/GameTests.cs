/*
 * Plays the game end to end through the player from Support, which runs scripted steps such as
 * "tap x y", "wait seconds" and "dump". Results are checked in XGlobal, the HUD, saved prefs and
 * the Game Center stub. StartGame walks from the title into the first level of a chosen world. The
 * helpers aim by tapping a cell's world centre, fire with the HUD button and then wait out the
 * shot. Ships, water and hidden bombs are found by searching the grid, so only the bomb-pattern
 * checks use fixed cells.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Taps on the world menu, indexed by world number.
	/// </summary>
	static readonly string[] WORLD_TAPS = { "tap 320 700", "tap 320 509", "tap 320 318" };

	/// <summary>
	/// Worlds 1 to world are unlocked and setup runs before the first tap, so globals it sets are
	/// in place when the level is built.
	/// </summary>
	static Player StartGame( int world, Action setup = null )
	{
		Player player = Support.Start( "--seed", "7" );
		for( int i = 1; i <= world; i++ )
		{
			XGlobal.m_worldUnlocked[i] = 1;
		}
		if( setup != null )
		{
			setup();
		}
		Support.Run( player, "wait 1", "tap 320 520", "wait 1", WORLD_TAPS[world], "wait 1" );
		Assert.Equal( "Game", player.Scene );
		return player;
	}

	static XHUDManager HUD( Player player )
	{
		return Support.Game( player ).HUDManager;
	}

	static List<XGridInfo> Cells( Player player, Predicate<XGridInfo> match )
	{
		return Support.Game( player ).GridManager.GridList.FindAll( match );
	}

	/// <summary>
	/// Birds have a ship type of their own but are not counted as ships here; NONE is open water.
	/// </summary>
	static bool IsShip( XGridInfo cell )
	{
		return (cell.ShipType != XSHIP_TYPE.NONE) && (cell.ShipType != XSHIP_TYPE.BIRD);
	}

	static void Aim( Player player, XGridInfo cell )
	{
		Support.Tap( player, cell.m_worldPosCenter );
	}

	/// <summary>
	/// The tap at (277, 59) is the fire button; the 0.6 s wait lets the shot finish before the next
	/// step.
	/// </summary>
	static void Fire( Player player, XGridInfo cell )
	{
		Aim( player, cell );
		Support.Run( player, "tap 277 59", "wait 0.6" );
	}

	static void SelectBombIcon( Player player, XBOMB_TYPE bombType )
	{
		Support.Run( player, "wait 0.5" );
		// Icons are indexed by bomb type and tapped where they are drawn.
		Support.Tap( player, Support.Field<XSpriteBombIcon[]>( HUD( player ), "m_bombIconList" )[(int)bombType].GetDrawPos() );
		Assert.Equal( bombType, HUD( player ).GetSelectedBombType() );
	}

	/// <summary>Sinks every ship but the birds, one fire a cell.</summary>
	static void SinkAllShips( Player player )
	{
		foreach( XGridInfo cell in Cells( player, IsShip ) )
		{
			Fire( player, cell );
		}
	}

	[Fact]
	public void ALevelStartsWithItsGridShipsAndBombsPlusRankAndMedalBonus()
	{
		// Rank and medal are set in setup so that their extra bombs are granted when the level is
		// built.
		Player player = StartGame( 1, () => { XGlobal.m_rank = (int)XRANK.PETTY_OFFICER; XGlobal.m_medalAwarded[2] = 1; } );

		Assert.Equal( 6, Support.Game( player ).GridManager.GridNum.x );
		Assert.Equal( new int[] { 2, 1, 1, 0, 0, 0 }, Support.Field<int[]>( HUD( player ), "m_shipCount" ) );
		Assert.Equal( 11, Cells( player, IsShip ).Count );
		Assert.Equal( 14 + 2, HUD( player ).GetBombCount( XBOMB_TYPE.NORMAL ) );
		Assert.Equal( 2 + 1 + 1, HUD( player ).GetBombCount( XBOMB_TYPE.RADAR ) );
		Assert.Equal( 1, HUD( player ).GetBombCount( XBOMB_TYPE.CROSS ) );
		Assert.Equal( XBOMB_TYPE.NORMAL, HUD( player ).GetSelectedBombType() );
		// Starting counts as a game played, but level 0 does not raise the highest level reached.
		Assert.Equal( 1, XGlobal.m_numGamesPlayed[1] );
		Assert.Equal( 0, XGlobal.m_highestLevelReached[1] );
	}

	[Fact]
	public void HitsScoreTheRunningComboMissesResetItAndHiddenBombsAreGiven()
	{
		Player player = StartGame( 1 );
		XGridManager grid = Support.Game( player ).GridManager;
		List<XGridInfo> ships = Cells( player, IsShip );

		Aim( player, ships[0] );
		Support.Run( player, "tap 277 59" );
		// Read before the wait: the hit ship's HUD icon is flashing right after the fire tap.
		Assert.True( Support.Field<float>( Support.Field<XSpriteShipIcon[]>( HUD( player ), "m_shipIconList" )[(int)ships[0].ShipType], "m_flashTime" ) > 0f );
		Support.Run( player, "wait 0.6" );
		Fire( player, ships[1] );
		// Two hits in a row score combo steps 0 and 1 and leave the combo at 2.
		Assert.Equal( XGlobal.ComboBonus( 0 ) + XGlobal.ComboBonus( 1 ), XGlobal.Score );
		Assert.Equal( 2, XGlobal.m_comboCount );

		// A cell with neither ship nor hidden bomb is a clean miss: it resets the combo and gets a
		// flag.
		XGridInfo water = Cells( player, c => (c.ShipType == XSHIP_TYPE.NONE) && (grid.GetHiddenBombType( c ) == XBOMB_TYPE.NONE) )[0];
		Fire( player, water );
		Assert.Equal( 0, XGlobal.m_comboCount );
		Assert.True( water.m_spriteFlagRef.IsShown() );

		// Firing on a hidden LINE_H cell hands that bomb to the player and shows its icon.
		XGridInfo hidden = Cells( player, c => grid.GetHiddenBombType( c ) == XBOMB_TYPE.LINE_H )[0];
		Fire( player, hidden );
		Assert.Equal( 1, HUD( player ).GetBombCount( XBOMB_TYPE.LINE_H ) );
		Assert.True( Support.Field<XSpriteBombIcon[]>( HUD( player ), "m_bombIconList" )[(int)XBOMB_TYPE.LINE_H].IsShown() );

		// The icon picks the bomb, and the target shows the cells it will hit.
		SelectBombIcon( player, XBOMB_TYPE.LINE_H );
		Aim( player, grid.GetGridInfo( 3, 3 ) );
		// LINE_H aimed at (3, 3) highlights the whole row y = 3, and the fire button stays usable.
		Assert.Equal( Cells( player, c => c.m_gridPos.y == 3 ), Cells( player, c => c.Highlighted ) );
		Assert.True( HUD( player ).GetButtonFire().IsEnabled() );
	}

	/// <summary>
	/// Sorted "x,y" names make the comparisons independent of list order.
	/// </summary>
	static string Names( List<XGridInfo> cells )
	{
		List<string> names = cells.ConvertAll( c => c.m_gridPos.x + "," + c.m_gridPos.y );
		names.Sort();
		return string.Join( " ", names );
	}

	[Fact]
	public void EachBombPatternHitsItsCellsOnTheGrid()
	{
		Player player = StartGame( 0 );
		XBombManager bombs = Support.Game( player ).BombManager;
		XGridManager grid = Support.Game( player ).GridManager;
		XGridInfo target = grid.GetGridInfo( 2, 2 );
		XGridInfo corner = grid.GetGridInfo( 0, 0 );

		// World 0 starts 6 x 6, so the lines cover x or y from 0 to 5 and the cross is cut at the
		// corner.
		Assert.Equal( "2,2", Names( bombs.GetBombGridList( XBOMB_TYPE.NORMAL, target, 0 ) ) );
		Assert.Equal( "1,2 2,1 2,2 2,3 3,2", Names( bombs.GetBombGridList( XBOMB_TYPE.CROSS, target, 0 ) ) );
		Assert.Equal( "0,0 0,1 1,0", Names( bombs.GetBombGridList( XBOMB_TYPE.CROSS, corner, 0 ) ) );
		// The last argument picks one of the four 2 x 2 squares holding the target: 0 gives x 1..2
		// and y 1..2, 3 gives x 2..3 and y 2..3, and 2 gives x 1..2 and y 2..3.
		Assert.Equal( "1,1 1,2 2,1 2,2", Names( bombs.GetBombGridList( XBOMB_TYPE.SQUARE, target, 0 ) ) );
		Assert.Equal( "2,2 2,3 3,2 3,3", Names( bombs.GetBombGridList( XBOMB_TYPE.SQUARE, target, 3 ) ) );
		Assert.Equal( "1,2 1,3 2,2 2,3", Names( bombs.GetBombGridList( XBOMB_TYPE.SQUARE, target, 2 ) ) );
		// At the corner every other cell of square 0 is off the grid, leaving only (0, 0).
		Assert.Equal( "0,0", Names( bombs.GetBombGridList( XBOMB_TYPE.SQUARE, corner, 0 ) ) );
		Assert.Equal( "1,1 1,2 1,3 2,1 2,2 2,3 3,1 3,2 3,3", Names( bombs.GetBombGridList( XBOMB_TYPE.BIG, target, 0 ) ) );
		Assert.Equal( "0,2 1,2 2,2 3,2 4,2 5,2", Names( bombs.GetBombGridList( XBOMB_TYPE.LINE_H, target, 0 ) ) );
		Assert.Equal( "2,0 2,1 2,2 2,3 2,4 2,5", Names( bombs.GetBombGridList( XBOMB_TYPE.LINE_V, target, 0 ) ) );

		Fire( player, target );
		// After the target is bombed, AIR picks three distinct cells, none of them the bombed
		// target.
		List<XGridInfo> air = bombs.GetBombGridList( XBOMB_TYPE.AIR, target, 0 );
		Assert.Equal( 3, air.Count );
		Assert.Equal( 3, new HashSet<XGridInfo>( air ).Count );
		Assert.DoesNotContain( target, air );

		// RADAR takes the nearest ship cell still to be bombed.
		XGridInfo ship = Cells( player, c => (c.ShipType != XSHIP_TYPE.NONE) && c.IsAvailableForBomb() )[0];
		Assert.Equal( ship, bombs.GetBombGridList( XBOMB_TYPE.RADAR, ship, 0 )[0] );
		Fire( player, ship );
		// Once it is bombed, RADAR moves to a cell of the same ship type one step away.
		XGridInfo nearest = bombs.GetBombGridList( XBOMB_TYPE.RADAR, ship, 0 )[0];
		Assert.Equal( ship.ShipType, nearest.ShipType );
		Assert.Equal( 1, Math.Abs( nearest.m_gridPos.x - ship.m_gridPos.x ) + Math.Abs( nearest.m_gridPos.y - ship.m_gridPos.y ) );
	}

	[Fact]
	public void ASunkShipIsRevealedOnceCountedAndAOneBombSinkingScoresThePerfectHit()
	{
		Player player = StartGame( 1 );
		// World 1 has two boats; one boat's cells are split from the other's through the ship
		// reference.
		List<XGridInfo> boats = Cells( player, c => c.ShipType == XSHIP_TYPE.BOAT );
		XShip first = boats[0].m_shipRef;
		List<XGridInfo> firstCells = boats.FindAll( c => c.m_shipRef == first );
		List<XGridInfo> secondCells = boats.FindAll( c => c.m_shipRef != first );

		Fire( player, firstCells[0] );
		// One hit leaves the boat hidden and flags the cell.
		Assert.True( first.IsHidden() );
		Assert.True( firstCells[0].m_spriteFlagRef.IsShown() );
		Fire( player, firstCells[1] );
		// The second hit sinks it; after 0.3 s the flags on its cells are gone and the HUD count
		// drops from 2 to 1.
		Assert.False( first.IsHidden() );
		Support.Run( player, "wait 0.3" );
		Assert.False( firstCells[0].m_spriteFlagRef.IsShown() );
		Assert.Equal( 1, Support.Field<int[]>( HUD( player ), "m_shipCount" )[(int)XSHIP_TYPE.BOAT] );
		Assert.Equal( 1, XGlobal.m_numShipsSunkGame );
		Assert.Equal( XGlobal.ComboBonus( 0 ) + XGlobal.ComboBonus( 1 ), XGlobal.Score );

		SelectBombIcon( player, XBOMB_TYPE.CROSS );
		List<XGridInfo> cross = Support.Game( player ).BombManager.GetBombGridList( XBOMB_TYPE.CROSS, secondCells[0], 0 );
		int hits = cross.FindAll( c => c.ShipType != XSHIP_TYPE.NONE ).Count;
		int score = XGlobal.Score;
		Fire( player, secondCells[0] );
		Assert.False( secondCells[0].m_shipRef.IsHidden() );
		Assert.Equal( 2, XGlobal.m_numShipsSunkGame );
		// Each ship cell the cross hits scores at combo step 2, plus one perfect-hit bonus for
		// sinking the boat with one bomb.
		Assert.Equal( score + hits * XGlobal.ComboBonus( 2 ) + XGlobal.PerfectHitBonus( 2 ), XGlobal.Score );
	}

	[Fact]
	public void ALevelClearAddsTheHitRateAndSubmarineBonusesAndCarriesBombsOver()
	{
		Player player = StartGame( 1 );
		XGridManager grid = Support.Game( player ).GridManager;
		// One miss comes first, so the 11 hits score combo steps 0 to 10 and the hit rate is 11 of
		// 12 bombs.
		Fire( player, Cells( player, c => (c.ShipType == XSHIP_TYPE.NONE) && (grid.GetHiddenBombType( c ) == XBOMB_TYPE.NONE) )[0] );
		SinkAllShips( player );

		int expected = XGlobal.BombHitRateBonus( 11 * 100f / 12 ) + XGlobal.SubmarineBonus( 1, 0 );
		for( int combo = 0; combo < 11; combo++ )
		{
			expected += XGlobal.ComboBonus( combo );
		}
		Assert.Equal( expected, XGlobal.Score );

		// Two seconds after the clear, level 1 starts with a 7-wide grid.
		Support.Run( player, "wait 2" );
		Assert.Equal( 1, XGlobal.m_level );
		Assert.Equal( 7, Support.Game( player ).GridManager.GridNum.x );
		// Normal bombs carry over: 14 at the start, 12 used, then 20 added for the new level,
		// giving 22.
		Assert.Equal( 14 - 12 + 20, HUD( player ).GetBombCount( XBOMB_TYPE.NORMAL ) );
		Assert.Equal( 2 + 1 + 2, HUD( player ).GetBombCount( XBOMB_TYPE.RADAR ) );
		Assert.Equal( 1, XGlobal.m_highestLevelReached[1] );
	}

	[Fact]
	public void WinningTheLastLevelRecordsTheGameAndReturnsToTheTitle()
	{
		Player player = StartGame( 0 );
		int tally = 0;
		for( int level = 0; level < 5; level++ )
		{
			XLevelInfo levelInfo = XGlobal.GetLevelInfo( 0, level );
			// The expected count adds the first three ship types once each and type 3 twice, plus
			// 10 on a boss level.
			tally += levelInfo.m_levelShipCount[0] + levelInfo.m_levelShipCount[1] + levelInfo.m_levelShipCount[2] + levelInfo.m_levelShipCount[3] * 2 + (levelInfo.IsBossLevel() ? 10 : 0);
			Assert.Equal( level, XGlobal.m_level );
			SinkAllShips( player );
			Support.Run( player, "wait 0.1" );
			// After the last level only 0.1 s passes, so the checks below run before the title
			// returns.
			if( level < 4 )
			{
				Support.Run( player, "wait 2" );
			}
		}

		Assert.Equal( tally, XGlobal.m_numShipsSunk[0] );
		Assert.Equal( 1, XGlobal.m_numGamesWon[0] );
		Assert.Equal( 1, XGlobal.m_medalAwarded[0] );
		Assert.Equal( 1, XGlobal.m_worldUnlocked[1] );
		Assert.Equal( XGlobal.Score, XGlobal.m_highScore[0] );
		Assert.Equal( (int)XRANK.LEADING_SEAMAN, XGlobal.m_rank );
		// The win is reported to the "RANKING_1" board and written to prefs straight away.
		Assert.Equal( XGlobal.Score, GameCenterBinding.bestScores["RANKING_1"] );
		Assert.Equal( XGlobal.Score, PlayerPrefs.GetInt( "HighScore[0]", 0 ) );
		Assert.Equal( 1, PlayerPrefs.GetInt( "WorldUnlocked[1]", 0 ) );
		Assert.Equal( "Game", player.Scene );
		// The scene stays on Game until a further 2 s have passed.
		Support.Run( player, "wait 2" );
		Assert.Equal( "Title", player.Scene );
	}

	[Fact]
	public void RunningOutOfBombsLosesTheGameAndFlagsTheScoreWhenNotSignedIn()
	{
		// The high score of 5 is set before the start; signedIn is cleared after the start, so the
		// score report fails.
		Player player = StartGame( 0, () => { XGlobal.m_highScore[0] = 5; } );
		GameCenterBinding.signedIn = false;
		List<XGridInfo> water = Cells( player, c => c.ShipType == XSHIP_TYPE.NONE );
		// Water cells are fired in order until every bomb type is used up.
		for( int i = 0; HUD( player ).FindTotalBombCount() > 0; i++ )
		{
			Fire( player, water[i] );
		}
		// The last three were RADAR bombs, which find ships.
		Assert.True( XGlobal.Score > 5 );
		Assert.Equal( 0, XGlobal.m_numGamesWon[0] );
		Assert.Equal( XGlobal.Score, XGlobal.m_highScore[0] );
		// A failed report marks the score to be submitted later and leaves its status WAITING.
		Assert.Equal( 1, XGlobal.m_requireSubmit[0] );
		Assert.Equal( XLeaderboard.SCORE_STATUS.WAITING, XGlobal.Leaderboard.ScoreStatus );
		Assert.Equal( 1, PlayerPrefs.GetInt( "NumGamesPlayed[0]", 0 ) );
		Support.Run( player, "wait 2" );
		Assert.Equal( "Title", player.Scene );
	}

	[Fact]
	public void TheGridShowsMissesAndSunkShipsAndTheMenuButtonEndsTheGameLost()
	{
		Player player = StartGame( 0 );
		XGridInfo water = Cells( player, c => c.ShipType == XSHIP_TYPE.NONE )[0];
		// Takes every cell of the first real ship found.
		List<XGridInfo> ship = Cells( player, c => c.m_shipRef == Cells( player, IsShip )[0].m_shipRef );
		Fire( player, water );
		ship.ForEach( cell => Fire( player, cell ) );

		// Rows are listed top first, under the line "grid:".
		string dump = Support.Run( player, "dump" );
		Assert.DoesNotContain( "MISSIONS", dump );
		string[] lines = dump.Split( '\n' );
		int grid = Array.IndexOf( lines, "grid:" );
		// The row for y sits at line top - y, and each row has two characters before its first
		// cell.
		int top = grid + Support.Game( player ).GridManager.GridNum.y;
		// A miss shows as 'x'; each cell of the sunk ship shows the ship's length as a digit.
		Assert.Equal( 'x', lines[top - water.m_gridPos.y][2 + water.m_gridPos.x] );
		ship.ForEach( cell => Assert.Equal( (char)('0' + ship.Count), lines[top - cell.m_gridPos.y][2 + cell.m_gridPos.x] ) );

		// Back on the title, none of the game's texts are left on the screen.
		string title = Support.Run( player, "tap 600 38", "wait 2.1", "dump" );
		Assert.Equal( "Title", player.Scene );
		// The game's texts are the lines between "screen:" and "grid:" in the earlier dump.
		string[] texts = lines[(Array.IndexOf( lines, "screen:" ) + 1)..grid];
		Assert.NotEmpty( texts );
		Assert.DoesNotContain( texts, text => title.Contains( text ) );
		Assert.Equal( 1, XGlobal.m_numGamesPlayed[0] );
		Assert.Equal( 0, XGlobal.m_numGamesWon[0] );
		// A lost game still counts as played, but no win or medal is recorded.
		Assert.Equal( 0, XGlobal.m_medalAwarded[0] );
		Assert.Equal( 1, PlayerPrefs.GetInt( "NumGamesPlayed[0]", 0 ) );
	}
}
