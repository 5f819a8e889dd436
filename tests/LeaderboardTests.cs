/*
 * Checks XLeaderboard against the test Game Center binding: sign-in outcomes and platform, which
 * scores a report sends, and how its flags are cleared and saved. It also checks the status
 * messages and colours for player, score and network. SignedIn gives a fresh install, initialised
 * and authenticated on the iPhone platform that Support.Reset sets.
 */
using UnityEngine;
using Xunit;

public class LeaderboardTests
{
	static XLeaderboard SignedIn()
	{
		Support.Reset();
		XGlobal.Initialize();
		XGlobal.Leaderboard.DoAuthenticatePlayer();
		return XGlobal.Leaderboard;
	}

	[Fact]
	public void SignInSucceedsOrFailsOnceAndNeedsGameCenter()
	{
		XLeaderboard leaderboard = SignedIn();
		Assert.True( leaderboard.LoggedIn );
		Assert.Equal( "LOGGED IN", leaderboard.GetPlayerStatusMsg() );
		Assert.Equal( XGlobal.COLOR_GREEN, leaderboard.GetPlayerStatusColor() );

		Support.Reset();
		GameCenterBinding.refuseSignIn = true;
		XGlobal.Initialize();
		XGlobal.Leaderboard.DoAuthenticatePlayer();
		Assert.Equal( XLeaderboard.PLAYER_STATUS.FAILED, XGlobal.Leaderboard.PlayerStatus );
		Assert.Equal( "LOGIN FAILED", XGlobal.Leaderboard.GetPlayerStatusMsg() );
		Assert.Equal( XGlobal.COLOR_RED, XGlobal.Leaderboard.GetPlayerStatusColor() );
		// No second try after a failure.
		GameCenterBinding.refuseSignIn = false;
		XGlobal.Leaderboard.DoAuthenticatePlayer();
		Assert.False( GameCenterBinding.isPlayerAuthenticated() );

		Support.Reset();
		// Off the iPhone platform no sign-in happens: the player status shows the dash
		// placeholder, and a report leaves the score status at NONE.
		Application.platform = RuntimePlatform.Android;
		XGlobal.Initialize();
		XGlobal.Leaderboard.DoAuthenticatePlayer();
		Assert.Equal( "- - -", XGlobal.Leaderboard.GetPlayerStatusMsg() );
		XGlobal.Leaderboard.DoReportScores();
		Assert.Equal( XLeaderboard.SCORE_STATUS.NONE, XGlobal.Leaderboard.ScoreStatus );
	}

	[Fact]
	public void ReportsOnlyTheFlaggedWorldsAndTheTotalThenClearsAndSavesTheFlags()
	{
		XLeaderboard leaderboard = SignedIn();
		XGlobal.m_highScore[0] = 100;
		XGlobal.m_highScore[1] = 200;
		XGlobal.m_highScore[2] = 300;
		XGlobal.m_requireSubmit[1] = 1;
		// World 0 has a score but no flag, so it must not be sent.
		XGlobal.m_requireSubmit[2] = 1;

		leaderboard.DoReportScores();

		// Each world's board is RANKING_ with the world index plus one. RANKING_0 gets the total
		// of all three high scores, 600, which includes unflagged world 0.
		Assert.False( GameCenterBinding.bestScores.ContainsKey( "RANKING_1" ) );
		Assert.Equal( 200, GameCenterBinding.bestScores["RANKING_2"] );
		Assert.Equal( 300, GameCenterBinding.bestScores["RANKING_3"] );
		Assert.Equal( 600, GameCenterBinding.bestScores["RANKING_0"] );
		Assert.False( XGlobal.RequireScoreSubmit() );
		// The -1 default makes a missing key fail, so the 0 shows the cleared flag was written to
		// PlayerPrefs.
		Assert.Equal( 0, PlayerPrefs.GetInt( "RequireSubmit[2]", -1 ) );
		Assert.Equal( "REPORT SUCCEEDED", leaderboard.GetScoreStatusMsg() );
		Assert.Equal( XGlobal.COLOR_GREEN, leaderboard.GetScoreStatusColor() );

		leaderboard.DoReportScores();
		// With every flag cleared, a second report finds nothing to send.
		Assert.Equal( XLeaderboard.SCORE_STATUS.NOTHING, leaderboard.ScoreStatus );
		Assert.Equal( "NOTHING TO REPORT", leaderboard.GetScoreStatusMsg() );
	}

	[Fact]
	public void NotSignedInWaitsAndAFailedReportStaysFlagged()
	{
		Support.Reset();
		GameCenterBinding.refuseSignIn = true;
		XGlobal.Initialize();
		XGlobal.Leaderboard.DoAuthenticatePlayer();
		XGlobal.m_requireSubmit[0] = 1;

		// While signed out, a flagged report waits and sends nothing.
		XGlobal.Leaderboard.DoReportScores();
		Assert.Equal( "WAITING TO REPORT", XGlobal.Leaderboard.GetScoreStatusMsg() );
		Assert.Empty( GameCenterBinding.bestScores );

		// A score sent straight through the binding while signed out fails. The leaderboard shows
		// that failure, and the world 0 flag stays set.
		GameCenterBinding.reportScore( 10, "RANKING_1" );
		Assert.Equal( "REPORT FAILED", XGlobal.Leaderboard.GetScoreStatusMsg() );
		Assert.Equal( XGlobal.COLOR_RED, XGlobal.Leaderboard.GetScoreStatusColor() );
		Assert.True( XGlobal.RequireScoreSubmit() );
	}

	[Fact]
	public void NetworkStatusFollowsReachability()
	{
		XLeaderboard leaderboard = SignedIn();
		Assert.Equal( "ONLINE (WIFI)", leaderboard.GetNetworkStatusMsg() );
		// Reachability is read again on each call, so changing it after sign-in changes the
		// message at once.
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.Equal( "ONLINE", leaderboard.GetNetworkStatusMsg() );
		Assert.Equal( XGlobal.COLOR_GREEN, leaderboard.GetNetworkStatusColor() );
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.Equal( "OFFLINE", leaderboard.GetNetworkStatusMsg() );
		Assert.Equal( XGlobal.COLOR_RED, leaderboard.GetNetworkStatusColor() );
	}
}
