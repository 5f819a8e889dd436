// Stand-in for the Game Center plug-in, which cannot be had here: the names the game calls, a
// sign-in that succeeds unless refuseSignIn is set, and scores kept in memory, best per board.
// No server is reached; the leaderboard screens print what they would show.
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0067

public class GameCenterPlayer
{
}

public class GameCenterLeaderboard
{
}

public class GameCenterScore
{
}

public enum GameCenterLeaderboardTimeScope
{
	Today,
	Week,
	AllTime,
}

//----------------------------------------------------------
public static class GameCenterManager
{
	public static event Action<string> loadPlayerDataFailed;
	public static event Action<List<GameCenterPlayer>> playerDataLoaded;
	public static event Action playerAuthenticated;
	public static event Action<string> playerFailedToAuthenticate;
	public static event Action playerLoggedOut;
	public static event Action<string> profilePhotoLoaded;
	public static event Action<string> profilePhotoFailed;
	public static event Action<string> loadCategoryTitlesFailed;
	public static event Action<List<GameCenterLeaderboard>> categoriesLoaded;
	public static event Action<string> reportScoreFailed;
	public static event Action<string> reportScoreFinished;
	public static event Action<string> retrieveScoresFailed;
	public static event Action<List<GameCenterScore>> scoresLoaded;
	public static event Action<string> retrieveScoresForPlayerIdFailed;
	public static event Action<List<GameCenterScore>> scoresForPlayerIdLoaded;

	internal static void RaisePlayerAuthenticated()
	{
		if( playerAuthenticated != null ) playerAuthenticated();
	}

	internal static void RaisePlayerFailedToAuthenticate( string error )
	{
		if( playerFailedToAuthenticate != null ) playerFailedToAuthenticate( error );
	}

	internal static void RaiseReportScoreFinished( string category )
	{
		if( reportScoreFinished != null ) reportScoreFinished( category );
	}

	internal static void RaiseReportScoreFailed( string error )
	{
		if( reportScoreFailed != null ) reportScoreFailed( error );
	}
}

//----------------------------------------------------------
public static class GameCenterBinding
{
	/// <summary>Setting: when on, sign-in is refused.</summary>
	public static bool refuseSignIn = false;
	public static bool signedIn = false;
	/// <summary>Best reported score per board id.</summary>
	public static Dictionary<string, long> bestScores = new Dictionary<string, long>();

	public static bool isGameCenterAvailable()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}

	public static void authenticateLocalPlayer()
	{
		if( refuseSignIn )
		{
			signedIn = false;
			GameCenterManager.RaisePlayerFailedToAuthenticate( "sign-in refused" );
		}
		else
		{
			signedIn = true;
			GameCenterManager.RaisePlayerAuthenticated();
		}
	}

	public static bool isPlayerAuthenticated()
	{
		return signedIn;
	}

	public static void reportScore( long score, string leaderboardId )
	{
		if( !signedIn )
		{
			GameCenterManager.RaiseReportScoreFailed( "not signed in" );
			return;
		}
		long best;
		if( !bestScores.TryGetValue( leaderboardId, out best ) || (score > best) )
		{
			bestScores[leaderboardId] = score;
		}
		GameCenterManager.RaiseReportScoreFinished( leaderboardId );
	}

	public static void showLeaderboardWithTimeScope( GameCenterLeaderboardTimeScope timeScope )
	{
		// The time scope is only printed: only one best score is kept per board, so the same
		// scores are listed for every scope.
		foreach( KeyValuePair<string, long> pair in bestScores )
		{
			Console.WriteLine( "Leaderboard " + pair.Key + " " + timeScope + ": " + pair.Value );
		}
	}

	public static void showLeaderboardWithTimeScopeAndLeaderboard( GameCenterLeaderboardTimeScope timeScope, string leaderboardId )
	{
		long best;
		Console.WriteLine( "Leaderboard " + leaderboardId + " " + timeScope + ": " + (bestScores.TryGetValue( leaderboardId, out best ) ? best.ToString() : "no score") );
	}
}
