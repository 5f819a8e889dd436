// Stand-in for the Unity engine, which cannot be had here: only the types and members that the
// game's scripts call, doing plain work in memory. Nothing is drawn and no sound is played; the
// player in example/ does the engine's part of loading a scene and running frames.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	//----------------------------------------------------------
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color( float r, float g, float b ) : this( r, g, b, 1f )
		{
		}

		public Color( float r, float g, float b, float a )
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	//----------------------------------------------------------
	public struct Vector2
	{
		public float x;
		public float y;

		public static Vector2 zero { get { return new Vector2( 0f, 0f ); } }

		public Vector2( float x, float y )
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +( Vector2 a, Vector2 b ) { return new Vector2( a.x + b.x, a.y + b.y ); }
		public static Vector2 operator -( Vector2 a, Vector2 b ) { return new Vector2( a.x - b.x, a.y - b.y ); }
		public static Vector2 operator *( Vector2 a, float d ) { return new Vector2( a.x * d, a.y * d ); }

		public static implicit operator Vector3( Vector2 v ) { return new Vector3( v.x, v.y, 0f ); }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }

		public override string ToString() { return string.Format( "({0:0.0}, {1:0.0})", x, y ); }
	}

	//----------------------------------------------------------
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public static Vector3 zero { get { return new Vector3( 0f, 0f, 0f ); } }

		public Vector3( float x, float y ) : this( x, y, 0f )
		{
		}

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
	}

	//----------------------------------------------------------
	public enum KeyCode
	{
		None,
		Escape,
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		IPhonePlayer,
		Android,
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork,
	}

	//----------------------------------------------------------
	public static class Debug
	{
		public static void Log( object message )
		{
			Console.WriteLine( message );
		}
	}

	//----------------------------------------------------------
	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform = RuntimePlatform.OSXEditor;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>Set by Quit; the player stops when it reads it.</summary>
		public static bool quitRequested = false;
		/// <summary>Set by LoadLevel; the player loads this scene after the frame and clears it.</summary>
		public static string levelToLoad = null;

		public static void Quit()
		{
			quitRequested = true;
		}

		/// <summary>
		/// This only prints the address, where Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL( string url )
		{
			Console.WriteLine( "OpenURL " + url );
		}

		public static void LoadLevel( string name )
		{
			levelToLoad = name;
		}
	}

	//----------------------------------------------------------
	public static class Time
	{
		public static float deltaTime = 0f;
		public static float maximumDeltaTime = 0.3333333f;
	}

	//----------------------------------------------------------
	/// <summary>
	/// Integers kept by key and written through, one "key=value" a line, to the file at path.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = System.IO.Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create ), "unity-playerprefs", "PlayerPrefs.txt" );

		static string s_loadedPath = null;
		static Dictionary<string, int> s_values = new Dictionary<string, int>();

		static Dictionary<string, int> Values
		{
			get
			{
				// UnityEngine: The file is read again on first use and whenever path differs from
				// the path last read.
				if( s_loadedPath != path )
				{
					s_loadedPath = path;
					s_values.Clear();
					if( File.Exists( path ) )
					{
						foreach( string line in File.ReadAllLines( path ) )
						{
							int split = line.LastIndexOf( '=' );
							if( split > 0 )
							{
								s_values[line.Substring( 0, split )] = int.Parse( line.Substring( split + 1 ) );
							}
						}
					}
				}
				return s_values;
			}
		}

		public static int GetInt( string key, int defaultValue )
		{
			int value;
			return Values.TryGetValue( key, out value ) ? value : defaultValue;
		}

		/// <summary>
		/// The whole file is rewritten on every call, where Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt( string key, int value )
		{
			Values[key] = value;
			Directory.CreateDirectory( System.IO.Path.GetDirectoryName( System.IO.Path.GetFullPath( path ) ) );
			List<string> lines = new List<string>();
			foreach( KeyValuePair<string, int> pair in s_values )
			{
				lines.Add( pair.Key + "=" + pair.Value );
			}
			File.WriteAllLines( path, lines );
		}
	}

	//----------------------------------------------------------
	/// <summary>
	/// Mouse and key state of the current frame, which the player sets before each frame.
	/// </summary>
	public static class Input
	{
		/// <summary>In screen pixels, origin bottom left.</summary>
		public static Vector3 mousePosition = Vector3.zero;

		static bool s_mouseHeld = false;
		static bool s_mouseDown = false;
		static KeyCode s_keyDown = KeyCode.None;

		public static bool GetKeyDown( KeyCode key )
		{
			return (key != KeyCode.None) && (key == s_keyDown);
		}

		/// <summary>
		/// Only button 0 is ever reported held, where Unity also tracks the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton( int button )
		{
			return (button == 0) && s_mouseHeld;
		}

		public static bool GetMouseButtonDown( int button )
		{
			return (button == 0) && s_mouseDown;
		}

		/// <summary>The player's setter: a press counts as down in the first frame it is held.</summary>
		public static void SetFrame( bool mouseHeld, Vector3 position, KeyCode keyDown )
		{
			s_mouseDown = mouseHeld && !s_mouseHeld;
			s_mouseHeld = mouseHeld;
			mousePosition = position;
			s_keyDown = keyDown;
		}
	}

	//----------------------------------------------------------
	public static class Random
	{
		/// <summary>
		/// Numbers come from System.Random, so a seed gives other sequences than it would in Unity.
		/// </summary>
		static System.Random s_random = new System.Random();

		public static int seed
		{
			set { s_random = new System.Random( value ); }
		}

		/// <summary>From min included to max excluded.</summary>
		public static int Range( int min, int max )
		{
			return (max <= min) ? min : s_random.Next( min, max );
		}
	}

	//----------------------------------------------------------
	public class Component
	{
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component
	{
	}

	public class Renderer
	{
		public bool enabled = true;
	}

	//----------------------------------------------------------
	public class GameObject
	{
		static List<GameObject> s_objectList = new List<GameObject>();

		public string name;
		public Renderer renderer = new Renderer();

		public GameObject( string name )
		{
			this.name = name;
			s_objectList.Add( this );
		}

		public static GameObject Find( string name )
		{
			return s_objectList.Find( o => o.name == name );
		}

		/// <summary>The player's part of unloading a scene.</summary>
		public static void DestroyAll()
		{
			s_objectList.Clear();
		}

		/// <summary>
		/// The component is not kept on the object, unlike Unity, where it stays attached and
		/// GetComponent finds it again.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			return component;
		}
	}

	//----------------------------------------------------------
	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool mute;

		public void Play()
		{
			Console.WriteLine( "Audio play " + ((clip != null) ? clip.name : "-") + (mute ? " (muted)" : "") );
		}

		public void Stop()
		{
			Console.WriteLine( "Audio stop " + ((clip != null) ? clip.name : "-") + (mute ? " (muted)" : "") );
		}
	}

	//----------------------------------------------------------
	public static class Resources
	{
		/// <summary>No sound files ship: a blank placeholder clip named by its path.</summary>
		public static AudioClip Load( string path )
		{
			// Unity gives null for a path with no asset; here any path gives a clip.
			AudioClip clip = new AudioClip();
			clip.name = path;
			return clip;
		}
	}
}
