// The host's part that the engine plays in a build: it loads a scene, calls its start class's
// Start() and then Update() once a frame at 60 frames a second, as an iPhone, with the touch and
// keys read from the player's commands; a scene that is left gets OnDestroy() first. It stops when
// the game calls Application.Quit().
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public class Player
{
	public const float FRAME_TIME = 1f / 60f;

	static readonly string[] TITLE_LAYERS = { "SpriteManager_StopSign", "SpriteManager_ProgressBar", "SpriteManager_OverlayAbout", "SpriteManager_OverlayFade" };

	string m_scene;
	JManager m_manager;
	bool m_bStopped = false;
	Vector3 m_mousePos = Vector3.zero;

	/// <summary>
	/// Options: --seed N, --debug, --no-signin, --offline.
	/// </summary>
	public Player( string[] options )
	{
		int seed = Array.IndexOf( options, "--seed" );
		if( seed >= 0 )
		{
			UnityEngine.Random.seed = int.Parse( options[seed + 1] );
		}
		XGlobal.DEBUG = Array.IndexOf( options, "--debug" ) >= 0;
		GameCenterBinding.refuseSignIn = Array.IndexOf( options, "--no-signin" ) >= 0;
		GameCenterBinding.signedIn = false;
		Application.internetReachability = (Array.IndexOf( options, "--offline" ) >= 0) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		Application.platform = RuntimePlatform.IPhonePlayer;
		Application.quitRequested = false;
		Application.levelToLoad = null;
		LoadScene( "Title" );
	}

	public string Scene { get { return m_scene; } }
	public JManager Manager { get { return m_manager; } }
	public bool Stopped { get { return m_bStopped; } }

	public void LoadScene( string scene )
	{
		Console.WriteLine( "Scene " + scene );
		GameObject.DestroyAll();
		m_scene = scene;
		if( scene == "Title" )
		{
			foreach( string layer in TITLE_LAYERS )
			{
				new GameObject( layer );
			}
			m_manager = new GameObject( "TitleManager" ).AddComponent<XTitleManager>();
		}
		else
		{
			m_manager = new GameObject( "GameManager" ).AddComponent<XGameManager>();
		}
		Call( "Start" );
	}

	void Call( string message )
	{
		m_manager.GetType().GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ).Invoke( m_manager, null );
	}

	/// <summary>
	/// One frame, with the mouse held or not at the given screen pixel and the key pressed.
	/// </summary>
	public void Frame( bool bMouseHeld, KeyCode key )
	{
		if( m_bStopped )
		{
			return;
		}
		Input.SetFrame( bMouseHeld, m_mousePos, key );
		Time.deltaTime = FRAME_TIME;
		Call( "Update" );
		if( Application.quitRequested )
		{
			Console.WriteLine( "Quit" );
			m_bStopped = true;
		}
		else if( Application.levelToLoad != null )
		{
			string scene = Application.levelToLoad;
			Application.levelToLoad = null;
			Call( "OnDestroy" );
			LoadScene( scene );
		}
	}

	void Frames( float seconds, bool bMouseHeld )
	{
		int frames = (int)Math.Round( seconds / FRAME_TIME );
		for( int i = 0; i < frames; i++ )
		{
			Frame( bMouseHeld, KeyCode.None );
		}
	}

	/// <summary>
	/// One command: wait SECONDS, tap X Y, hold X Y SECONDS, key Escape, dump. X and Y are screen
	/// pixels of the 640 x 960 screen, origin bottom left.
	/// </summary>
	public void Command( string line )
	{
		string[] words = line.Split( new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries );
		if( (words.Length == 0) || words[0].StartsWith( "#" ) )
		{
			return;
		}
		Console.WriteLine( "> " + line.Trim() );
		if( (words[0] == "tap") || (words[0] == "hold") )
		{
			m_mousePos = new Vector3( float.Parse( words[1] ), float.Parse( words[2] ), 0f );
			Frame( true, KeyCode.None );
			if( words[0] == "hold" )
			{
				Frames( float.Parse( words[3] ) - FRAME_TIME, true );
			}
			Frame( false, KeyCode.None );
		}
		else if( words[0] == "wait" )
		{
			Frames( float.Parse( words[1] ), false );
		}
		else if( words[0] == "key" )
		{
			Frame( false, (KeyCode)Enum.Parse( typeof( KeyCode ), words[1] ) );
		}
		else if( words[0] == "dump" )
		{
			Dump();
		}
		else
		{
			Console.WriteLine( "Unknown command: " + words[0] );
		}
	}

	public void Dump()
	{
		Console.WriteLine( "scene: " + m_scene );
		XTitleManager titleManager = m_manager as XTitleManager;
		if( titleManager != null )
		{
			XTitleOverlayManager overlay = titleManager.OverlayManager;
			Console.WriteLine( "overlay: " + overlay.State + " " + overlay.SubState + " result " + overlay.Result );
		}
		Console.WriteLine( "world: " + XGlobal.m_world + " level: " + XGlobal.m_level + " score: " + XGlobal.Score + " rank: " + XGlobal.GetRankName( XGlobal.m_rank ) );
		Console.WriteLine( "sound: " + (XGlobal.m_bSoundOn ? "on" : "off") + " music: " + (XGlobal.m_bMusicOn ? "on" : "off") );
		Console.WriteLine( "high score: " + string.Join( " ", XGlobal.m_highScore ) );
		Console.WriteLine( "games played: " + string.Join( " ", XGlobal.m_numGamesPlayed ) );
		Console.WriteLine( "games won: " + string.Join( " ", XGlobal.m_numGamesWon ) );
		Console.WriteLine( "ships sunk: " + string.Join( " ", XGlobal.m_numShipsSunk ) );
		Console.WriteLine( "highest level: " + string.Join( " ", XGlobal.m_highestLevelReached ) );
		Console.WriteLine( "medals: " + string.Join( " ", XGlobal.m_medalAwarded ) );
		Console.WriteLine( "unlocked: " + string.Join( " ", XGlobal.m_worldUnlocked ) );
		Console.WriteLine( "submit: " + string.Join( " ", XGlobal.m_requireSubmit ) );
		Console.WriteLine( "game center: " + XGlobal.Leaderboard.GetPlayerStatusMsg() + ", " + XGlobal.Leaderboard.GetScoreStatusMsg() );
		XGameManager gameManager = m_manager as XGameManager;
		if( gameManager != null )
		{
			string bombs = "";
			for( int i = 0; i < (int)XBOMB_TYPE.NUM; i++ )
			{
				bombs += " " + (XBOMB_TYPE)i + "=" + gameManager.HUDManager.GetBombCount( (XBOMB_TYPE)i );
			}
			Console.WriteLine( "bombs:" + bombs );
			Console.WriteLine( "selected: " + gameManager.HUDManager.GetSelectedBombType() + " ships left: " + gameManager.HUDManager.FindTotalShipCount() );
		}

		// What the screen shows: each shown text at its screen pixel, then the grid, top row first.
		Console.WriteLine( "screen:" );
		foreach( JSprite sprite in JSprite.GetAllSprites() )
		{
			JTextDisplay textDisp = sprite as JTextDisplay;
			if( (textDisp != null) && textDisp.IsShown() && (textDisp.GetDisplayText() != string.Empty) )
			{
				Vector2 pos = textDisp.GetDrawPos() + m_manager.ScreenSize * 0.5f;
				Console.WriteLine( "  " + (int)Math.Round( pos.x ) + " " + (int)Math.Round( pos.y ) + " " + textDisp.GetDisplayText() );
			}
		}
		if( gameManager != null )
		{
			Console.WriteLine( "grid:" );
			XGridManager grid = gameManager.GridManager;
			for( int y = grid.GridNum.y - 1; y >= 0; y-- )
			{
				string row = "  ";
				for( int x = 0; x < grid.GridNum.x; x++ )
				{
					XGridInfo cell = grid.GetGridInfo( x, y );
					bool bRevealed = (cell.m_shipRef != null) && !cell.m_shipRef.IsHidden();
					row += cell.Highlighted ? "+" : bRevealed ? XShip.GetShipSize( cell.ShipType ).ToString() : cell.m_spriteFlagRef.IsShown() ? "x" : ".";
				}
				Console.WriteLine( row );
			}
		}
	}

	/// <summary>
	/// dotnet run --project example [options] [commands file]; without a file the commands come
	/// from standard input.
	/// </summary>
	public static void Main( string[] args )
	{
		string path = null;
		for( int i = 0; i < args.Length; i++ )
		{
			if( args[i] == "--seed" )
			{
				i++;
			}
			else if( !args[i].StartsWith( "--" ) )
			{
				path = args[i];
			}
		}
		Player player = new Player( args );
		TextReader reader = (path != null) ? new StreamReader( path ) : Console.In;
		string line;
		while( !player.Stopped && ((line = reader.ReadLine()) != null) )
		{
			player.Command( line );
		}
	}
}
