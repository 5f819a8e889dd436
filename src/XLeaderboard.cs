/*
 * Tracks Game Center sign-in and score-reporting state for display. Initialize subscribes private
 * handlers to GameCenterManager events once. DoAuthenticatePlayer and DoReportScores call
 * GameCenterBinding and set an in-progress status, and the handlers then move that status to its
 * result. The Get...Msg and Get...Color methods turn the two statuses and the current network
 * reachability into label text and colours. Reporting reads per-world flags in
 * XGlobal.m_requireSubmit, and the finished handler clears them and saves progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class XLeaderboard
{
	public enum PLAYER_STATUS
	{
		NONE,
		LOGGING_IN,
		LOGGED_IN,
		LOGGED_OUT,
		FAILED,
	};
	public enum SCORE_STATUS
	{
		NONE,
		REPORTING,
		WAITING,
		REPORTED,
		FAILED,
		NOTHING,
	};

	/// <summary>
	/// Guards Initialize so the handlers are not added to the static events twice.
	/// </summary>
	private bool m_bInitialized = false;
	private PLAYER_STATUS m_statusPlayer = PLAYER_STATUS.NONE;
	private SCORE_STATUS m_statusScore = SCORE_STATUS.NONE;

	public XLeaderboard()
	{
	}

	public bool LoggedIn
	{
		get { return (m_statusPlayer == PLAYER_STATUS.LOGGED_IN); }
	}
	public PLAYER_STATUS PlayerStatus
	{
		get { return m_statusPlayer; }
	}
	public SCORE_STATUS ScoreStatus
	{
		get { return m_statusScore; }
	}

	public void Initialize()
	{
		if( !m_bInitialized )
		{
			GameCenterManager.loadPlayerDataFailed += loadPlayerDataFailed;
			GameCenterManager.playerDataLoaded += playerDataLoaded;
			
			GameCenterManager.playerAuthenticated += playerAuthenticated;
			GameCenterManager.playerFailedToAuthenticate += playerFailedToAuthenticate;
			GameCenterManager.playerLoggedOut += playerLoggedOut;
			
			GameCenterManager.profilePhotoLoaded += profilePhotoLoaded;
			GameCenterManager.profilePhotoFailed += profilePhotoFailed;
			
			GameCenterManager.loadCategoryTitlesFailed += loadCategoryTitlesFailed;
			GameCenterManager.categoriesLoaded += categoriesLoaded;
			
			GameCenterManager.reportScoreFailed += reportScoreFailed;
			GameCenterManager.reportScoreFinished += reportScoreFinished;
			
			GameCenterManager.retrieveScoresFailed += retrieveScoresFailed;
			GameCenterManager.scoresLoaded += scoresLoaded;
			
			GameCenterManager.retrieveScoresForPlayerIdFailed += retrieveScoresForPlayerIdFailed;
			GameCenterManager.scoresForPlayerIdLoaded += scoresForPlayerIdLoaded;
			
			m_bInitialized = true;
		}
	}

	/// <summary>
	/// Starts sign-in only from NONE. After FAILED or LOGGED_OUT this method does nothing, and the
	/// status then changes only through the event handlers.
	/// </summary>
	public void DoAuthenticatePlayer()
	{
		if( GameCenterBinding.isGameCenterAvailable() && (m_statusPlayer == PLAYER_STATUS.NONE) )
		{
			m_statusPlayer = PLAYER_STATUS.LOGGING_IN;

			GameCenterBinding.authenticateLocalPlayer();
		}
	}
	/// <summary>
	/// When signed in, sets REPORTING and sends one report per world whose flag is set, plus the
	/// total board. Sets WAITING if not signed in, NOTHING if no world needs submitting, and NONE
	/// when Game Center is unavailable.
	/// </summary>
	public void DoReportScores()
	{
		if( GameCenterBinding.isGameCenterAvailable() )
		{
			if( XGlobal.RequireScoreSubmit() )
			{
				if( GameCenterBinding.isPlayerAuthenticated() )
				{
					m_statusScore = SCORE_STATUS.REPORTING;
					
					// The flags are copied first so that reportScoreFinished clearing entries in
					// XGlobal.m_requireSubmit cannot change which boards this pass reports.
					int[] requireSubmit = new int[XGlobal.NUM_WORLDS];
					for( int world = 0; world < XGlobal.NUM_WORLDS; world++ )
					{
						requireSubmit[world] = XGlobal.m_requireSubmit[world];
					}
					for( int world = 0; world < XGlobal.NUM_WORLDS; world++ )
					{
						if( requireSubmit[world] != 0 )
						{
							// The per-world boards are RANKING_1 to RANKING_3, and the total goes
							// to RANKING_0, which is always reported once any submission is
							// required.
							string leaderboardID = "RANKING_" + (world+1).ToString();
							GameCenterBinding.reportScore( XGlobal.m_highScore[world], leaderboardID );
						}
					}
					GameCenterBinding.reportScore( XGlobal.TotalHighScore(), "RANKING_0" );
				}
				else
				{
					m_statusScore = SCORE_STATUS.WAITING;
				}
			}
			else
			{
				m_statusScore = SCORE_STATUS.NOTHING;
			}
		}
		else
		{
			m_statusScore = SCORE_STATUS.NONE;
		}
	}
	public void DoShowLeaderboard()
	{
		if( GameCenterBinding.isGameCenterAvailable() )
		{
			GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
		}
	}
	public void DoShowLeaderboard( string leaderboardID )
	{
		if( GameCenterBinding.isGameCenterAvailable() )
		{
			GameCenterBinding.showLeaderboardWithTimeScopeAndLeaderboard(GameCenterLeaderboardTimeScope.AllTime,leaderboardID);
		}
	}

	public string GetPlayerStatusMsg()
	{
		if( m_statusPlayer == PLAYER_STATUS.LOGGING_IN )
		{
			return "LOGGING IN...";
		}
		else if( m_statusPlayer == PLAYER_STATUS.LOGGED_IN )
		{
			return "LOGGED IN";
		}
		else if( m_statusPlayer == PLAYER_STATUS.LOGGED_OUT )
		{
			return "LOGGED OUT";
		}
		else if( m_statusPlayer == PLAYER_STATUS.FAILED )
		{
			return "LOGIN FAILED";
		}

		return "- - -";
	}
	/// <summary>
	/// LOGGED_OUT and FAILED share red, and NONE falls through to the default yellow.
	/// </summary>
	public Color GetPlayerStatusColor()
	{
		if( m_statusPlayer == PLAYER_STATUS.LOGGING_IN )
		{
			return XGlobal.COLOR_YELLOW;
		}
		else if( m_statusPlayer == PLAYER_STATUS.LOGGED_IN )
		{
			return XGlobal.COLOR_GREEN;
		}
		else if( m_statusPlayer == PLAYER_STATUS.LOGGED_OUT )
		{
			return XGlobal.COLOR_RED;
		}
		else if( m_statusPlayer == PLAYER_STATUS.FAILED )
		{
			return XGlobal.COLOR_RED;
		}

		return XGlobal.COLOR_YELLOW;
	}

	public string GetScoreStatusMsg()
	{
		if( m_statusScore == SCORE_STATUS.REPORTING )
		{
			return "REPORTING...";
		}
		else if( m_statusScore == SCORE_STATUS.WAITING )
		{
			return "WAITING TO REPORT";
		}
		else if( m_statusScore == SCORE_STATUS.REPORTED ) 
		{
			return "REPORT SUCCEEDED";
		}
		else if( m_statusScore == SCORE_STATUS.FAILED ) 
		{
			return "REPORT FAILED";
		}
		else if( m_statusScore == SCORE_STATUS.NOTHING ) 
		{
			return "NOTHING TO REPORT";
		}

		return "- - -";
	}
	/// <summary>
	/// WAITING has no branch and takes the default yellow, the same colour as REPORTING and
	/// NOTHING.
	/// </summary>
	public Color GetScoreStatusColor()
	{
		if( m_statusScore == SCORE_STATUS.REPORTING )
		{
			return XGlobal.COLOR_YELLOW;
		}
		else if( m_statusScore == SCORE_STATUS.REPORTED )
		{
			return XGlobal.COLOR_GREEN;
		}
		else if( m_statusScore == SCORE_STATUS.FAILED )
		{
			return XGlobal.COLOR_RED;
		}
		else if( m_statusScore == SCORE_STATUS.NOTHING ) 
		{
			return XGlobal.COLOR_YELLOW;
		}

		return XGlobal.COLOR_YELLOW;
	}

	/// <summary>
	/// Any reachability other than carrier or local network, NotReachable included, reads as
	/// offline.
	/// </summary>
	public string GetNetworkStatusMsg()
	{
		NetworkReachability networkReachability = Application.internetReachability;
		
		if( networkReachability == NetworkReachability.ReachableViaCarrierDataNetwork )
		{
			return "ONLINE";
		}
		else if( networkReachability == NetworkReachability.ReachableViaLocalAreaNetwork )
		{
			return "ONLINE (WIFI)";
		}
		
		return "OFFLINE";
	}
	public Color GetNetworkStatusColor()
	{
		NetworkReachability networkReachability = Application.internetReachability;
		
		if( networkReachability == NetworkReachability.ReachableViaCarrierDataNetwork )
		{
			return XGlobal.COLOR_GREEN;
		}
		else if( networkReachability == NetworkReachability.ReachableViaLocalAreaNetwork )
		{
			return XGlobal.COLOR_GREEN;
		}
		
		return XGlobal.COLOR_RED;
	}

	private void playerAuthenticated()
	{
		JTools.Log( "playerAuthenticated" );
		
		m_statusPlayer = PLAYER_STATUS.LOGGED_IN;
	}
	/// <summary>
	/// The error text is not kept; only the status changes.
	/// </summary>
	private void playerFailedToAuthenticate(string error)
	{
		JTools.Log( "playerFailedToAuthenticate" );
		
		m_statusPlayer = PLAYER_STATUS.FAILED;
	}
	private void playerLoggedOut()
	{
		JTools.Log( "playerLoggedOut" );
		
		m_statusPlayer = PLAYER_STATUS.LOGGED_OUT;
	}

	/// <summary>
	/// These handlers are subscribed in Initialize but have empty bodies, so those events change no
	/// state here.
	/// </summary>
	private void playerDataLoaded(List<GameCenterPlayer> players)
	{
	}
	private void loadPlayerDataFailed(string error)
	{
	}
	
	private void profilePhotoLoaded(string path)
	{
	}
	private void profilePhotoFailed(string error)
	{
	}
	
	private void categoriesLoaded(List<GameCenterLeaderboard> leaderboards)
	{
	}
	private void loadCategoryTitlesFailed(string error)
	{
	}

	private void scoresLoaded(List<GameCenterScore> scores)
	{
	}
	private void retrieveScoresFailed(string error)
	{
	}

	private void retrieveScoresForPlayerIdFailed(string error)
	{
	}
	private void scoresForPlayerIdLoaded(List<GameCenterScore> scores)
	{
	}

	/// <summary>
	/// Fires once for each board reported, so only the flag of the reported board is reset, and
	/// progress is saved. A failed report earlier in the same round keeps the status FAILED.
	/// </summary>
	private void reportScoreFinished(string category)
	{
		JTools.Log( "reportScoreFinished" );
		
		if( m_statusScore != SCORE_STATUS.FAILED )
		{
			m_statusScore = SCORE_STATUS.REPORTED;
		}
		
		// A report for RANKING_0 matches no world, so it clears no flag and only saves progress.
		for( int world = 0; world < XGlobal.NUM_WORLDS; world++ )
		{
			if( category == "RANKING_" + (world+1).ToString() )
			{
				XGlobal.m_requireSubmit[world] = 0;
			}
		}
		XGlobal.SaveProgress();
	}
	/// <summary>
	/// FAILED stays until the next DoReportScores, because reportScoreFinished never overwrites it.
	/// </summary>
	private void reportScoreFailed(string error)
	{
		JTools.Log( "reportScoreFailed" );
		
		m_statusScore = SCORE_STATUS.FAILED;
	}
}
