using UnityEngine;

/// <summary>
/// The title scene's start: sets the game up, plays the title tune, signs in to Game Center and
/// runs the overlay's menus until a world is chosen, then loads the game scene.
/// </summary>
public class XTitleManager : JManager
{
	private XTitleOverlayManager m_overlayManager;

	public XTitleOverlayManager OverlayManager
	{
		get { return m_overlayManager; }
	}

	void Start()
	{
		XGlobal.Initialize();

		AudioManager.MuteSound( !XGlobal.m_bSoundOn );
		AudioManager.MuteMusic( !XGlobal.m_bMusicOn );
		AudioManager.Play( "Music/Title" );

		XGlobal.Leaderboard.DoAuthenticatePlayer();

		m_overlayManager = new XTitleOverlayManager( this );
		m_overlayManager.Create();
		if( XGlobal.DEBUG )
		{
			m_overlayManager.SetState( XTitleOverlayManager.STATE.DEBUG_STATS );
		}
		else
		{
			m_overlayManager.SetState( XTitleOverlayManager.STATE.MAIN_MENU );
		}
	}

	void OnDestroy()
	{
		m_overlayManager.Destroy();
	}

	void Update()
	{
		AudioManager.Update( Time.deltaTime );
		m_overlayManager.Update( Time.deltaTime );

		// The world select ends holding Result WORLD with substate NONE once its slide-out is done.
		if( (m_overlayManager.Result == XTitleOverlayManager.RESULT.WORLD) && (m_overlayManager.SubState == XTitleOverlayManager.SUBSTATE.NONE) )
		{
			Application.LoadLevel( "Game" );
		}
	}
}
