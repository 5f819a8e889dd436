using UnityEngine;

/// <summary>
/// One source for sounds and one for music. A path under "Music/" loops on the music source and
/// replaces the tune; any other path plays once on the sound source.
/// </summary>
public class JAudioManager
{
	public enum TYPE
	{
		SOUND,
		MUSIC,
	}

	AudioSource[] m_sourceList = new AudioSource[2];
	float[] m_fadeDuration = new float[2];
	float[] m_fadeTime = new float[2];

	public JAudioManager( GameObject gameObject )
	{
		for( int i = 0; i < m_sourceList.Length; i++ )
		{
			m_sourceList[i] = gameObject.AddComponent<AudioSource>();
		}
	}

	public void Play( string path )
	{
		TYPE type = path.StartsWith( "Music/" ) ? TYPE.MUSIC : TYPE.SOUND;
		AudioSource source = m_sourceList[(int)type];
		if( (type == TYPE.MUSIC) && (source.clip != null) )
		{
			source.Stop();
		}
		source.clip = Resources.Load( path );
		source.loop = (type == TYPE.MUSIC);
		source.volume = 1f;
		// A new play cancels a fade-out still running on that source.
		m_fadeDuration[(int)type] = 0f;
		source.Play();
	}

	public void MuteSound( bool bMute )
	{
		m_sourceList[(int)TYPE.SOUND].mute = bMute;
	}

	public void MuteMusic( bool bMute )
	{
		m_sourceList[(int)TYPE.MUSIC].mute = bMute;
	}

	public void StartFadeOut( TYPE type, float duration )
	{
		m_fadeDuration[(int)type] = duration;
		m_fadeTime[(int)type] = 0f;
	}

	public void Update( float deltaTime )
	{
		for( int i = 0; i < m_sourceList.Length; i++ )
		{
			if( m_fadeDuration[i] > 0f )
			{
				m_fadeTime[i] += deltaTime;
				m_sourceList[i].volume = JTools.InterpolateLinear( 1f, 0f, m_fadeTime[i] / m_fadeDuration[i] );
				if( m_fadeTime[i] >= m_fadeDuration[i] )
				{
					m_sourceList[i].Stop();
					m_fadeDuration[i] = 0f;
				}
			}
		}
	}
}
