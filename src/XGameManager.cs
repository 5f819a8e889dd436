using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game scene's start: plays the chosen world's levels one after another. The player picks a
/// bomb icon and a target cell, then fires; once the bombs have settled, a grid without ships
/// clears the level and a HUD without bombs loses the game. The game's result is recorded before
/// the title scene is loaded again.
/// </summary>
public class XGameManager : JManager
{
	private enum STATE
	{
		PLAY,
		BOMBING,
		LEVEL_CLEAR,
		GAME_END,
	}

	private const float LEVEL_CLEAR_DURATION = 1.5f;
	private const float GAME_END_DURATION = 2.0f;

	private XHUDManager m_hudManager;
	private XGridManager m_gridManager;
	private XBombManager m_bombManager;
	private XParticleManager m_particleManager;

	private STATE m_state = STATE.PLAY;
	private float m_stateTime = 0f;
	private XGridInfo m_targetGrid = null;
	private int m_targetSubIndex = 0;
	private List<XGridInfo> m_targetGridList = new List<XGridInfo>();

	public XHUDManager HUDManager { get { return m_hudManager; } }
	public XGridManager GridManager { get { return m_gridManager; } }
	public XBombManager BombManager { get { return m_bombManager; } }
	public XParticleManager ParticleManager { get { return m_particleManager; } }

	void Start()
	{
		XGlobal.Initialize();

		AudioManager.MuteSound( !XGlobal.m_bSoundOn );
		AudioManager.MuteMusic( !XGlobal.m_bMusicOn );

		m_hudManager = new XHUDManager( this );
		m_gridManager = new XGridManager( this );
		m_bombManager = new XBombManager( this );
		m_particleManager = new XParticleManager( this );

		XGlobal.ResetGame();
		XGlobal.IncrNumGamesPlayed( XGlobal.m_world );

		m_hudManager.Create();
		// The rank's bonus bombs, and one medal bomb for each medal won, come on top of the first
		// level's supply.
		for( int i = 0; i < (int)XBOMB_TYPE.NUM; i++ )
		{
			m_hudManager.IncreaseBombCount( (XBOMB_TYPE)i, XGlobal.GetBonusBombCount( XGlobal.m_rank, i, true ) );
		}

		StartLevel();
	}

	/// <summary>
	/// Bombs left from the level before are carried over and the level's supply is added.
	/// </summary>
	private void StartLevel()
	{
		XGlobal.ResetLevel();
		m_bombManager.ResetLevel();

		XLevelInfo levelInfo = XGlobal.GetLevelInfo( XGlobal.m_world, XGlobal.m_level );
		m_gridManager.Create( levelInfo );
		m_hudManager.SetupShipIcons();
		for( int i = 0; i < (int)XBOMB_TYPE.NUM; i++ )
		{
			m_hudManager.IncreaseBombCount( (XBOMB_TYPE)i, levelInfo.m_bombSupplyCount[i] );
		}
		m_hudManager.SetupBombIcons( XBOMB_TYPE.NORMAL );

		XGlobal.m_highestLevelReached[XGlobal.m_world] = JTools.MaxI( XGlobal.m_highestLevelReached[XGlobal.m_world], XGlobal.m_level );

		m_hudManager.GetButtonMenu().SetEnabled( true );
		SetTarget( null, 0 );
		SetState( STATE.PLAY );
	}

	private void SetState( STATE state )
	{
		m_state = state;
		m_stateTime = 0f;
	}

	void OnDestroy()
	{
		m_hudManager.Destroy();
		m_gridManager.Destroy();
	}

	void Update()
	{
		float deltaTime = Time.deltaTime;
		m_stateTime += deltaTime;

		AudioManager.Update( deltaTime );
		m_hudManager.Update( deltaTime );
		m_gridManager.Update( deltaTime );
		m_particleManager.Update( deltaTime );

		if( m_state == STATE.PLAY )
		{
			UpdatePlay();
		}
		else if( m_state == STATE.BOMBING )
		{
			// Cells reveal a sunk ship or show the miss flag at the end of their BOMB_CHECK.
			if( !m_gridManager.IsAnyBombCheck() )
			{
				CheckLevelResult();
			}
		}
		else if( m_state == STATE.LEVEL_CLEAR )
		{
			if( m_stateTime >= LEVEL_CLEAR_DURATION )
			{
				m_gridManager.Destroy();
				++XGlobal.m_level;
				StartLevel();
			}
		}
		else if( m_state == STATE.GAME_END )
		{
			if( m_stateTime >= GAME_END_DURATION )
			{
				Application.LoadLevel( "Title" );
			}
		}
	}

	private void UpdatePlay()
	{
		XBOMB_TYPE selectedBombType = m_hudManager.GetSelectedBombType();

		if( m_hudManager.GetButtonMenu().IsClicked() )
		{
			EndGame( false );
		}
		else if( m_hudManager.GetButtonFire().IsClicked() )
		{
			if( (m_targetGrid != null) && (selectedBombType != XBOMB_TYPE.NONE) && (m_hudManager.GetBombCount( selectedBombType ) > 0) )
			{
				m_bombManager.Fire( m_targetGridList );
				m_hudManager.DecreaseBombCount( selectedBombType );
				m_hudManager.RearrangeBombIcons();
				SetTarget( null, 0 );
				SetState( STATE.BOMBING );
			}
		}
		else if( Input.GetMouseButtonDown( 0 ) )
		{
			XBOMB_TYPE bombType = m_hudManager.GetCollidedBombIconTypeAt( TouchPos );
			if( bombType != XBOMB_TYPE.NONE )
			{
				m_hudManager.SelectBombIconType( bombType );
				SetTarget( m_targetGrid, m_targetSubIndex );
			}
			else
			{
				XGridInfo gridInfo = m_gridManager.GetGridInfoAt( TouchPos );
				if( gridInfo != null )
				{
					SetTarget( gridInfo, gridInfo.CheckCollisionSubIndex( TouchPos ) );
				}
			}
		}
	}

	/// <summary>
	/// Marks the cells the selected bomb will hit around the target; a null target clears them and
	/// disables Fire.
	/// </summary>
	private void SetTarget( XGridInfo targetGrid, int subIndex )
	{
		m_targetGrid = targetGrid;
		m_targetSubIndex = subIndex;
		foreach( XGridInfo gridInfo in m_targetGridList )
		{
			gridInfo.Highlighted = false;
		}
		m_targetGridList.Clear();

		XBOMB_TYPE selectedBombType = m_hudManager.GetSelectedBombType();
		if( (targetGrid != null) && (selectedBombType != XBOMB_TYPE.NONE) )
		{
			m_targetGridList = m_bombManager.GetBombGridList( selectedBombType, targetGrid, subIndex );
			foreach( XGridInfo gridInfo in m_targetGridList )
			{
				gridInfo.Highlighted = true;
			}
		}
		m_hudManager.SetHighlightBombIcon( targetGrid != null );
		m_hudManager.GetButtonFire().SetEnabled( targetGrid != null );
	}

	private void CheckLevelResult()
	{
		if( m_hudManager.FindTotalShipCount() == 0 )
		{
			XGlobal.Score += XGlobal.BombHitRateBonus( m_bombManager.NumHitFires * 100f / XGlobal.m_fireCount );
			if( m_bombManager.SubmarineFound )
			{
				XGlobal.Score += XGlobal.SubmarineBonus( XGlobal.m_world, XGlobal.m_level );
			}

			if( XGlobal.m_level < XGlobal.GetWorldInfo( XGlobal.m_world ).GetNumLevel() - 1 )
			{
				SetState( STATE.LEVEL_CLEAR );
			}
			else
			{
				EndGame( true );
			}
		}
		else if( m_hudManager.FindTotalBombCount() == 0 )
		{
			EndGame( false );
		}
		else
		{
			SetState( STATE.PLAY );
		}
	}

	/// <summary>
	/// Records the game, saves it and reports the scores; the title follows after a moment.
	/// </summary>
	private void EndGame( bool bWon )
	{
		int world = XGlobal.m_world;

		XGlobal.IncrNumShipSunk( world, XGlobal.m_numShipsSunkGame );
		if( bWon )
		{
			XGlobal.IncrNumGamesWon( world );
			XGlobal.m_medalAwarded[world] = 1;
			if( world + 1 < XGlobal.NUM_WORLDS )
			{
				XGlobal.m_worldUnlocked[world + 1] = 1;
			}
		}
		if( XGlobal.Score > XGlobal.m_highScore[world] )
		{
			XGlobal.m_highScore[world] = XGlobal.Score;
			XGlobal.m_requireSubmit[world] = 1;
		}
		while( !XGlobal.IsHighestRank( XGlobal.m_rank ) && (XGlobal.TotalShipsSunk() >= XGlobal.GetRankNumShipsRequired( XGlobal.m_rank + 1 )) )
		{
			++XGlobal.m_rank;
		}

		XGlobal.SaveProgress();
		XGlobal.Leaderboard.DoReportScores();

		SetTarget( null, 0 );
		m_hudManager.GetButtonMenu().SetEnabled( false );
		SetState( STATE.GAME_END );
	}
}
