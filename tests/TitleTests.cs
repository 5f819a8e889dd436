/*
 * Drives the title screen through Support's Player with scripted taps, key presses, holds and
 * waits. It then checks the overlay's state and substate, its text and number displays read
 * through private fields, the printed output, XGlobal and PlayerPrefs. Each test starts a fresh
 * install with Support.Start, whose options turn on debug, go offline or refuse sign-in.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
	static XTitleOverlayManager.STATE State( Player player )
	{
		return Support.Overlay( player ).State;
	}

	/// <summary>
	/// Reads the string held by one of the overlay's generic text displays, going through private
	/// fields.
	/// </summary>
	static string GenericText( Player player, int index )
	{
		return Support.Field<string>( Support.Field<JTextDisplay[]>( Support.Overlay( player ), "m_textDispGeneric" )[index], "m_text" );
	}

	[Fact]
	public void MainMenuButtonsReachTheirScreensAndBackReturns()
	{
		Player player = Support.Start();
		Support.Run( player, "wait 1" );
		Assert.Equal( XTitleOverlayManager.STATE.MAIN_MENU, State( player ) );

		string[] taps = { "tap 320 520", "tap 320 360", "tap 120 205", "tap 520 205", "tap 320 170" };
		XTitleOverlayManager.STATE[] states = { XTitleOverlayManager.STATE.PLAY_MENU, XTitleOverlayManager.STATE.STATS, XTitleOverlayManager.STATE.SETTINGS, XTitleOverlayManager.STATE.ABOUT, XTitleOverlayManager.STATE.LEADERBOARD_MENU };
		for( int i = 0; i < taps.Length; i++ )
		{
			Support.Run( player, taps[i], "wait 1" );
			Assert.Equal( states[i], State( player ) );
			// Back is tried both ways: a tap at 80, 80 after even-numbered buttons and Escape
			// after odd ones.
			Support.Run( player, (i % 2 == 0) ? "tap 80 80" : "key Escape", "wait 1" );
			Assert.Equal( XTitleOverlayManager.STATE.MAIN_MENU, State( player ) );
		}

		Assert.Contains( "Quit", Support.Run( player, "key Escape", "wait 1" ) );
		Assert.True( player.Stopped );
	}

	[Fact]
	public void WorldSelectShowsXGlobalAndStartsOnlyAnUnlockedWorld()
	{
		Player player = Support.Start();
		XGlobal.m_highScore[1] = 4321;
		XGlobal.m_worldUnlocked[1] = 1;
		// The values are set before the play menu opens, so its displays show them.
		Support.Run( player, "wait 1", "tap 320 520", "wait 1" );

		JNumberDisplay[] numDisp = Support.Field<JNumberDisplay[]>( Support.Overlay( player ), "m_numDispGeneric" );
		Assert.Equal( 5, Support.Field<int>( numDisp[2], "m_number" ) );
		Assert.Equal( 4321, Support.Field<int>( numDisp[3], "m_number" ) );

		// World 3 is locked.
		Support.Run( player, "tap 320 318", "wait 1" );
		Assert.Equal( XTitleOverlayManager.SUBSTATE.WAIT_0, Support.Overlay( player ).SubState );
		Assert.Equal( "Title", player.Scene );

		// World 1 was unlocked above, so tapping it sets m_world to 1 and loads the Game scene.
		Support.Run( player, "tap 320 509", "wait 1" );
		Assert.Equal( 1, XGlobal.m_world );
		Assert.Equal( "Game", player.Scene );
	}

	[Fact]
	public void SettingsToggleSoundAndMusicAndSaveThemOnLeaving()
	{
		Player player = Support.Start();
		Support.Run( player, "wait 1", "tap 120 205", "wait 1" );

		Support.Run( player, "tap 120 373" );
		Assert.False( XGlobal.m_bSoundOn );
		// The tap that turns sound back on still prints its button sound as muted, so the sound
		// plays before the flag changes.
		Assert.Contains( "Audio play Sound/ButtonDown0 (muted)", Support.Run( player, "wait 0.5", "tap 120 373" ) );
		Assert.True( XGlobal.m_bSoundOn );

		Assert.Contains( "Audio stop Music/Title (muted)", Support.Run( player, "wait 0.5", "tap 320 373", "wait 1" ) );
		Assert.False( XGlobal.m_bMusicOn );
		// Music is off in memory, but PlayerPrefs still holds 1: settings are written only when
		// the screen is left.
		Assert.Equal( 1, PlayerPrefs.GetInt( "MusicOn", 1 ) );
		Assert.Contains( "Audio play Music/Title", Support.Run( player, "tap 320 373" ) );
		Assert.True( XGlobal.m_bMusicOn );

		Support.Run( player, "wait 0.5", "tap 120 373", "wait 0.5", "tap 80 80", "wait 1" );
		Assert.Equal( 0, PlayerPrefs.GetInt( "SoundOn", 1 ) );
		// The defaults passed to GetInt are the opposite of the expected values, so a missing key
		// would fail.
		Assert.Equal( 1, PlayerPrefs.GetInt( "MusicOn", 0 ) );
	}

	[Fact]
	public void ResetNeedsAFiveSecondHoldThenWipesAndSavesProgress()
	{
		Player player = Support.Start();
		XGlobal.m_highScore[0] = 500;
		XGlobal.SaveProgress();
		Support.Run( player, "wait 1", "tap 120 205", "wait 1", "tap 520 373", "wait 1" );
		Assert.Equal( XTitleOverlayManager.STATE.RESET_GAME, State( player ) );

		// A three-second hold falls short of five seconds, so the screen stays on RESET_GAME and
		// the score of 500 survives going back.
		Support.Run( player, "hold 440 361 3", "wait 1" );
		Assert.Equal( XTitleOverlayManager.STATE.RESET_GAME, State( player ) );
		Support.Run( player, "tap 80 80", "wait 1" );
		Assert.Equal( XTitleOverlayManager.STATE.SETTINGS, State( player ) );
		Assert.Equal( 500, XGlobal.m_highScore[0] );

		// A 5.5-second hold clears progress in memory and in PlayerPrefs, where the -1 default
		// catches a missing key, and then shows the deleted message.
		Support.Run( player, "tap 520 373", "wait 1", "hold 440 361 5.5", "wait 1" );
		Assert.Equal( XTitleOverlayManager.STATE.RESET_DONE, State( player ) );
		Assert.Equal( "YOUR PROGRESS HAS BEEN DELETED.", GenericText( player, 0 ) );
		Assert.Equal( 0, XGlobal.m_highScore[0] );
		Assert.Equal( 0, PlayerPrefs.GetInt( "HighScore[0]", -1 ) );
		Support.Run( player, "tap 320 316", "wait 1" );
		Assert.Equal( XTitleOverlayManager.STATE.SETTINGS, State( player ) );
	}

	[Fact]
	public void StatsRowsComeFromXGlobal()
	{
		Player player = Support.Start();
		XGlobal.m_rank = (int)XRANK.PETTY_OFFICER;
		XGlobal.m_numShipsSunk[0] = 30;
		XGlobal.m_numShipsSunk[2] = 5;
		XGlobal.m_numGamesPlayed[1] = 6;
		XGlobal.m_numGamesWon[0] = 1;
		XGlobal.m_numGamesWon[1] = 2;
		XGlobal.m_highScore[2] = 300;
		XGlobal.m_medalAwarded[0] = 1;

		// Each row on the screen: the label, and the value centred 36 pixels under it.
		string screen = Support.Run( player, "wait 1", "tap 320 360", "wait 1", "dump" );
		string[] labels = { "RANK", "NEXT RANK", "SHIPS SUNK", "GAMES PLAYED", "GAMES WON", "TOTAL SCORE", "MEDALS" };
		// Ships sunk is 35, 30 plus 5 summed over worlds. Games won is 3, 1 plus 2. Total score
		// 300 is world 2's only high score, and medals show one of three.
		string[] expected = { "PETTY OFFICER", "85 SHIPS", "35", "6", "3", "300", "1 / 3" };
		for( int i = 0; i < expected.Length; i++ )
		{
			// Row i puts its label at y 760 minus 80 i and its value at 724 minus 80 i. For i = 2
			// that is SHIPS SUNK at 600 and 35 at 564.
			Assert.Contains( string.Format( "  320 {0} {1}\n  320 {2} {3}\n", 760 - 80 * i, labels[i], 724 - 80 * i, expected[i] ), screen );
		}

		XGlobal.m_rank = (int)XRANK.ADMIRAL_OF_THE_FLEET;
		// At the highest rank, the NEXT RANK value in row 1, at 644, shows a dash. Reopening the
		// screen picks up the new rank.
		Assert.Contains( "  320 644 -\n", Support.Run( player, "tap 80 80", "wait 1", "tap 320 360", "wait 1", "dump" ) );
	}

	[Fact]
	public void AboutShowsTheVersionAndOpensTheWebsite()
	{
		Player player = Support.Start();
		Support.Run( player, "wait 1", "tap 520 205", "wait 1" );
		Assert.Equal( "VERSION 1.0.5", GenericText( player, 0 ) );
		Assert.Contains( "OpenURL " + XGlobal.URL_WEBSITE, Support.Run( player, "tap 320 301" ) );
	}

	[Fact]
	public void EachLeaderboardButtonReportsTheScoresAndShowsItsBoard()
	{
		Player player = Support.Start();
		XGlobal.m_highScore[0] = 100;
		// World 0 is flagged, so the first button's report sends its 100 to RANKING_1 and the
		// total to RANKING_0.
		XGlobal.m_requireSubmit[0] = 1;
		Support.Run( player, "wait 1", "tap 320 170", "wait 1" );

		string[] taps = { "tap 320 493", "tap 120 300", "tap 320 300", "tap 520 300" };
		for( int i = 0; i < taps.Length; i++ )
		{
			string output = Support.Run( player, taps[i], "wait 1.5" );
			// Button i opens board RANKING_i, the first being the total board, and each leaves the
			// overlay in LEADERBOARD_MENU.
			Assert.Contains( "Leaderboard RANKING_" + i, output );
			Assert.Equal( XTitleOverlayManager.STATE.LEADERBOARD_MENU, State( player ) );
		}
		Assert.Equal( 100, GameCenterBinding.bestScores["RANKING_1"] );
		Assert.Equal( 100, GameCenterBinding.bestScores["RANKING_0"] );
		Assert.False( XGlobal.RequireScoreSubmit() );
	}

	[Fact]
	public void LeaderboardsAskToSignInWhenNotSignedIn()
	{
		// --no-signin refuses sign-in, so a board button leads to an error state instead of the
		// board.
		Player player = Support.Start( "--no-signin" );
		Support.Run( player, "wait 1", "tap 320 170", "wait 1", "tap 120 300", "wait 1" );
		Assert.Equal( XTitleOverlayManager.STATE.LEADERBOARD_ERROR, State( player ) );
		Assert.Equal( "PLEASE SIGN IN TO GAME CENTER.", GenericText( player, 0 ) );
		Support.Run( player, "tap 80 80", "wait 1" );
		Assert.Equal( XTitleOverlayManager.STATE.LEADERBOARD_MENU, State( player ) );
	}

	[Fact]
	public void DebugStatusShowsNetworkPlayerScoreAndAuthentication()
	{
		Player player = Support.Start( "--debug", "--offline" );
		Support.Run( player, "wait 1" );
		// With --debug the title opens on the debug status screen rather than the main menu.
		Assert.Equal( XTitleOverlayManager.STATE.DEBUG_STATS, State( player ) );
		// The odd generic texts 1, 3, 5 and 7 hold the network, player, score and authentication
		// values.
		Assert.Equal( "OFFLINE", GenericText( player, 1 ) );
		Assert.Equal( "LOGGED IN", GenericText( player, 3 ) );
		Assert.Equal( "- - -", GenericText( player, 5 ) );
		Assert.Equal( "YES", GenericText( player, 7 ) );

		player = Support.Start( "--debug", "--no-signin" );
		Support.Run( player, "wait 1" );
		Assert.Equal( "ONLINE (WIFI)", GenericText( player, 1 ) );
		Assert.Equal( "LOGIN FAILED", GenericText( player, 3 ) );
		Assert.Equal( "NO", GenericText( player, 7 ) );
		// Going back from the debug screen leads to the main menu.
		Support.Run( player, "tap 80 80", "wait 1" );
		Assert.Equal( XTitleOverlayManager.STATE.MAIN_MENU, State( player ) );
	}
}
