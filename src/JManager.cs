using UnityEngine;

/// <summary>
/// Base of a scene's start class, handed to every sprite. The screen is 640 x 960 world units with
/// the origin at its centre; the touch is read in screen pixels with the origin bottom left.
/// </summary>
public class JManager : MonoBehaviour
{
	JAudioManager m_audioManager;

	public Vector2 ScreenSize
	{
		get { return new Vector2( 640f, 960f ); }
	}

	public JAudioManager AudioManager
	{
		get
		{
			if( m_audioManager == null )
			{
				m_audioManager = new JAudioManager( gameObject );
			}
			return m_audioManager;
		}
	}

	public Vector2 TouchPos
	{
		get { return (Vector2)Input.mousePosition - ScreenSize * 0.5f; }
	}
}
