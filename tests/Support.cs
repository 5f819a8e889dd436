using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each test starts as a fresh install: its own PlayerPrefs file, XGlobal to be initialised again,
/// a new leaderboard, no scores on Game Center and no sprites left by an earlier test's scene.
/// </summary>
static class Support
{
	public static void Reset()
	{
		PlayerPrefs.path = Path.Combine( Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString( "N" ) + ".txt" );
		XGlobal.m_bInitialized = false;
		XGlobal.DEBUG = false;
		XGlobal.m_world = 0;
		typeof( XGlobal ).GetField( "m_leaderboard", BindingFlags.NonPublic | BindingFlags.Static ).SetValue( null, new XLeaderboard() );
		((System.Collections.IDictionary)typeof( JSprite ).GetField( "s_layerList", BindingFlags.NonPublic | BindingFlags.Static ).GetValue( null )).Clear();
		GameCenterBinding.bestScores.Clear();
		GameCenterBinding.signedIn = false;
		GameCenterBinding.refuseSignIn = false;
		Application.platform = RuntimePlatform.IPhonePlayer;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Input.SetFrame( false, Vector3.zero, KeyCode.None );
	}

	public static Player Start( params string[] options )
	{
		Reset();
		return new Player( options );
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public static string Run( Player player, params string[] commands )
	{
		TextWriter stdout = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut( output );
		try
		{
			foreach( string command in commands )
			{
				player.Command( command );
			}
		}
		finally
		{
			Console.SetOut( stdout );
		}
		return output.ToString();
	}

	/// <summary>Taps a point given in world units.</summary>
	public static string Tap( Player player, Vector2 pos )
	{
		return Run( player, string.Format( "tap {0} {1}", pos.x + 320f, pos.y + 480f ) );
	}

	public static T Field<T>( object target, string name )
	{
		for( Type type = target.GetType(); type != null; type = type.BaseType )
		{
			FieldInfo field = type.GetField( name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public );
			if( field != null )
			{
				return (T)field.GetValue( target );
			}
		}
		throw new MissingFieldException( name );
	}

	public static XTitleOverlayManager Overlay( Player player )
	{
		return ((XTitleManager)player.Manager).OverlayManager;
	}

	public static XGameManager Game( Player player )
	{
		return (XGameManager)player.Manager;
	}
}
