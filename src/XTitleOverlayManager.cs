/*
 * Runs the title screen's overlay menus as a two-level state machine: an outer STATE picks which
 * screen is shown (main menu, world select, settings, stats, about, leaderboards, reset flow,
 * debug status), and a SUBSTATE drives that screen's slide-in, input wait and slide-out. Create
 * finds four sprite-manager layers, hides them and builds every widget once. After that the owner
 * calls Update each frame, which advances both timers and hands off to the current state's update
 * handler. SetState runs the old state's exit handler, then the new state's enter handler, and
 * each enter handler starts the FADEIN_0 → WAIT_0 → FADEOUT_0 cycle. The choice made on each
 * screen lands in m_result, which decides the next state at the end of the fade-out and is
 * readable through Result. Generic text and number displays form a shared pool that several
 * screens fill in turn, so exit handlers reset that pool before the next screen uses it.
 */
using UnityEngine;

public class XTitleOverlayManager
{
	/// <summary>
	/// Choices a screen can record in m_result during WAIT_0. The FADEOUT_0 branch of the same
	/// screen reads it to pick the next state. NONE means nothing has been chosen yet.
	/// </summary>
	public enum RESULT
	{
		NONE = 0,
		OK,
		CANCEL,
		NEXT,
		BACK,
		SETTINGS,
		ABOUT,
		SOUND,
		MUSIC,
		RESET,
		PLAY,
		STATS,
		WORLD,
		RANKING,
		QUIT
	};
	
	/// <summary>
	/// Screens of the overlay. NONE is the default before the first SetState, and none of the three
	/// dispatchers has a handler for it, so the class does nothing until a real state is set.
	/// </summary>
	public enum STATE
	{
		NONE = 0,
		MAIN_MENU,
		PLAY_MENU,
		SETTINGS,
		STATS,
		ABOUT,
		LEADERBOARD_MENU,
		LEADERBOARD_LOAD,
		LEADERBOARD_ERROR,
		RESET_GAME,
		RESET_DONE,
		DEBUG_STATS
	};
	
	/// <summary>
	/// Phase within a screen. Every state here begins at FADEIN_0, moves to WAIT_0 when the slide
	/// finishes, and enters FADEOUT_0 once a choice is made. NONE is set by SetState before the
	/// enter handler runs.
	/// </summary>
	public enum SUBSTATE
	{
		NONE = 0,
		FADEIN_0,
		WAIT_0,
		FADEOUT_0,
		FADEIN_1,
		WAIT_1,
		FADEOUT_1
	};
	
	/// <summary>
	/// Length of the slide-in and slide-out in seconds. The update handlers divide m_subStateTime
	/// by these values to get a progress value t, and a phase ends once t reaches 1.0.
	/// </summary>
	private const float FADEIN_DURATION  = 0.3f;
	private const float FADEOUT_DURATION = 0.3f;
	
	/// <summary>
	/// Peak opacity of the dimming panel. Fade-in ramps its alpha from 0 to this value, and
	/// fade-out ramps it back from this value to 0.
	/// </summary>
	private const float FADE_ALPHA = 0.8f;
	
	/// <summary>
	/// Size of the shared text pool. DebugStats fills all 8 slots, and the world select uses slots
	/// 0 to 2*NUM_WORLDS-1.
	/// </summary>
	private const int MAX_TEXTDISP_GENERIC  = 8;
	/// <summary>
	/// Size of the shared number pool. The world select uses two number slots per world, which is
	/// why 6 caps NUM_WORLDS at 3.
	/// </summary>
	private const int MAX_NUMBERDISP_GENERIC  = 6;
	
	/// <summary>
	/// Vertical gap that puts each round button's label below the button. BuildSprites applies it
	/// as a negative Y offset on every label.
	/// </summary>
	private const float ROUNDBUTTONTEXT_OFFSET = 90.0f;
	
	/// <summary>
	/// Current screen. Only SetState writes it, and the three dispatchers read it through the State
	/// property.
	/// </summary>
	private XTitleOverlayManager.STATE m_state;
	/// <summary>
	/// Seconds since the last SetState. Update advances it, and SetState sets it back to zero.
	/// </summary>
	private float m_stateTime;
	/// <summary>
	/// Current phase. Only SetSubState writes it, so the phase timer and the change flag stay in
	/// step with it.
	/// </summary>
	private XTitleOverlayManager.SUBSTATE m_subState;
	/// <summary>
	/// Seconds since the last SetSubState. It is the numerator of every fade progress value t and
	/// also times the short wait in LEADERBOARD_LOAD.
	/// </summary>
	private float m_subStateTime;
	
	/// <summary>
	/// True only during the Update call in which a SetSubState happened, because Update clears it
	/// before running the state handler.
	/// </summary>
	private bool m_bSubStateChangeFlag;
	
	/// <summary>
	/// The choice recorded on the current screen. Most enter handlers clear it to NONE so that a
	/// choice left over from the previous screen cannot start a fade-out.
	/// </summary>
	private XTitleOverlayManager.RESULT m_result;
	/// <summary>
	/// Index 0 to 3 of the leaderboard button pressed on LEADERBOARD_MENU. LEADERBOARD_LOAD turns
	/// it into an id string.
	/// </summary>
	private int m_rankingType;
	
	private XTitleManager m_titleManager;
	
	/// <summary>
	/// One full-screen panel shared by all screens. Each enter handler rescales and moves it
	/// vertically, the fade phases drive its alpha, and most update handlers take its position as
	/// the base for their layout.
	/// </summary>
	private JSprite m_spriteFade;
	
	private XSpriteButtonPlay m_buttonPlay;
	private XSpriteButtonStats m_buttonStats;
	private XSpriteRoundButton m_buttonOK;
	private XSpriteRoundButton m_buttonCancel;
	private XSpriteRoundButton m_buttonNext;
	private XSpriteRoundButton m_buttonBack;
	private XSpriteRoundButton m_buttonRanking;
	private XSpriteRoundButton m_buttonSettings;
	private XSpriteRoundButton m_buttonAbout;
	private XSpriteToggleButton m_buttonSound;
	private XSpriteToggleButton m_buttonMusic;
	private XSpriteRoundButton m_buttonReset;
	/// <summary>
	/// Confirm button of the reset screen. It works by being held down rather than clicked, and the
	/// hold time feeds the progress bar.
	/// </summary>
	private XSpriteRoundButton m_buttonReset2;
	private XSpriteRoundButton m_buttonWebsite;
	
	/// <summary>
	/// One selectable button per world on the world-select screen. Its enabled flag comes from the
	/// world's unlock state on entry.
	/// </summary>
	private JSpriteButton[] m_buttonWorldList = new JSpriteButton[XGlobal.NUM_WORLDS];
	
	private XSpriteButtonText m_buttonTextRanking;
	private XSpriteButtonText m_buttonTextSettings;
	private XSpriteButtonText m_buttonTextAbout;
	private XSpriteButtonText m_buttonTextSound;
	private XSpriteButtonText m_buttonTextMusic;
	private XSpriteButtonText m_buttonTextReset;
	private XSpriteButtonText m_buttonTextWebsite;
	
	private JSprite m_spriteTextSettings;
	private JSprite m_spriteTextStats;
	private JSprite m_spriteTextReset;
	private JSprite m_spriteTextSelect;
	private JSprite m_spriteTextAbout;
	private JSprite m_spriteTextLeaderboard;
	private JSprite m_spriteTextLeaderboards;
	
	/// <summary>
	/// Medal and lock markers drawn next to or over each world button, sized to match
	/// m_buttonWorldList.
	/// </summary>
	private JSprite[] m_spriteMedalList = new JSprite[XGlobal.NUM_WORLDS];
	private JSprite[] m_spriteLockList = new JSprite[XGlobal.NUM_WORLDS];
	
	/// <summary>
	/// The four buttons on the leaderboard menu, each with its own label. The pressed index becomes
	/// m_rankingType.
	/// </summary>
	private XSpriteRoundButton[] m_buttonRankingList = new XSpriteRoundButton[4];
	private XSpriteButtonText[] m_buttonTextRankingList = new XSpriteButtonText[4];
	
	private JSprite m_screenAbout;
	
	private XStatsScreen m_screenStats;
	
	/// <summary>
	/// Pooled displays shared by several screens. Slot contents, colour, alignment and offsets set
	/// by one screen stay in place until ResetAllTextDispGeneric clears them, so each screen that
	/// uses the pool calls that reset in its exit handler.
	/// </summary>
	private JTextDisplay[] m_textDispGeneric = new JTextDisplay[MAX_TEXTDISP_GENERIC];
	private JNumberDisplay[] m_numDispGeneric = new JNumberDisplay[MAX_NUMBERDISP_GENERIC];
	
	private XSpriteProgressBar m_spriteProgressBar;
	
	/// <summary>
	/// Scene objects whose renderers are switched on only while a screen that needs them is active.
	/// Create hides all four at start-up.
	/// </summary>
	private GameObject m_layerStopSignRef;
	private GameObject m_layerProgressBarRef;
	private GameObject m_layerOverlayAbout;
	private GameObject m_layerOverlayFade;
	
	/// <summary>
	/// Only keeps the owner. The owner supplies screen size and audio, and it is passed to every
	/// widget as it is built. Create must run before Update or SetState, since both use the
	/// widgets.
	/// </summary>
	public XTitleOverlayManager( XTitleManager titleManager )
	{
		m_titleManager = titleManager;
	}
	
	public XTitleOverlayManager.STATE State { get { return( m_state ); } }
	public XTitleOverlayManager.SUBSTATE SubState { get{ return( m_subState ); } }
	/// <summary>
	/// Lets the owner detect a phase change in the same frame it happened, for example the move to
	/// NONE when a world is picked.
	/// </summary>
	public bool SubStateChangeFlag { get{ return( m_bSubStateChangeFlag ); } }
	
	/// <summary>
	/// The last choice on the current screen. After a world is picked it stays WORLD while the
	/// overlay sits in PLAY_MENU with SubState NONE.
	/// </summary>
	public XTitleOverlayManager.RESULT Result { get{ return( m_result ); } }
	
	/// <summary>
	/// Looks up the four layer objects by name and hides their renderers. If any name is missing
	/// from the scene, Find returns null and the renderer access that follows fails.
	/// </summary>
	public void Create()
	{
		m_layerStopSignRef = GameObject.Find( "SpriteManager_StopSign" );
		m_layerStopSignRef.renderer.enabled = false;
		
		m_layerProgressBarRef = GameObject.Find( "SpriteManager_ProgressBar" );
		m_layerProgressBarRef.renderer.enabled = false;
		
		m_layerOverlayAbout = GameObject.Find( "SpriteManager_OverlayAbout" );
		m_layerOverlayAbout.renderer.enabled = false;
		
		m_layerOverlayFade = GameObject.Find( "SpriteManager_OverlayFade" );
		m_layerOverlayFade.renderer.enabled = false;
		
		// Builds the widgets after the layers are found, so all of them start hidden and stay off
		// screen until a state update handler shows them.
		BuildSprites();
	}
	
	/// <summary>
	/// Releases every widget that BuildSprites made and nulls its field. It assumes Create has run;
	/// on an instance that was never created the first Destroy call hits a null field.
	/// </summary>
	public void Destroy()
	{
		m_spriteFade.Destroy();
		m_spriteFade = null;
		
		m_buttonPlay.Destroy();
		m_buttonPlay = null;
		
		m_buttonStats.Destroy();
		m_buttonStats = null;
		
		m_buttonOK.Destroy();
		m_buttonOK = null;
		
		m_buttonCancel.Destroy();
		m_buttonCancel = null;
		
		m_buttonNext.Destroy();
		m_buttonNext = null;
		
		m_buttonBack.Destroy();
		m_buttonBack = null;
		
		m_buttonRanking.Destroy();
		m_buttonRanking = null;
		
		m_buttonSettings.Destroy();
		m_buttonSettings = null;
		
		m_buttonAbout.Destroy();
		m_buttonAbout = null;
		
		m_buttonSound.Destroy();
		m_buttonSound = null;
		
		m_buttonMusic.Destroy();
		m_buttonMusic = null;
		
		m_buttonReset.Destroy();
		m_buttonReset = null;
		
		m_buttonReset2.Destroy();
		m_buttonReset2 = null;
		
		m_buttonWebsite.Destroy();
		m_buttonWebsite = null;
		
		m_buttonTextRanking.Destroy();
		m_buttonTextRanking = null;
		
		m_buttonTextSettings.Destroy();
		m_buttonTextSettings = null;
		
		m_buttonTextAbout.Destroy();
		m_buttonTextAbout = null;
		
		m_buttonTextSound.Destroy();
		m_buttonTextSound = null;
		
		m_buttonTextMusic.Destroy();
		m_buttonTextMusic = null;
		
		m_buttonTextReset.Destroy();
		m_buttonTextReset = null;
		
		m_buttonTextWebsite.Destroy();
		m_buttonTextWebsite = null;
		
		m_spriteTextSettings.Destroy();
		m_spriteTextSettings = null;
		
		m_spriteTextStats.Destroy();
		m_spriteTextStats = null;
		
		m_spriteTextReset.Destroy();
		m_spriteTextReset = null;
		
		m_spriteTextSelect.Destroy();
		m_spriteTextSelect = null;
		
		m_spriteTextAbout.Destroy();
		m_spriteTextAbout = null;
		
		m_spriteTextLeaderboard.Destroy();
		m_spriteTextLeaderboard = null;
		
		m_spriteTextLeaderboards.Destroy();
		m_spriteTextLeaderboards = null;
		
		m_screenAbout.Destroy();
		m_screenAbout = null;
		
		m_screenStats.Destroy();
		m_screenStats = null;
		
		m_spriteProgressBar.Destroy();
		m_spriteProgressBar = null;
		
		// The per-world arrays are walked with NUM_WORLDS and the ranking arrays with 4, the same
		// bounds BuildSprites used to fill them.
		for ( int i=0; i<XGlobal.NUM_WORLDS; i++ )
		{
			m_buttonWorldList[i].Destroy();
			m_buttonWorldList[i] = null;
		}
		
		for ( int i=0; i<XGlobal.NUM_WORLDS; i++ )
		{
			m_spriteMedalList[i].Destroy();
			m_spriteMedalList[i] = null;
		}
		
		for ( int i=0; i<XGlobal.NUM_WORLDS; i++ )
		{
			m_spriteLockList[i].Destroy();
			m_spriteLockList[i] = null;
		}
		
		for ( int i=0; i<4; i++ )
		{
			m_buttonRankingList[i].Destroy();
			m_buttonRankingList[i] = null;
			
			m_buttonTextRankingList[i].Destroy();
			m_buttonTextRankingList[i] = null;
		}
		
		for ( int i=0; i<MAX_TEXTDISP_GENERIC; i++ )
		{
			m_textDispGeneric[i].Destroy();
			m_textDispGeneric[i] = null;
		}
		
		for ( int i=0; i<MAX_NUMBERDISP_GENERIC; i++ )
		{
			m_numDispGeneric[i].Destroy();
			m_numDispGeneric[i] = null;
		}
		
		// Only the references are dropped here. The layer objects themselves belong to the scene
		// and are not destroyed.
		m_layerStopSignRef = null;
		m_layerProgressBarRef = null;
		m_layerOverlayAbout = null;
		m_layerOverlayFade = null;
	}
	
	/// <summary>
	/// Per-frame entry point. The order matters: clear the change flag, advance both timers, update
	/// the fade panel, then run the current state's handler, which may move the phase or the
	/// screen.
	/// </summary>
	public void Update( float deltaTime )
	{
		// Cleared before the handler runs so that a SetSubState inside this frame's handler is the
		// only thing that can leave it true.
		m_bSubStateChangeFlag = false;
		
		m_stateTime += deltaTime;
		m_subStateTime += deltaTime;
		
		// The fade panel updates before the handler, so its alpha and position changes made by the
		// handler take effect on the next Update.
		m_spriteFade.Update( deltaTime );
		
		StateUpdate( deltaTime );
	}
	
	/// <summary>
	/// Switches screens. The exit handler runs first, while m_state still holds the old screen, so
	/// it hides the old screen's widgets and layers. Only then is the new state stored and its
	/// enter handler run.
	/// </summary>
	public void SetState( XTitleOverlayManager.STATE newState )
	{
		// Must come before m_state is assigned, because StateExit chooses its handler from the
		// current State. Swapping the order would run the new screen's exit instead of the old
		// one's.
		StateExit();
		
		m_state = newState;
		m_stateTime = 0.0f;
		
		// Sets the phase back to NONE with a zero timer. Every enter handler then sets FADEIN_0,
		// so the new screen's fade starts with a zero timer.
		SetSubState( XTitleOverlayManager.SUBSTATE.NONE );
		
		StateEnter();
	}
	
	/// <summary>
	/// Calls the enter handler that matches State. An if-chain stands in for a switch, and NONE
	/// falls through with no handler.
	/// </summary>
	private void StateEnter()
	{
		if ( State == XTitleOverlayManager.STATE.MAIN_MENU )
			StateEnter_MainMenu();
		else if ( State == XTitleOverlayManager.STATE.PLAY_MENU )
			StateEnter_PlayMenu();
		else if ( State == XTitleOverlayManager.STATE.SETTINGS )
			StateEnter_Settings();
		else if ( State == XTitleOverlayManager.STATE.STATS )
			StateEnter_Stats();
		else if ( State == XTitleOverlayManager.STATE.ABOUT )
			StateEnter_About();
		else if ( State == XTitleOverlayManager.STATE.LEADERBOARD_MENU )
			StateEnter_LeaderboardMenu();
		else if ( State == XTitleOverlayManager.STATE.LEADERBOARD_LOAD )
			StateEnter_LeaderboardLoad();
		else if ( State == XTitleOverlayManager.STATE.LEADERBOARD_ERROR )
			StateEnter_LeaderboardError();
		else if ( State == XTitleOverlayManager.STATE.RESET_GAME )
			StateEnter_ResetGame();
		else if ( State == XTitleOverlayManager.STATE.RESET_DONE )
			StateEnter_ResetDone();
		else if ( State == XTitleOverlayManager.STATE.DEBUG_STATS )
			StateEnter_DebugStats();
	}
	
	/// <summary>
	/// Calls the exit handler of the screen that is being left. SetState calls it before changing
	/// m_state.
	/// </summary>
	private void StateExit()
	{
		if ( State == XTitleOverlayManager.STATE.MAIN_MENU )
			StateExit_MainMenu();
		else if ( State == XTitleOverlayManager.STATE.PLAY_MENU )
			StateExit_PlayMenu();
		else if ( State == XTitleOverlayManager.STATE.SETTINGS )
			StateExit_Settings();
		else if ( State == XTitleOverlayManager.STATE.STATS )
			StateExit_Stats();
		else if ( State == XTitleOverlayManager.STATE.ABOUT )
			StateExit_About();
		else if ( State == XTitleOverlayManager.STATE.LEADERBOARD_MENU )
			StateExit_LeaderboardMenu();
		else if ( State == XTitleOverlayManager.STATE.LEADERBOARD_LOAD )
			StateExit_LeaderboardLoad();
		else if ( State == XTitleOverlayManager.STATE.LEADERBOARD_ERROR )
			StateExit_LeaderboardError();
		else if ( State == XTitleOverlayManager.STATE.RESET_GAME )
			StateExit_ResetGame();
		else if ( State == XTitleOverlayManager.STATE.RESET_DONE )
			StateExit_ResetDone();
		else if ( State == XTitleOverlayManager.STATE.DEBUG_STATS )
			StateExit_DebugStats();
	}
	
	/// <summary>
	/// Calls the per-frame handler of the current screen. Update calls it after the timers have
	/// been advanced.
	/// </summary>
	private void StateUpdate( float deltaTime )
	{
		if ( State == XTitleOverlayManager.STATE.MAIN_MENU )
			StateUpdate_MainMenu( deltaTime );
		else if ( State == XTitleOverlayManager.STATE.PLAY_MENU )
			StateUpdate_PlayMenu( deltaTime );
		else if ( State == XTitleOverlayManager.STATE.SETTINGS )
			StateUpdate_Settings( deltaTime );
		else if ( State == XTitleOverlayManager.STATE.STATS )
			StateUpdate_Stats( deltaTime );
		else if ( State == XTitleOverlayManager.STATE.ABOUT )
			StateUpdate_About( deltaTime );
		else if ( State == XTitleOverlayManager.STATE.LEADERBOARD_MENU )
			StateUpdate_LeaderboardMenu( deltaTime );
		else if ( State == XTitleOverlayManager.STATE.LEADERBOARD_LOAD )
			StateUpdate_LeaderboardLoad( deltaTime );
		else if ( State == XTitleOverlayManager.STATE.LEADERBOARD_ERROR )
			StateUpdate_LeaderboardError( deltaTime );
		else if ( State == XTitleOverlayManager.STATE.RESET_GAME )
			StateUpdate_ResetGame( deltaTime );
		else if ( State == XTitleOverlayManager.STATE.RESET_DONE )
			StateUpdate_ResetDone( deltaTime );
		else if ( State == XTitleOverlayManager.STATE.DEBUG_STATS )
			StateUpdate_DebugStats( deltaTime );
	}
	
	/// <summary>
	/// Only clears the choice and starts the fade-in. Unlike the other screens, the main menu does
	/// not use the dimming panel.
	/// </summary>
	private void StateEnter_MainMenu()
	{
		m_result = XTitleOverlayManager.RESULT.NONE;
		
		SetSubState( XTitleOverlayManager.SUBSTATE.FADEIN_0 );
	}
	
	/// <summary>
	/// Hides every main-menu button and label, including the ranking ones even when they were never
	/// shown, so the next screen starts clean.
	/// </summary>
	private void StateExit_MainMenu()
	{
		m_buttonPlay.Show( false );
		m_buttonStats.Show( false );
		m_buttonSettings.Show( false );
		m_buttonRanking.Show( false );
		m_buttonAbout.Show( false );
		
		m_buttonTextSettings.Show( false );
		m_buttonTextRanking.Show( false );
		m_buttonTextAbout.Show( false );
	}
	
	/// <summary>
	/// Lays out and shows the main menu every frame, offset by a horizontal slide, then handles the
	/// phase. Buttons are clicked in WAIT_0, and the FADEOUT_0 branch turns the recorded choice
	/// into the next screen.
	/// </summary>
	private void StateUpdate_MainMenu( float deltaTime )
	{
		Vector2 menuoffset = Vector2.zero;
		float t = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// Progress of the slide-in. For example, 0.15 s into FADEIN_0 gives t = 0.15 / 0.3 =
			// 0.5.
			t = m_subStateTime / FADEIN_DURATION;
			
			Vector2 v = m_titleManager.ScreenSize;
			// Slides the menu in from one screen width to the right towards x = 0, using a power-2
			// curve from JTools. At t = 1 the offset is 0.
			menuoffset.x = JTools.InterpolatePowerInv( v.x, 0.0f, 2, t );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			t = m_subStateTime / FADEOUT_DURATION;
			// Slides the menu out to the left, from 0 to minus one screen width.
			menuoffset.x = JTools.InterpolatePower( 0.0f, -m_titleManager.ScreenSize.x, 2, t );
		}
		
		// Every button is placed at the slide offset, then shifted to its fixed spot. The play
		// button ends at y +40 and the stats button at y -120.
		m_buttonPlay.SetPos( menuoffset );
		m_buttonPlay.ShiftPosY( 40.0f );
		m_buttonPlay.Show( true );
		m_buttonPlay.Update( deltaTime );
		
		m_buttonStats.SetPos( menuoffset );
		m_buttonStats.ShiftPosY( -120.0f );
		m_buttonStats.Show( true );
		m_buttonStats.Update( deltaTime );
		
		// The ranking button and its label exist only when XGlobal.m_bShowRanking is set. The
		// settings and about positions below change with the same flag.
		if ( XGlobal.m_bShowRanking == true )
		{
			m_buttonRanking.SetPos( menuoffset );
			m_buttonRanking.ShiftPos( 0.0f, -310.0f );
			m_buttonRanking.Show( true );
			m_buttonRanking.Update( deltaTime );
			
			// The label copies the button's position after the button has been shifted. Its own
			// -90 Y offset from BuildSprites then puts it below the button, so the button must be
			// placed first.
			m_buttonTextRanking.SetPos( m_buttonRanking.GetPos() );
			m_buttonTextRanking.Show( true );
			m_buttonTextRanking.Update( deltaTime );
		}
		
		m_buttonSettings.SetPos( menuoffset );
		// With ranking shown, three round buttons sit at x -200, 0 and 200. Without it, settings
		// and about sit closer together at x ±120 and y -300.
		if ( XGlobal.m_bShowRanking == true )
			m_buttonSettings.ShiftPos( -200.0f, -275.0f );
		else
			m_buttonSettings.ShiftPos( -120.0f, -300.0f );
		m_buttonSettings.Show( true );
		m_buttonSettings.Update( deltaTime );
		
		m_buttonTextSettings.SetPos( m_buttonSettings.GetPos() );
		m_buttonTextSettings.Show( true );
		m_buttonTextSettings.Update( deltaTime );
		
		m_buttonAbout.SetPos( menuoffset );
		if ( XGlobal.m_bShowRanking == true )
			m_buttonAbout.ShiftPos( 200.0f, -275.0f );
		else
			m_buttonAbout.ShiftPos( 120.0f, -300.0f );
		m_buttonAbout.Show( true );
		m_buttonAbout.Update( deltaTime );
		
		m_buttonTextAbout.SetPos( m_buttonAbout.GetPos() );
		m_buttonTextAbout.Show( true );
		m_buttonTextAbout.Update( deltaTime );
		
		// Phase handling runs after drawing, so the frame in which t reaches 1.0 still draws the
		// widgets at the end of their slide.
		if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEIN_0 )
		{
			if ( t >= 1.0f )
				SetSubState( XTitleOverlayManager.SUBSTATE.WAIT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.WAIT_0 )
		{
			// Only one choice is taken per frame, in this order of priority: play, stats,
			// settings, about, ranking, then Escape.
			if ( m_buttonPlay.IsClicked() == true )
				m_result = XTitleOverlayManager.RESULT.PLAY;
			else if ( m_buttonStats.IsClicked() == true )
				m_result = XTitleOverlayManager.RESULT.STATS;
			else if ( m_buttonSettings.IsClicked() == true )
				m_result = XTitleOverlayManager.RESULT.SETTINGS;
			else if ( m_buttonAbout.IsClicked() == true )
				m_result = XTitleOverlayManager.RESULT.ABOUT;
			else if ( m_buttonRanking.IsClicked() == true )
				m_result = XTitleOverlayManager.RESULT.RANKING;
			else if ( Input.GetKeyDown(KeyCode.Escape) == true )
				m_result = XTitleOverlayManager.RESULT.QUIT;
				
			// Any recorded choice starts the slide-out. The choice stays in m_result until the
			// fade-out ends.
			if ( m_result != RESULT.NONE )
				SetSubState( XTitleOverlayManager.SUBSTATE.FADEOUT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEOUT_0 )
		{
			if ( t >= 1.0f )
			{
				// Maps the choice to the next screen once the slide-out is complete. PLAY and any
				// other result not named here go to the world-select screen.
				if ( m_result == XTitleOverlayManager.RESULT.SETTINGS )
					SetState( XTitleOverlayManager.STATE.SETTINGS );
				else if ( m_result == XTitleOverlayManager.RESULT.STATS )
					SetState( XTitleOverlayManager.STATE.STATS );
				else if ( m_result == XTitleOverlayManager.RESULT.ABOUT )
					SetState( XTitleOverlayManager.STATE.ABOUT );
				else if ( m_result == XTitleOverlayManager.RESULT.RANKING )
					SetState( XTitleOverlayManager.STATE.LEADERBOARD_MENU );
				else if ( m_result == XTitleOverlayManager.RESULT.QUIT )
				{
					// QUIT makes no SetState call, so the overlay stays in FADEOUT_0 with t ≥ 1
					// and keeps reaching this branch on later frames for as long as the process
					// runs.
					JTools.Log( "QUIT" );
					
					Application.Quit();
				}
				else
					SetState( XTitleOverlayManager.STATE.PLAY_MENU );
			}
		}
	}
	
	/// <summary>
	/// Fills the world-select rows, decides which worlds can be clicked, and sets the dimming panel
	/// to 0.74 of screen height, raised 36 units, at alpha 0 before the fade-in.
	/// </summary>
	private void StateEnter_PlayMenu()
	{
		m_result = XTitleOverlayManager.RESULT.NONE;
		
		// Each world uses two generic slots: j = 2i for the mission count and k = 2i + 1 for the
		// high score. With 6 number displays and 8 text displays, this only stays in range while
		// NUM_WORLDS is 3 or less.
		for ( int i=0; i<XGlobal.NUM_WORLDS; i++ )
		{
			int j = i * 2 + 0;
			int k = i * 2 + 1;
			
			m_textDispGeneric[j].SetText( "MISSIONS" );
			// The number slot shows the world's level count; GetWorldInfo(i).GetNumLevel()
			// supplies it.
			m_numDispGeneric[j].SetNumber( XGlobal.GetWorldInfo(i).GetNumLevel() );
			// The number goes first and the word "MISSIONS" second, with an 8-unit gap between
			// them, and the pair is centred on the slot's position.
			_CenterTwoText( m_numDispGeneric[j], m_textDispGeneric[j], 8.0f );
			
			m_textDispGeneric[k].SetText( "HIGH SCORE:" );
			m_numDispGeneric[k].SetNumber( XGlobal.m_highScore[i] );
			m_numDispGeneric[k].SetColor( XGlobal.COLOR_YELLOW );
			// For the score row the label comes first and the yellow number second, with a 2-unit
			// gap.
			_CenterTwoText( m_textDispGeneric[k], m_numDispGeneric[k], 2.0f );
			
			// A world is clickable only when its m_worldUnlocked entry is non-zero. A disabled
			// button also gets the lock marker during update.
			m_buttonWorldList[i].SetEnabled( XGlobal.m_worldUnlocked[i] != 0 );
		}
		
		// The panel is made invisible here and the fade-in raises it to FADE_ALPHA.
		m_spriteFade.SetScaleY( 0.74f );
		m_spriteFade.SetPosY( 36.0f );
		m_spriteFade.SetAlpha( 0.0f );
		
		SetSubState( XTitleOverlayManager.SUBSTATE.FADEIN_0 );
		
		// The dimming layer is visible only while this screen is active. The exit handler switches
		// it off again.
		m_layerOverlayFade.renderer.enabled = true;
	}
	
	/// <summary>
	/// Hides the title, the back button and every world button, medal and lock. It then resets the
	/// generic pool so the colours and centring offsets set on entry do not carry over to the next
	/// screen.
	/// </summary>
	private void StateExit_PlayMenu()
	{
		m_spriteTextSelect.Show( false );
		
		m_buttonBack.Show( false );
		
		for ( int i=0; i<XGlobal.NUM_WORLDS; i++ )
		{
			m_buttonWorldList[i].Show( false );
			m_spriteMedalList[i].Show( false );
			m_spriteLockList[i].Show( false );
		}
		
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
	}
	
	/// <summary>
	/// Draws the world list on top of the dimming panel, sliding with it. It then reads the back
	/// button or Escape, or a world click, and either returns to the main menu or parks in SubState
	/// NONE with the chosen world.
	/// </summary>
	private void StateUpdate_PlayMenu( float deltaTime )
	{
		// Starts from the panel's position so the list follows the panel vertically. Only x is
		// replaced during the fade phases.
		Vector2 bgOffset = m_spriteFade.GetPos();
		
		float t = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			t = m_subStateTime / FADEIN_DURATION;
			
			Vector2 v = m_titleManager.ScreenSize;
			bgOffset.x = JTools.InterpolatePowerInv( v.x, 0.0f, 2, t );
			
			// Linear alpha ramp. Halfway through the fade-in (t = 0.5) the panel is at 0.4.
			float alpha = JTools.InterpolateLinear( 0.0f, FADE_ALPHA, t );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			t = m_subStateTime / FADEOUT_DURATION;
			bgOffset.x = JTools.InterpolatePower( 0.0f, -m_titleManager.ScreenSize.x, 2, t );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0.0f, t );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_spriteTextSelect.SetPos( bgOffset );
		m_spriteTextSelect.ShiftPosY( 297.0f );
		m_spriteTextSelect.Show( true );
		m_spriteTextSelect.Update( deltaTime );
		
		for ( int i=0; i<XGlobal.NUM_WORLDS; i++ )
		{
			m_buttonWorldList[i].SetPos( bgOffset );
			// Rows are 191 units apart. With three worlds the buttons sit at y 184, -7 and -198
			// from the base.
			m_buttonWorldList[i].ShiftPosY( (184.0f - (191.0f*i)) );
			m_buttonWorldList[i].Show( true );
			m_buttonWorldList[i].Update( deltaTime );
			
			int j = i * 2 + 0;
			m_textDispGeneric[j].SetPos( m_buttonWorldList[i].GetPos() );
			m_textDispGeneric[j].ShiftPosY( -69.0f );
			m_textDispGeneric[j].Show( true );
			m_textDispGeneric[j].DoUpdateDisplay();
			// The number takes the text's position. The X offsets from _CenterTwoText then place
			// them side by side, because offsets are kept apart from the position set here.
			m_numDispGeneric[j].SetPos( m_textDispGeneric[j].GetPos() );
			m_numDispGeneric[j].Show( true );
			m_numDispGeneric[j].DoUpdateDisplay();
			
			int k = i * 2 + 1;
			m_textDispGeneric[k].SetPos( m_buttonWorldList[i].GetPos() );
			m_textDispGeneric[k].ShiftPosY( -104.0f );
			m_textDispGeneric[k].Show( true );
			m_textDispGeneric[k].DoUpdateDisplay();
			m_numDispGeneric[k].SetPos( m_textDispGeneric[k].GetPos() );
			m_numDispGeneric[k].Show( true );
			m_numDispGeneric[k].DoUpdateDisplay();
			
			// Only locked worlds show the lock sprite, re-placed every frame so it follows the
			// slide.
			if ( m_buttonWorldList[i].IsEnabled() == false )
			{
				m_spriteLockList[i].SetPos( m_buttonWorldList[i].GetPos() );
				m_spriteLockList[i].SetScaleOffset( m_buttonWorldList[i].GetScaleOffset() );
				// The lock copies the button's scale offset so it scales with the button. It is
				// then moved right by 48% and up by 30% of the button's scaled size.
				m_spriteLockList[i].ShiftPos( m_buttonWorldList[i].GetScaledSizeX() * 0.48f, m_buttonWorldList[i].GetScaledSizeY() * 0.30f );
				m_spriteLockList[i].Show( true );
			}
			
			// A medal is shown when m_medalAwarded holds a non-zero value for this world.
			if ( XGlobal.m_medalAwarded[i] != 0 )
			{
				m_spriteMedalList[i].SetPos( m_buttonWorldList[i].GetPos() );
				m_spriteMedalList[i].SetScaleOffset( m_buttonWorldList[i].GetScaleOffset() );
				// Moves the medal by half the button width plus half the medal width, so its left
				// edge meets the button's right edge. For a 384-wide button at scale 1 and a
				// 64-wide medal that is 192 + 32 = 224.
				m_spriteMedalList[i].ShiftPosX( m_buttonWorldList[i].GetScaledSizeX() * 0.50f + m_spriteMedalList[i].GetSizeX() * 0.50f );
				m_spriteMedalList[i].Show( true );
			}
		}
		
		// The back button takes only the slide's x. Its y base is 0 rather than the panel's y, so
		// it ends at (-240, -400) no matter how the panel is placed.
		m_buttonBack.SetPos( bgOffset.x, 0.0f );
		m_buttonBack.ShiftPos( -240.0f, -400.0f );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEIN_0 )
		{
			if ( t >= 1.0f )
				SetSubState( XTitleOverlayManager.SUBSTATE.WAIT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.WAIT_0 )
		{
			// Back or Escape is checked before the world buttons, so it wins when both happen in
			// the same frame.
			if ( m_buttonBack.IsClicked() == true || Input.GetKeyDown(KeyCode.Escape) == true )
			{
				m_result = XTitleOverlayManager.RESULT.BACK;
			}
			else
			{
				for ( int i=0; i<XGlobal.NUM_WORLDS; i++ )
				{
					if ( m_buttonWorldList[i].IsClicked() == true )
					{
						m_result = XTitleOverlayManager.RESULT.WORLD;
						// The chosen world index is written to the global at once, before the
						// slide-out starts.
						XGlobal.m_world = i;
						
						break;
					}
				}
			}
			
			if ( m_result != RESULT.NONE )
				SetSubState( XTitleOverlayManager.SUBSTATE.FADEOUT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEOUT_0 )
		{
			if ( t >= 1.0f )
			{
				// Picking a world leaves the state as PLAY_MENU and parks the phase at NONE. None
				// of the phase branches below handle NONE, so the overlay stays there, with Result
				// = WORLD and the change flag raised for this frame.
				if ( m_result == XTitleOverlayManager.RESULT.WORLD )
					SetSubState( XTitleOverlayManager.SUBSTATE.NONE );
				else
					SetState( XTitleOverlayManager.STATE.MAIN_MENU );
			}
		}
	}
	
	/// <summary>
	/// Copies the stored sound and music settings into the toggles, sets a short panel (0.35 of
	/// height, 80 units down), and shows the stop-sign layer for this screen only.
	/// </summary>
	private void StateEnter_Settings()
	{
		m_result = XTitleOverlayManager.RESULT.NONE;
		
		// Done on entry so the toggles match the globals even if the settings changed while this
		// screen was closed.
		m_buttonSound.SetToggle( XGlobal.m_bSoundOn );
		m_buttonMusic.SetToggle( XGlobal.m_bMusicOn );
		
		m_spriteFade.SetScaleY( 0.35f );
		m_spriteFade.SetPosY( -80.0f );
		m_spriteFade.SetAlpha( 0.0f );
		
		SetSubState( XTitleOverlayManager.SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
		
		m_layerStopSignRef.renderer.enabled = true;
	}
	
	/// <summary>
	/// Hides the settings widgets and layers, then saves settings. This happens on every exit,
	/// whether the screen goes back to the main menu or on to the reset screen.
	/// </summary>
	private void StateExit_Settings()
	{
		m_spriteTextSettings.Show( false );
		
		m_buttonSound.Show( false );
		m_buttonMusic.Show( false );
		m_buttonReset.Show( false );
		
		m_buttonTextSound.Show( false );
		m_buttonTextMusic.Show( false );
		m_buttonTextReset.Show( false );
		
		m_buttonBack.Show( false );
		
		m_layerOverlayFade.renderer.enabled = false;
		
		m_layerStopSignRef.renderer.enabled = false;
		
		XGlobal.SaveSettings();
	}
	
	/// <summary>
	/// Lays out the three round toggles and the back button, then reacts to input. Sound and music
	/// switch in place without leaving WAIT_0, and only Back, Escape and Reset start the slide-out.
	/// </summary>
	private void StateUpdate_Settings( float deltaTime )
	{
		Vector2 bgOffset = m_spriteFade.GetPos();
		
		float t = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			t = m_subStateTime / FADEIN_DURATION;
			
			Vector2 v = m_titleManager.ScreenSize;
			bgOffset.x = JTools.InterpolatePowerInv( v.x, 0.0f, 2, t );
			
			float alpha = JTools.InterpolateLinear( 0.0f, FADE_ALPHA, t );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			t = m_subStateTime / FADEOUT_DURATION;
			bgOffset.x = JTools.InterpolatePower( 0.0f, -m_titleManager.ScreenSize.x, 2, t );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0.0f, t );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_spriteTextSettings.SetPos( bgOffset );
		m_spriteTextSettings.ShiftPosY( 110.0f );
		m_spriteTextSettings.Show( true );
		m_spriteTextSettings.Update( deltaTime );
		
		m_buttonSound.SetPos( bgOffset );
		// The sound, music and reset buttons form a row at x -200, 0 and 200, 27 units below the
		// panel position. Each label is placed after its button.
		m_buttonSound.ShiftPos( -200.0f, -27.0f );
		m_buttonSound.Show( true );
		m_buttonSound.Update( deltaTime );
		
		m_buttonTextSound.SetPos( m_buttonSound.GetPos() );
		m_buttonTextSound.Show( true );
		m_buttonTextSound.Update( deltaTime );
		
		m_buttonMusic.SetPos( bgOffset );
		m_buttonMusic.ShiftPos( 0.0f, -27.0f );
		m_buttonMusic.Show( true );
		m_buttonMusic.Update( deltaTime );
		
		m_buttonTextMusic.SetPos( m_buttonMusic.GetPos() );
		m_buttonTextMusic.Show( true );
		m_buttonTextMusic.Update( deltaTime );
		
		m_buttonReset.SetPos( bgOffset );
		m_buttonReset.ShiftPos( 200.0f, -27.0f );
		m_buttonReset.Show( true );
		m_buttonReset.Update( deltaTime );
		
		m_buttonTextReset.SetPos( m_buttonReset.GetPos() );
		m_buttonTextReset.Show( true );
		m_buttonTextReset.Update( deltaTime );
		
		m_buttonBack.SetPos( bgOffset.x, 0.0f );
		m_buttonBack.ShiftPos( -240.0f, -400.0f );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEIN_0 )
		{
			if ( t >= 1.0f )
				SetSubState( XTitleOverlayManager.SUBSTATE.WAIT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.WAIT_0 )
		{
			// Only one input is handled per frame. Back or Escape wins, then reset, then the two
			// toggles.
			if ( m_buttonBack.IsClicked() == true || Input.GetKeyDown(KeyCode.Escape) == true )
				m_result = XTitleOverlayManager.RESULT.BACK;
			else if ( m_buttonReset.IsClicked() == true )
				m_result = XTitleOverlayManager.RESULT.RESET;
			else if ( m_buttonSound.IsClicked() == true )
			{
				// The toggle flips its own state, and the global and the audio mute follow
				// whatever it reports. The mute call takes the inverse of the "on" flag.
				m_buttonSound.DoToggle();
				
				XGlobal.m_bSoundOn = m_buttonSound.IsToggleOn();
				m_titleManager.AudioManager.MuteSound( !XGlobal.m_bSoundOn );
			}
			else if ( m_buttonMusic.IsClicked() == true )
			{
				m_buttonMusic.DoToggle();
				
				XGlobal.m_bMusicOn = m_buttonMusic.IsToggleOn();
				m_titleManager.AudioManager.MuteMusic( !XGlobal.m_bMusicOn );
				
				// Turning music back on restarts the title track. Turning it off fades music out
				// over 0.4 s after muting.
				if ( XGlobal.m_bMusicOn == true )
					m_titleManager.AudioManager.Play( "Music/Title" );
				else
					m_titleManager.AudioManager.StartFadeOut( JAudioManager.TYPE.MUSIC, 0.4f );
			}
				
			// The toggles never set m_result, so this screen slides out only for Back, Escape or
			// Reset.
			if ( m_result != RESULT.NONE )
				SetSubState( XTitleOverlayManager.SUBSTATE.FADEOUT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEOUT_0 )
		{
			if ( t >= 1.0f )
			{
				// RESET goes to the hold-to-confirm screen. Any other result returns to the main
				// menu.
				if ( m_result == XTitleOverlayManager.RESULT.RESET )
					SetState( XTitleOverlayManager.STATE.RESET_GAME );
				else
					SetState( XTitleOverlayManager.STATE.MAIN_MENU );
			}
		}
	}
	
	/// <summary>
	/// Refreshes the stats before showing them and resets their vertical reference to 0. The panel
	/// is full screen (scale 1, y 0) for this screen.
	/// </summary>
	private void StateEnter_Stats()
	{
		m_result = XTitleOverlayManager.RESULT.NONE;
		
		m_screenStats.UpdateStats();
		m_screenStats.SetRefPosY(0.0f);

		m_spriteFade.SetScaleY( 1.0f );
		m_spriteFade.SetPosY( 0.0f );
		m_spriteFade.SetAlpha( 0.0f );
		
		SetSubState( XTitleOverlayManager.SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
	}
	
	/// <summary>
	/// Hides the stats screen and pushes that change to its display with DoUpdateDisplay, since its
	/// Update is not called again once this state has been left.
	/// </summary>
	private void StateExit_Stats()
	{
		m_screenStats.Show(false);
		m_screenStats.DoUpdateDisplay();
		m_buttonBack.Show(false);
		
		m_layerOverlayFade.renderer.enabled = false;
	}
	
	/// <summary>
	/// Slides the stats screen and back button in and out. Back or Escape is the only input, and it
	/// always returns to the main menu.
	/// </summary>
	private void StateUpdate_Stats( float deltaTime )
	{
		// Starts from zero rather than the panel's position. The stats screen takes only the x
		// part, through SetRefPosX, and its y stays at the 0 set on entry.
		Vector2 bgOffset = Vector2.zero;
		
		float t = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			t = m_subStateTime / FADEIN_DURATION;
			
			Vector2 v = m_titleManager.ScreenSize;
			bgOffset.x = JTools.InterpolatePowerInv( v.x, 0.0f, 2, t );
			
			float alpha = JTools.InterpolateLinear( 0.0f, FADE_ALPHA, t );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			t = m_subStateTime / FADEOUT_DURATION;
			bgOffset.x = JTools.InterpolatePower( 0.0f, -m_titleManager.ScreenSize.x, 2, t );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0.0f, t );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_screenStats.SetRefPosX(bgOffset.x);
		m_screenStats.Show( true );
		m_screenStats.Update( deltaTime );
		
		m_buttonBack.SetPos( bgOffset.x, 0.0f );
		m_buttonBack.ShiftPos( -240.0f, -400.0f );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEIN_0 )
		{
			if ( t >= 1.0f )
				SetSubState( XTitleOverlayManager.SUBSTATE.WAIT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.WAIT_0 )
		{
			if ( m_buttonBack.IsClicked() == true || Input.GetKeyDown(KeyCode.Escape) == true )
				m_result = XTitleOverlayManager.RESULT.BACK;
				
			if ( m_result != RESULT.NONE )
				SetSubState( XTitleOverlayManager.SUBSTATE.FADEOUT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEOUT_0 )
		{
			if ( t >= 1.0f )
				SetState( XTitleOverlayManager.STATE.MAIN_MENU );
		}
	}
	
	/// <summary>
	/// Writes the version line into text slot 0, sets the panel to 0.74 of height raised 36 units,
	/// and shows the layer that holds the about image.
	/// </summary>
	private void StateEnter_About()
	{
		m_result = XTitleOverlayManager.RESULT.NONE;
		
		// Only slot 0 of the generic pool is used here. The exit handler resets the pool
		// afterwards.
		m_textDispGeneric[0].SetText( "VERSION " + XGlobal.GetVersion() );
		
		m_spriteFade.SetScaleY( 0.74f );
		m_spriteFade.SetPosY( 36.0f );
		m_spriteFade.SetAlpha( 0.0f );
		
		SetSubState( XTitleOverlayManager.SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
		
		m_layerOverlayAbout.renderer.enabled = true;
	}
	
	/// <summary>
	/// Hides the about widgets, resets the generic pool and switches off both layers that were
	/// enabled on entry.
	/// </summary>
	private void StateExit_About()
	{
		m_spriteTextAbout.Show( false );
		
		m_screenAbout.Show( false );
		
		m_buttonWebsite.Show( false );
		m_buttonTextWebsite.Show( false );
		
		m_buttonBack.Show( false );
		
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
		
		m_layerOverlayAbout.renderer.enabled = false;
	}
	
	/// <summary>
	/// Lays out the title, version line, about image, website button and back button, all offset by
	/// the slide. Only Back or Escape ends the screen.
	/// </summary>
	private void StateUpdate_About( float deltaTime )
	{
		Vector2 bgOffset = m_spriteFade.GetPos();
		
		float t = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			t = m_subStateTime / FADEIN_DURATION;
			
			Vector2 v = m_titleManager.ScreenSize;
			bgOffset.x = JTools.InterpolatePowerInv( v.x, 0.0f, 2, t );
			
			float alpha = JTools.InterpolateLinear( 0.0f, FADE_ALPHA, t );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			t = m_subStateTime / FADEOUT_DURATION;
			bgOffset.x = JTools.InterpolatePower( 0.0f, -m_titleManager.ScreenSize.x, 2, t );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0.0f, t );
			m_spriteFade.SetAlpha( alpha );
		}

		m_spriteTextAbout.SetPos( bgOffset );
		m_spriteTextAbout.ShiftPosY( 297.0f );
		m_spriteTextAbout.Show( true );
		m_spriteTextAbout.Update( deltaTime );
		
		m_textDispGeneric[0].SetPos( bgOffset );
		// The version line sits 174 units above the panel position, between the title at 297 and
		// the image at 60.
		m_textDispGeneric[0].ShiftPosY( 174 );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].Update( deltaTime );
		
		m_screenAbout.SetPos( bgOffset );
		m_screenAbout.ShiftPosY( 60.0f );
		m_screenAbout.Show( true );
		m_screenAbout.Update( deltaTime );
		
		m_buttonWebsite.SetPos( bgOffset );
		m_buttonWebsite.ShiftPos( 0.0f, -215.0f );
		m_buttonWebsite.Show( true );
		m_buttonWebsite.Update( deltaTime );
		
		m_buttonTextWebsite.SetPos( m_buttonWebsite.GetPos() );
		m_buttonTextWebsite.Show( true );
		m_buttonTextWebsite.Update( deltaTime );
		
		m_buttonBack.SetPos( bgOffset.x, 0.0f );
		m_buttonBack.ShiftPos( -240.0f, -400.0f );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEIN_0 )
		{
			if ( t >= 1.0f )
				SetSubState( XTitleOverlayManager.SUBSTATE.WAIT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.WAIT_0 )
		{
			// The website button only opens the URL. It records no result, so the screen stays in
			// WAIT_0.
			if ( m_buttonBack.IsClicked() == true || Input.GetKeyDown(KeyCode.Escape) == true )
				m_result = XTitleOverlayManager.RESULT.BACK;
			else if ( m_buttonWebsite.IsClicked() == true )
				Application.OpenURL( XGlobal.URL_WEBSITE );
			
			if ( m_result != RESULT.NONE )
				SetSubState( XTitleOverlayManager.SUBSTATE.FADEOUT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEOUT_0 )
		{
			if ( t >= 1.0f )
				SetState( XTitleOverlayManager.STATE.MAIN_MENU );
		}
	}
	
	/// <summary>
	/// Sets the selected leaderboard back to index 0 and sets the panel to 0.53 of height, 65 units
	/// down.
	/// </summary>
	private void StateEnter_LeaderboardMenu()
	{
		m_result = XTitleOverlayManager.RESULT.NONE;
		
		m_rankingType = 0;
		
		m_spriteFade.SetScaleY( 0.53f );
		m_spriteFade.SetPosY( -65.0f );
		m_spriteFade.SetAlpha( 0.0f );
		
		SetSubState( XTitleOverlayManager.SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
	}
	
	/// <summary>
	/// Hides the title, back button and all four ranking buttons with their labels, then switches
	/// off the dimming layer.
	/// </summary>
	private void StateExit_LeaderboardMenu()
	{
		m_spriteTextLeaderboards.Show( false );
		
		m_buttonBack.Show( false );
		
		for ( int i=0; i<4; i++ )
		{
			m_buttonRankingList[i].Show( false );
			m_buttonTextRankingList[i].Show( false );
		}
		
		m_layerOverlayFade.renderer.enabled = false;
	}
	
	/// <summary>
	/// Lays out the four ranking buttons and the back button. In WAIT_0 it records which button was
	/// pressed, and after the slide-out it goes to loading or to the sign-in error depending on
	/// authentication.
	/// </summary>
	private void StateUpdate_LeaderboardMenu( float deltaTime )
	{
		Vector2 bgOffset = m_spriteFade.GetPos();
		
		float t = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			t = m_subStateTime / FADEIN_DURATION;
			
			Vector2 v = m_titleManager.ScreenSize;
			bgOffset.x = JTools.InterpolatePowerInv( v.x, 0.0f, 2, t );
			
			float alpha = JTools.InterpolateLinear( 0.0f, FADE_ALPHA, t );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			t = m_subStateTime / FADEOUT_DURATION;
			bgOffset.x = JTools.InterpolatePower( 0.0f, -m_titleManager.ScreenSize.x, 2, t );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0.0f, t );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_spriteTextLeaderboards.SetPos( bgOffset );
		m_spriteTextLeaderboards.ShiftPosY( 195.0f );
		m_spriteTextLeaderboards.Show( true );
		m_spriteTextLeaderboards.Update( deltaTime );
		
		for ( int i=0; i<4; i++ )
		{
			m_buttonRankingList[i].SetPos( bgOffset );
			
			// The first button sits alone above the row. The other three form a row at x -200, 0
			// and 200.
			if ( i == 0 )
				m_buttonRankingList[i].ShiftPos( 0.0f, 78.0f );
			if ( i == 1 )
				m_buttonRankingList[i].ShiftPos( -200.0f, -115.0f );
			if ( i == 2 )
				m_buttonRankingList[i].ShiftPos( 0.0f, -115.0f );
			if ( i == 3 )
				m_buttonRankingList[i].ShiftPos( 200.0f, -115.0f );
			
			m_buttonRankingList[i].Show( true );
			m_buttonRankingList[i].Update( deltaTime );
				
			m_buttonTextRankingList[i].SetPos( m_buttonRankingList[i].GetPos() );
			m_buttonTextRankingList[i].Show( true );
			m_buttonTextRankingList[i].Update( deltaTime );
		}
		
		m_buttonBack.SetPos( bgOffset.x, 0.0f );
		m_buttonBack.ShiftPos( -240.0f, -400.0f );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEIN_0 )
		{
			if ( t >= 1.0f )
				SetSubState( XTitleOverlayManager.SUBSTATE.WAIT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.WAIT_0 )
		{
			if ( m_buttonBack.IsClicked() == true || Input.GetKeyDown(KeyCode.Escape) == true )
				m_result = XTitleOverlayManager.RESULT.BACK;
			else
			{
				// The first button clicked in index order wins, and its index becomes
				// m_rankingType.
				for ( int i=0; i<4; i++ )
				{
					if ( m_buttonRankingList[i].IsClicked() == true )
					{
						m_result = XTitleOverlayManager.RESULT.RANKING;
						m_rankingType = i;
						break;
					}
				}
			}
			
			if ( m_result != RESULT.NONE )
				SetSubState( XTitleOverlayManager.SUBSTATE.FADEOUT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEOUT_0 )
		{
			if ( t >= 1.0f )
			{
				if ( m_result == XTitleOverlayManager.RESULT.RANKING )
				{
					// Authentication is checked only when the slide-out ends, so LEADERBOARD_LOAD
					// is entered only when GameCenterBinding reports a signed-in player at that
					// moment.
					if ( GameCenterBinding.isPlayerAuthenticated() == true )
						SetState( XTitleOverlayManager.STATE.LEADERBOARD_LOAD );
					else
						SetState( XTitleOverlayManager.STATE.LEADERBOARD_ERROR );
				}
				else
					SetState( XTitleOverlayManager.STATE.MAIN_MENU );
			}
		}
	}
	
	/// <summary>
	/// Reports scores as soon as the screen is entered, shows "LOADING..." in slot 0, and uses a
	/// thin panel (0.25 of height, 80 units down).
	/// </summary>
	private void StateEnter_LeaderboardLoad()
	{
		XGlobal.Leaderboard.DoReportScores();
		
		m_textDispGeneric[0].SetText( "LOADING..." );
		
		m_spriteFade.SetScaleY( 0.25f );
		m_spriteFade.SetPosY( -80.0f );
		m_spriteFade.SetAlpha( 0.0f );
		
		SetSubState( XTitleOverlayManager.SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
	}
	
	/// <summary>
	/// Hides the heading, resets the generic pool and switches off the dimming layer.
	/// </summary>
	private void StateExit_LeaderboardLoad()
	{
		m_spriteTextLeaderboard.Show( false );
		
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
	}
	
	/// <summary>
	/// Has no user input. When the fade-in completes it asks for the chosen leaderboard, waits just
	/// over 0.15 s, then slides out and returns to the leaderboard menu, whose enter handler sets
	/// the index back to 0.
	/// </summary>
	private void StateUpdate_LeaderboardLoad( float deltaTime )
	{
		Vector2 bgOffset = m_spriteFade.GetPos();
		
		float t = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			t = m_subStateTime / FADEIN_DURATION;
			
			Vector2 v = m_titleManager.ScreenSize;
			bgOffset.x = JTools.InterpolatePowerInv( v.x, 0.0f, 2, t );
			
			float alpha = JTools.InterpolateLinear( 0.0f, FADE_ALPHA, t );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			t = m_subStateTime / FADEOUT_DURATION;
			bgOffset.x = JTools.InterpolatePower( 0.0f, -m_titleManager.ScreenSize.x, 2, t );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0.0f, t );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_spriteTextLeaderboard.SetPos( bgOffset );
		m_spriteTextLeaderboard.ShiftPosY( 62.0f );
		m_spriteTextLeaderboard.Show( true );
		m_spriteTextLeaderboard.Update( deltaTime );
		
		m_textDispGeneric[0].SetPos( bgOffset );
		m_textDispGeneric[0].ShiftPosY( -40.0f );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].Update( deltaTime );
		
		if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEIN_0 )
		{
			if ( t >= 1.0f )
			{
				// The leaderboard id is built from the index. For example, m_rankingType = 2 gives
				// "RANKING_2". An index outside 0 to 3 skips the request but the screen still
				// moves on.
				if ( m_rankingType >= 0 && m_rankingType <= 3 )
					XGlobal.Leaderboard.DoShowLeaderboard( string.Format( "RANKING_{0}", m_rankingType ) );
				
				// The loading text is cleared in the same frame the leaderboard is requested.
				m_textDispGeneric[0].SetText( string.Empty );
				
				SetSubState( XTitleOverlayManager.SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.WAIT_0 )
		{
			// Leaves WAIT_0 on the first frame after more than 0.15 s have passed since the phase
			// began.
			if ( m_subStateTime > 0.15f )
			{
				SetSubState( XTitleOverlayManager.SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEOUT_0 )
		{
			if ( t >= 1.0f )
				SetState( XTitleOverlayManager.STATE.LEADERBOARD_MENU );
		}
	}
	
	/// <summary>
	/// Shows a sign-in message in slot 0 on the same thin panel as the loading screen.
	/// </summary>
	private void StateEnter_LeaderboardError()
	{
		m_result = XTitleOverlayManager.RESULT.NONE;
		
		m_textDispGeneric[0].SetText( "PLEASE SIGN IN TO GAME CENTER." );
		
		m_spriteFade.SetScaleY( 0.25f );
		m_spriteFade.SetPosY( -80.0f );
		m_spriteFade.SetAlpha( 0.0f );
		
		SetSubState( XTitleOverlayManager.SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
	}
	
	/// <summary>
	/// Hides the heading and back button, resets the generic pool and switches off the dimming
	/// layer.
	/// </summary>
	private void StateExit_LeaderboardError()
	{
		m_spriteTextLeaderboard.Show( false );
		
		m_buttonBack.Show( false );
		
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
	}
	
	/// <summary>
	/// Same layout as the loading screen plus a back button. Back or Escape slides out and returns
	/// to the leaderboard menu.
	/// </summary>
	private void StateUpdate_LeaderboardError( float deltaTime )
	{
		Vector2 bgOffset = m_spriteFade.GetPos();
		
		float t = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			t = m_subStateTime / FADEIN_DURATION;
			
			Vector2 v = m_titleManager.ScreenSize;
			bgOffset.x = JTools.InterpolatePowerInv( v.x, 0.0f, 2, t );
			
			float alpha = JTools.InterpolateLinear( 0.0f, FADE_ALPHA, t );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			t = m_subStateTime / FADEOUT_DURATION;
			bgOffset.x = JTools.InterpolatePower( 0.0f, -m_titleManager.ScreenSize.x, 2, t );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0.0f, t );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_spriteTextLeaderboard.SetPos( bgOffset );
		m_spriteTextLeaderboard.ShiftPosY( 62.0f );
		m_spriteTextLeaderboard.Show( true );
		m_spriteTextLeaderboard.Update( deltaTime );
		
		m_textDispGeneric[0].SetPos( bgOffset );
		m_textDispGeneric[0].ShiftPosY( -40.0f );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].Update( deltaTime );
		
		m_buttonBack.SetPos( bgOffset.x, 0.0f );
		m_buttonBack.ShiftPos( -240.0f, -400.0f );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEIN_0 )
		{
			if ( t >= 1.0f )
			{
				SetSubState( XTitleOverlayManager.SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.WAIT_0 )
		{
			// No result is recorded here; the fade-out always ends in LEADERBOARD_MENU.
			if ( m_buttonBack.IsClicked() == true || Input.GetKeyDown(KeyCode.Escape) == true )
				SetSubState( XTitleOverlayManager.SUBSTATE.FADEOUT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEOUT_0 )
		{
			if ( t >= 1.0f )
				SetState( XTitleOverlayManager.STATE.LEADERBOARD_MENU );
		}
	}
	
	/// <summary>
	/// Sets up four label/value pairs in slots 0 to 7. Even slots hold fixed right-aligned labels
	/// and odd slots hold left-aligned values that are filled every frame.
	/// </summary>
	private void StateEnter_DebugStats()
	{
		m_result = XTitleOverlayManager.RESULT.NONE;
		
		m_textDispGeneric[0].SetText( "NETWORK STATUS:" );
		// Right-aligning the label and left-aligning the value on the same anchor makes the two
		// meet at that point. ResetAllTextDispGeneric restores centre alignment on exit.
		m_textDispGeneric[0].SetAlign( JTextDisplay.ALIGN.RIGHT );
		m_textDispGeneric[1].SetAlign( JTextDisplay.ALIGN.LEFT );
		
		m_textDispGeneric[2].SetText( "PLAYER STATUS:" );
		m_textDispGeneric[2].SetAlign( JTextDisplay.ALIGN.RIGHT );
		m_textDispGeneric[3].SetAlign( JTextDisplay.ALIGN.LEFT );
		
		m_textDispGeneric[4].SetText( "SCORE STATUS:" );
		m_textDispGeneric[4].SetAlign( JTextDisplay.ALIGN.RIGHT );
		m_textDispGeneric[5].SetAlign( JTextDisplay.ALIGN.LEFT );
		
		m_textDispGeneric[6].SetText( "AUTHENTICATED:" );
		m_textDispGeneric[6].SetAlign( JTextDisplay.ALIGN.RIGHT );
		m_textDispGeneric[7].SetAlign( JTextDisplay.ALIGN.LEFT );
		
		m_spriteFade.SetScaleY( 0.35f );
		m_spriteFade.SetPosY( -80.0f );
		m_spriteFade.SetAlpha( 0.0f );
		
		SetSubState( XTitleOverlayManager.SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
	}
	
	/// <summary>
	/// Hides the back button, resets the pool, which also undoes the alignment and colours set
	/// here, and switches off the dimming layer.
	/// </summary>
	private void StateExit_DebugStats()
	{
		m_buttonBack.Show( false );
		
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
	}
	
	/// <summary>
	/// Refreshes the leaderboard and network status texts and colours every frame, so changes show
	/// while the screen is open. Back or Escape returns to the main menu.
	/// </summary>
	private void StateUpdate_DebugStats( float deltaTime )
	{
		Vector2 bgOffset = m_spriteFade.GetPos();
		
		float t = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			t = m_subStateTime / FADEIN_DURATION;
			
			Vector2 v = m_titleManager.ScreenSize;
			bgOffset.x = JTools.InterpolatePowerInv( v.x, 0.0f, 2, t );
			
			float alpha = JTools.InterpolateLinear( 0.0f, FADE_ALPHA, t );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			t = m_subStateTime / FADEOUT_DURATION;
			bgOffset.x = JTools.InterpolatePower( 0.0f, -m_titleManager.ScreenSize.x, 2, t );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0.0f, t );
			m_spriteFade.SetAlpha( alpha );
		}
		
		// Message and colour for each row come from XGlobal.Leaderboard and are re-read each
		// frame.
		m_textDispGeneric[1].SetText( XGlobal.Leaderboard.GetNetworkStatusMsg() );
		m_textDispGeneric[1].SetColor( XGlobal.Leaderboard.GetNetworkStatusColor() );
		
		m_textDispGeneric[3].SetText( XGlobal.Leaderboard.GetPlayerStatusMsg() );
		m_textDispGeneric[3].SetColor( XGlobal.Leaderboard.GetPlayerStatusColor() );
		
		m_textDispGeneric[5].SetText( XGlobal.Leaderboard.GetScoreStatusMsg() );
		m_textDispGeneric[5].SetColor( XGlobal.Leaderboard.GetScoreStatusColor() );
		
		// Asks GameCenterBinding twice, once for the text and once for the colour. Not
		// authenticated gives NO in red; authenticated gives YES in green.
		m_textDispGeneric[7].SetText( (GameCenterBinding.isPlayerAuthenticated() == false) ? "NO" : "YES" );
		m_textDispGeneric[7].SetColor( (GameCenterBinding.isPlayerAuthenticated() == false) ? XGlobal.COLOR_RED : XGlobal.COLOR_GREEN );
		
		// Rows are 40 units apart, at 37, -3, -43 and -83. Each value takes its label's position.
		m_textDispGeneric[0].SetPos( bgOffset );
		m_textDispGeneric[0].ShiftPosY( 37.0f );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].Update( deltaTime );
		
		m_textDispGeneric[1].SetPos( m_textDispGeneric[0].GetPos() );
		m_textDispGeneric[1].Show( true );
		m_textDispGeneric[1].Update( deltaTime );
		
		m_textDispGeneric[2].SetPos( bgOffset );
		m_textDispGeneric[2].ShiftPosY( -3.0f );
		m_textDispGeneric[2].Show( true );
		m_textDispGeneric[2].Update( deltaTime );
		
		m_textDispGeneric[3].SetPos( m_textDispGeneric[2].GetPos() );
		m_textDispGeneric[3].Show( true );
		m_textDispGeneric[3].Update( deltaTime );
		
		m_textDispGeneric[4].SetPos( bgOffset );
		m_textDispGeneric[4].ShiftPosY( -43.0f );
		m_textDispGeneric[4].Show( true );
		m_textDispGeneric[4].Update( deltaTime );
		
		m_textDispGeneric[5].SetPos( m_textDispGeneric[4].GetPos() );
		m_textDispGeneric[5].Show( true );
		m_textDispGeneric[5].Update( deltaTime );
		
		m_textDispGeneric[6].SetPos( bgOffset );
		m_textDispGeneric[6].ShiftPosY( -83.0f );
		m_textDispGeneric[6].Show( true );
		m_textDispGeneric[6].Update( deltaTime );
		
		m_textDispGeneric[7].SetPos( m_textDispGeneric[6].GetPos() );
		m_textDispGeneric[7].Show( true );
		m_textDispGeneric[7].Update( deltaTime );
		
		m_buttonBack.SetPos( bgOffset.x, 0.0f );
		m_buttonBack.ShiftPos( -240.0f, -400.0f );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEIN_0 )
		{
			if ( t >= 1.0f )
				SetSubState( XTitleOverlayManager.SUBSTATE.WAIT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.WAIT_0 )
		{
			// Back or Escape is the only input, and no result is recorded before the slide-out.
			if ( m_buttonBack.IsClicked() == true || Input.GetKeyDown(KeyCode.Escape) == true )
				SetSubState( XTitleOverlayManager.SUBSTATE.FADEOUT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEOUT_0 )
		{
			if ( t >= 1.0f )
				SetState( XTitleOverlayManager.STATE.MAIN_MENU );
		}
	}

	/// <summary>
	/// Fills slots 0 to 3 with the warning and instructions, uses a half-height panel 80 units
	/// down, and shows the progress-bar layer for this screen only.
	/// </summary>
	private void StateEnter_ResetGame()
	{
		m_result = XTitleOverlayManager.RESULT.NONE;
		
		m_textDispGeneric[0].SetText( "RESETTING THE GAME DATA WILL" );
		m_textDispGeneric[1].SetText( "DELETE ALL YOUR PROGRESS." );
		m_textDispGeneric[2].SetText( "HOLD DOWN THE RESET BUTTON" );
		m_textDispGeneric[3].SetText( "FOR 5 SECONDS TO CONFIRM." );
		
		m_spriteFade.SetScaleY( 0.50f );
		m_spriteFade.SetPosY( -80.0f );
		m_spriteFade.SetAlpha( 0.0f );
		
		SetSubState( XTitleOverlayManager.SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
		
		m_layerProgressBarRef.renderer.enabled = true;
	}
	
	/// <summary>
	/// Hides the reset widgets and progress bar, resets the pool and switches off both layers
	/// enabled on entry.
	/// </summary>
	private void StateExit_ResetGame()
	{
		m_spriteTextReset.Show( false );
		
		m_buttonReset2.Show( false );
		
		m_spriteProgressBar.Show( false );
		
		m_buttonBack.Show( false );
		
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
		
		m_layerProgressBarRef.renderer.enabled = false;
	}
	
	/// <summary>
	/// Asks the player to hold the second reset button for 5 s, shows progress while it is held,
	/// and either goes on to RESET_DONE or returns to SETTINGS.
	/// </summary>
	private void StateUpdate_ResetGame( float deltaTime )
	{
		Vector2 bgOffset = m_spriteFade.GetPos();
		
		float t = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			t = m_subStateTime / FADEIN_DURATION;
			
			Vector2 v = m_titleManager.ScreenSize;
			bgOffset.x = JTools.InterpolatePowerInv( v.x, 0.0f, 2, t );
			
			float alpha = JTools.InterpolateLinear( 0.0f, FADE_ALPHA, t );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			t = m_subStateTime / FADEOUT_DURATION;
			bgOffset.x = JTools.InterpolatePower( 0.0f, -m_titleManager.ScreenSize.x, 2, t );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0.0f, t );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_spriteTextReset.SetPos( bgOffset );
		m_spriteTextReset.ShiftPosY( 182.0f );
		m_spriteTextReset.Show( true );
		m_spriteTextReset.Update( deltaTime );
		
		m_textDispGeneric[0].SetPos( bgOffset );
		m_textDispGeneric[0].ShiftPosY( 108.0f );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].Update( deltaTime );
		
		m_textDispGeneric[1].SetPos( bgOffset );
		m_textDispGeneric[1].ShiftPosY( 68.0f );
		m_textDispGeneric[1].Show( true );
		m_textDispGeneric[1].Update( deltaTime );
		
		m_buttonReset2.SetPos( bgOffset );
		m_buttonReset2.ShiftPos( 120.0f, -39.0f );
		m_buttonReset2.Show( true );
		m_buttonReset2.Update( deltaTime );
		
		// Turns hold time into progress. Holding for 2.5 s gives 0.5, and 5 s or more gives 1.0 or
		// above. It is worked out every frame, including during the fades.
		float buttonreset2Duration = m_buttonReset2.GetButtonDownDuration() / 5.0f;
		
		// The bar sits left of the button, 100 units left of centre, while the button sits at
		// +120. Both are 39 units below the panel position.
		m_spriteProgressBar.SetProgressRate( buttonreset2Duration );
		m_spriteProgressBar.SetPos( bgOffset );
		m_spriteProgressBar.ShiftPos( -100.0f, -39.0f );
		m_spriteProgressBar.Show( true );
		m_spriteProgressBar.Update( deltaTime );
		
		m_textDispGeneric[2].SetPos( bgOffset );
		m_textDispGeneric[2].ShiftPosY( -146.0f );
		m_textDispGeneric[2].Show( true );
		m_textDispGeneric[2].Update( deltaTime );
		
		m_textDispGeneric[3].SetPos( bgOffset );
		m_textDispGeneric[3].ShiftPosY( -186.0f );
		m_textDispGeneric[3].Show( true );
		m_textDispGeneric[3].Update( deltaTime );
		
		m_buttonBack.SetPos( bgOffset.x, 0.0f );
		m_buttonBack.ShiftPos( -240.0f, -400.0f );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEIN_0 )
		{
			if ( t >= 1.0f )
				SetSubState( XTitleOverlayManager.SUBSTATE.WAIT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.WAIT_0 )
		{
			// Back or Escape is checked first, so it wins over reaching full progress in the same
			// frame.
			if ( m_buttonBack.IsClicked() == true || Input.GetKeyDown(KeyCode.Escape) == true )
			{
				m_result = XTitleOverlayManager.RESULT.BACK;
			}
			else
			{
				// Full progress counts only in WAIT_0. Progress reached during the fade-in is
				// acted on in the first WAIT_0 frame.
				if ( buttonreset2Duration >= 1.0f )
					m_result = XTitleOverlayManager.RESULT.RESET;
			}
			
			if ( m_result != RESULT.NONE )
				SetSubState( XTitleOverlayManager.SUBSTATE.FADEOUT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEOUT_0 )
		{
			if ( t >= 1.0f )
			{
				// A confirmed reset goes to the done screen, which performs the wipe. Backing out
				// returns to settings without touching progress.
				if ( m_result == XTitleOverlayManager.RESULT.RESET )
					SetState( XTitleOverlayManager.STATE.RESET_DONE );
				else
					SetState( XTitleOverlayManager.STATE.SETTINGS );
			}
		}
	}
	
	/// <summary>
	/// Deletes and saves progress as soon as the screen is entered, before the fade-in. It then
	/// shows the result message and plays the completion sound.
	/// </summary>
	private void StateEnter_ResetDone()
	{
		XGlobal.ResetProgress();
		XGlobal.SaveProgress();
		
		m_textDispGeneric[0].SetText( "YOUR PROGRESS HAS BEEN DELETED." );
		
		m_spriteFade.SetScaleY( 0.35f );
		m_spriteFade.SetPosY( -80.0f );
		m_spriteFade.SetAlpha( 0.0f );
		
		SetSubState( XTitleOverlayManager.SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
		
		m_titleManager.AudioManager.Play( "Sound/ResetComplete" );
	}
	
	/// <summary>
	/// Hides the heading and next button, resets the pool and switches off the dimming layer.
	/// </summary>
	private void StateExit_ResetDone()
	{
		m_spriteTextReset.Show( false );
		
		m_buttonNext.Show( false );
		
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
	}
	
	/// <summary>
	/// Shows the deletion message and a next button. Next or Escape slides out and always returns
	/// to settings.
	/// </summary>
	private void StateUpdate_ResetDone( float deltaTime )
	{
		Vector2 bgOffset = m_spriteFade.GetPos();
		
		float t = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			t = m_subStateTime / FADEIN_DURATION;
			
			Vector2 v = m_titleManager.ScreenSize;
			bgOffset.x = JTools.InterpolatePowerInv( v.x, 0.0f, 2, t );
			
			float alpha = JTools.InterpolateLinear( 0.0f, FADE_ALPHA, t );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			t = m_subStateTime / FADEOUT_DURATION;
			bgOffset.x = JTools.InterpolatePower( 0.0f, -m_titleManager.ScreenSize.x, 2, t );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0.0f, t );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_spriteTextReset.SetPos( bgOffset );
		m_spriteTextReset.ShiftPosY( 110.0f );
		m_spriteTextReset.Show( true );
		m_spriteTextReset.Update( deltaTime );
		
		m_textDispGeneric[0].SetPos( bgOffset );
		m_textDispGeneric[0].ShiftPosY( 37.0f );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].Update( deltaTime );
		
		m_buttonNext.SetPos( bgOffset );
		// Puts the next button 84 units above the panel's bottom edge. For a scaled panel height
		// of 336 that is -168 + 84 = -84 from the panel position.
		m_buttonNext.ShiftPosY( -(m_spriteFade.GetScaledSizeY() * 0.5f) + 84.0f );
		m_buttonNext.Show( true );
		m_buttonNext.Update( deltaTime );
		
		if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEIN_0 )
		{
			if ( t >= 1.0f )
				SetSubState( XTitleOverlayManager.SUBSTATE.WAIT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.WAIT_0 )
		{
			if ( m_buttonNext.IsClicked() == true || Input.GetKeyDown(KeyCode.Escape) == true )
				SetSubState( XTitleOverlayManager.SUBSTATE.FADEOUT_0 );
		}
		else if ( m_subState == XTitleOverlayManager.SUBSTATE.FADEOUT_0 )
		{
			if ( t >= 1.0f )
				SetState( XTitleOverlayManager.STATE.SETTINGS );
		}
	}
	
	/// <summary>
	/// Stores the phase, restarts its timer and raises the change flag. The flag stays true until
	/// the start of the next Update.
	/// </summary>
	private void SetSubState( XTitleOverlayManager.SUBSTATE newSubState )
	{
		m_subState = newSubState;
		m_subStateTime = 0.0f;
		m_bSubStateChangeFlag = true;
	}
	
	/// <summary>
	/// Builds every widget once, hidden, with fixed atlas rectangles. The per-state handlers only
	/// move, show and hide these objects and never create new ones.
	/// </summary>
	private void BuildSprites()
	{
		// The panel is sized to the full screen. Enter handlers later shrink it vertically with
		// SetScaleY and move it with SetPosY, and it starts fully transparent.
		m_spriteFade = new JSprite( m_titleManager );
		m_spriteFade.Create( "SpriteManager_OverlayFade" );
		m_spriteFade.SetPixelPerfect( false );
		m_spriteFade.SetSize( m_titleManager.ScreenSize.x, m_titleManager.ScreenSize.y );
		m_spriteFade.SetAlpha( 0.0f );
		m_spriteFade.SetPosY( 0.0f );
		
		m_buttonPlay = new XSpriteButtonPlay( m_titleManager );
		m_buttonPlay.Create();
		m_buttonPlay.Show( false );
		
		m_buttonStats = new XSpriteButtonStats( m_titleManager );
		m_buttonStats.Create();
		m_buttonStats.Show( false );
		
		m_buttonOK = new XSpriteRoundButton( m_titleManager );
		m_buttonOK.Create( 0, 0 );
		m_buttonOK.Show( false );
		
		m_buttonCancel = new XSpriteRoundButton( m_titleManager );
		m_buttonCancel.Create( 128, 0 );
		m_buttonCancel.Show( false );
		
		m_buttonNext = new XSpriteRoundButton( m_titleManager );
		m_buttonNext.Create( 256, 0 );
		m_buttonNext.Show( false );
		
		m_buttonBack = new XSpriteRoundButton( m_titleManager );
		m_buttonBack.Create( 384, 0 );
		m_buttonBack.Show( false );
		
		m_buttonRanking = new XSpriteRoundButton( m_titleManager );
		m_buttonRanking.Create( 512, 0 );
		m_buttonRanking.Show( false );
		
		m_buttonSettings = new XSpriteRoundButton( m_titleManager );
		m_buttonSettings.Create( 640, 0 );
		m_buttonSettings.Show( false );
		
		m_buttonAbout = new XSpriteRoundButton( m_titleManager );
		m_buttonAbout.Create( 768, 0 );
		m_buttonAbout.Show( false );
		
		m_buttonSound = new XSpriteToggleButton( m_titleManager );
		m_buttonSound.Create( 896, 0 );
		m_buttonSound.Show( false );
		
		m_buttonMusic = new XSpriteToggleButton( m_titleManager );
		m_buttonMusic.Create( 896, 128 );
		m_buttonMusic.Show( false );
		
		m_buttonReset = new XSpriteRoundButton( m_titleManager );
		m_buttonReset.Create( 896, 256 );
		m_buttonReset.Show( false );
		
		m_buttonReset2 = new XSpriteRoundButton( m_titleManager );
		m_buttonReset2.Create( 768, 128 );
		// Input is not blocked after a click on this button, so the held-down time keeps counting
		// for the 5-second hold.
		m_buttonReset2.SetInputDisableDurationAfterClick( 0.0f );
		m_buttonReset2.Show( false );
		
		m_buttonWebsite = new XSpriteRoundButton( m_titleManager );
		m_buttonWebsite.Create( 896, 384 );
		m_buttonWebsite.Show( false );
		
		m_buttonTextRanking = new XSpriteButtonText( m_titleManager );
		m_buttonTextRanking.Create( 0, 512 );
		// Each label is moved 90 units down from whatever position it is given, which is why the
		// update handlers can copy a button's position straight onto its label.
		m_buttonTextRanking.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextRanking.Show( false );
		
		m_buttonTextSettings = new XSpriteButtonText( m_titleManager );
		m_buttonTextSettings.Create( 0, 544 );
		m_buttonTextSettings.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextSettings.Show( false );
		
		m_buttonTextAbout = new XSpriteButtonText( m_titleManager );
		m_buttonTextAbout.Create( 0, 576 );
		m_buttonTextAbout.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextAbout.Show( false );
		
		m_buttonTextSound = new XSpriteButtonText( m_titleManager );
		m_buttonTextSound.Create( 0, 608 );
		m_buttonTextSound.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextSound.Show( false );
		
		m_buttonTextMusic = new XSpriteButtonText( m_titleManager );
		m_buttonTextMusic.Create( 0, 640 );
		m_buttonTextMusic.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextMusic.Show( false );
		
		m_buttonTextReset = new XSpriteButtonText( m_titleManager );
		m_buttonTextReset.Create( 0, 672 );
		m_buttonTextReset.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextReset.Show( false );
		
		m_buttonTextWebsite = new XSpriteButtonText( m_titleManager );
		m_buttonTextWebsite.Create( 352, 544 );
		m_buttonTextWebsite.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextWebsite.Show( false );
		
		m_spriteTextSettings = new JSprite( m_titleManager );
		m_spriteTextSettings.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextSettings.SetPixelPerfect( false );
		m_spriteTextSettings.SetUVPos( 0, 832 );
		m_spriteTextSettings.SetUVSize( 256, 64 );
		m_spriteTextSettings.SetSize( 256, 64 );
		m_spriteTextSettings.Show( false );
		
		m_spriteTextStats = new JSprite( m_titleManager );
		m_spriteTextStats.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextStats.SetPixelPerfect( false );
		m_spriteTextStats.SetUVPos( 0, 896 );
		m_spriteTextStats.SetUVSize( 160, 64 );
		m_spriteTextStats.SetSize( 160, 64 );
		m_spriteTextStats.Show( false );
		
		m_spriteTextReset = new JSprite( m_titleManager );
		m_spriteTextReset.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextReset.SetPixelPerfect( false );
		m_spriteTextReset.SetUVPos( 160, 640 );
		m_spriteTextReset.SetUVSize( 320, 64 );
		m_spriteTextReset.SetSize( 320, 64 );
		m_spriteTextReset.Show( false );
		
		m_spriteTextSelect = new JSprite( m_titleManager );
		m_spriteTextSelect.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextSelect.SetPixelPerfect( false );
		m_spriteTextSelect.SetUVPos( 512, 576 );
		m_spriteTextSelect.SetUVSize( 352, 64 );
		m_spriteTextSelect.SetSize( 352, 64 );
		m_spriteTextSelect.Show( false );
		
		m_spriteTextAbout = new JSprite( m_titleManager );
		m_spriteTextAbout.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextAbout.SetPixelPerfect( false );
		m_spriteTextAbout.SetUVPos( 576, 960 );
		m_spriteTextAbout.SetUVSize( 192, 64 );
		m_spriteTextAbout.SetSize( 192, 64 );
		m_spriteTextAbout.Show( false );
		
		m_spriteTextLeaderboard = new JSprite( m_titleManager );
		m_spriteTextLeaderboard.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextLeaderboard.SetPixelPerfect( false );
		m_spriteTextLeaderboard.SetUVPos( 576, 768 );
		m_spriteTextLeaderboard.SetUVSize( 384, 64 );
		m_spriteTextLeaderboard.SetSize( 384, 64 );
		m_spriteTextLeaderboard.Show( false );
		
		m_spriteTextLeaderboards = new JSprite( m_titleManager );
		m_spriteTextLeaderboards.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextLeaderboards.SetPixelPerfect( false );
		m_spriteTextLeaderboards.SetUVPos( 576, 704 );
		m_spriteTextLeaderboards.SetUVSize( 416, 64 );
		m_spriteTextLeaderboards.SetSize( 416, 64 );
		m_spriteTextLeaderboards.Show( false );
		
		m_screenAbout = new JSprite( m_titleManager );
		m_screenAbout.Create( "SpriteManager_OverlayAbout" );
		m_screenAbout.SetPixelPerfect( false );
		m_screenAbout.SetUVPos( 0, 160 );
		m_screenAbout.SetUVSize( 512, 352 );
		m_screenAbout.SetSize( 512, 352 );
		m_screenAbout.Show( false );
		
		m_screenStats = new XStatsScreen( m_titleManager );
		m_screenStats.Create();
		m_screenStats.Show( false );
		
		m_spriteProgressBar = new XSpriteProgressBar( m_titleManager );
		m_spriteProgressBar.Create();
		m_spriteProgressBar.Show( false );
		
		// One button per world, each taking a 384×96 strip of the HUD atlas. The strip's V start
		// is 96*i + 256, giving 256, 352 and 448 for three worlds, so the strips are stacked rows.
		for ( int i=0; i<XGlobal.NUM_WORLDS; i++ )
		{
			m_buttonWorldList[i] = new JSpriteButton( m_titleManager );
			m_buttonWorldList[i].Create( "SpriteManager_OverlayHUD" );
			m_buttonWorldList[i].SetPixelPerfect( false );
			m_buttonWorldList[i].SetUVPos( 512, 96 * i + 256 );
			m_buttonWorldList[i].SetUVSize( 384, 96 );
			m_buttonWorldList[i].SetSize( 384, 96 );
			m_buttonWorldList[i].SetScale( 1.0f );
			// The scale offset set here is the one that the lock and medal copy each frame through
			// GetScaleOffset.
			m_buttonWorldList[i].SetupScaleOffset( 1.0f, 1.15f, 1.0f );
			// Colour used while the button is disabled, which happens for a locked world.
			m_buttonWorldList[i].SetDisabledColor( 1.0f, 0.3f, 0.4f );
			m_buttonWorldList[i].SetAudioDown( "Sound/ButtonDown0" );
			m_buttonWorldList[i].SetDrawLayer( 0 );
			m_buttonWorldList[i].Show( false );
		}
		
		for ( int i=0; i<XGlobal.NUM_WORLDS; i++ )
		{
			m_spriteMedalList[i] = new JSprite( m_titleManager );
			m_spriteMedalList[i].Create( "SpriteManager_OverlayHUD" );
			m_spriteMedalList[i].SetPixelPerfect( false );
			m_spriteMedalList[i].SetUVPos( 960, 768 );
			m_spriteMedalList[i].SetUVSize( 64, 96 );
			m_spriteMedalList[i].SetSize( 64, 96 );
			m_spriteMedalList[i].Show( false );
		}
		
		for ( int i=0; i<XGlobal.NUM_WORLDS; i++ )
		{
			m_spriteLockList[i] = new JSprite( m_titleManager );
			m_spriteLockList[i].Create( "SpriteManager_OverlayHUD" );
			m_spriteLockList[i].SetPixelPerfect( false );
			m_spriteLockList[i].SetUVPos( 704, 192 );
			m_spriteLockList[i].SetUVSize( 64, 64 );
			m_spriteLockList[i].SetSize( 64, 64 );
			// The locks use draw layer 10 while the world buttons use 0, so the two are ordered
			// apart when the HUD manager sorts.
			m_spriteLockList[i].SetDrawLayer( 10 );
			m_spriteLockList[i].Show( false );
		}
		
		for ( int i=0; i<4; i++ )
		{
			m_buttonRankingList[i] = new XSpriteRoundButton( m_titleManager );
			// Button 0 reuses the atlas rectangle of the main-menu ranking button. Buttons 1 to 3
			// share one rectangle and differ only by their labels.
			if ( i == 0 )
				m_buttonRankingList[i].Create( 512, 0 );
			else
				m_buttonRankingList[i].Create( 896, 512 );
			m_buttonRankingList[i].Show( false );
			
			m_buttonTextRankingList[i] = new XSpriteButtonText( m_titleManager );
			// Labels come from 32-unit-tall rows starting at V = 448, one row per index.
			m_buttonTextRankingList[i].Create( 192, 448 + (32*i) );
			m_buttonTextRankingList[i].SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
			m_buttonTextRankingList[i].Show( false );
		}
		
		for ( int i=0; i<MAX_TEXTDISP_GENERIC; i++ )
		{
			m_textDispGeneric[i] = new JTextDisplay( m_titleManager );
			// Text and number pools read the same SpriteManager_Text atlas with identical glyph
			// arguments, so labels and numbers render in one font.
			m_textDispGeneric[i].Create( "SpriteManager_Text",
											"ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789.,:-+/*%()!?",
											new JIntVector2( 288, 0 ),
											new JIntVector2( 72, 512 ),
											new JIntVector2( 3, 16 ) );
			// 32 characters per line. The longest fixed message here, the deletion notice, is 31
			// characters.
			m_textDispGeneric[i].SetMaxTextLength( 32 );
			m_textDispGeneric[i].SetWidthScaleOfCharacter( ' ', 0.6f );
			m_textDispGeneric[i].SetWidthScaleOfCharacter( '.', 0.6f );
			m_textDispGeneric[i].SetSpacing( -0.15f );
			m_textDispGeneric[i].SetAlign( JTextDisplay.ALIGN.CENTER );
			m_textDispGeneric[i].Show( false );
			m_textDispGeneric[i].DoUpdateDisplay();
		}
		
		for ( int i=0; i<MAX_NUMBERDISP_GENERIC; i++ )
		{
			m_numDispGeneric[i] = new JNumberDisplay( m_titleManager );
			m_numDispGeneric[i].Create( "SpriteManager_Text",
										"ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789.,:-+/*%()!?",
										new JIntVector2( 288, 0 ),
										new JIntVector2( 72, 512 ),
										new JIntVector2( 3, 16 ) );
			// Numbers show up to 6 digits. SetShowZero(false) is a JNumberDisplay setting applied
			// to the whole pool.
			m_numDispGeneric[i].SetNumDigits( 6 );
			m_numDispGeneric[i].SetShowZero( false );
			m_numDispGeneric[i].SetWidthScaleOfCharacter( ' ', 0.6f );
			m_numDispGeneric[i].SetWidthScaleOfCharacter( '.', 0.6f );
			m_numDispGeneric[i].SetSpacing( -0.20f );
			m_numDispGeneric[i].SetAlign( JTextDisplay.ALIGN.CENTER );
			m_numDispGeneric[i].Show( false );
			m_numDispGeneric[i].DoUpdateDisplay();
		}
		
		// Sorting runs once, after all HUD-atlas sprites exist, so the draw layers set above are
		// taken into account.
		JSprite.SortDrawingOrder( "SpriteManager_OverlayHUD" );
	}
	
	/// <summary>
	/// Returns every pooled display to its built state: zero position and offset, white, centred
	/// and hidden. Number slots also lose any prefix character and text. The change is pushed to
	/// the display at once, because a hidden slot may not be updated again.
	/// </summary>
	private void ResetAllTextDispGeneric()
	{
		for ( int i=0; i<MAX_TEXTDISP_GENERIC; i++ )
		{
			m_textDispGeneric[i].SetPos( 0.0f, 0.0f );
			m_textDispGeneric[i].SetPosOffset( 0.0f, 0.0f );
			m_textDispGeneric[i].SetColor( XGlobal.COLOR_WHITE );
			m_textDispGeneric[i].SetAlign( JTextDisplay.ALIGN.CENTER );
			m_textDispGeneric[i].Show( false );
			m_textDispGeneric[i].DoUpdateDisplay();
		}
		
		for ( int i=0; i<MAX_NUMBERDISP_GENERIC; i++ )
		{
			m_numDispGeneric[i].SetPos( 0.0f, 0.0f );
			m_numDispGeneric[i].SetPosOffset( 0.0f, 0.0f );
			m_numDispGeneric[i].SetColor( XGlobal.COLOR_WHITE );
			m_numDispGeneric[i].SetAlign( JTextDisplay.ALIGN.CENTER );
			m_numDispGeneric[i].SetPrefixChar( '\0' );
			m_numDispGeneric[i].SetShowText( false );
			m_numDispGeneric[i].Show( false );
			m_numDispGeneric[i].DoUpdateDisplay();
		}
	}
	
	/// <summary>
	/// Places two displays side by side as one group centred on their shared position, with a gap
	/// between them. It works only through X offsets, so later SetPos calls move the pair without
	/// undoing the spacing. Both displays are refreshed first so their widths match the current
	/// text.
	/// </summary>
	private void _CenterTwoText( JTextDisplay textDisp0, JTextDisplay textDisp1, float gap )
	{
		textDisp0.DoUpdateDisplay();
		textDisp1.DoUpdateDisplay();
		
		// Half the total width of the pair. With widths 100 and 60 and gap 8: centerX = 84, the
		// first offset is -84 + 50 = -34 and the second is 84 - 30 = 54, so the pair spans -84 to
		// 84 with the gap from 16 to 24.
		float centerX = (textDisp0.GetDisplayWidth() + textDisp1.GetDisplayWidth() + gap) * 0.5f;
		textDisp0.SetPosOffsetX( -centerX + textDisp0.GetDisplayWidth() * 0.5f );
		textDisp1.SetPosOffsetX( centerX - textDisp1.GetDisplayWidth() * 0.5f );
	}
};
