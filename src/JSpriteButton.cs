using UnityEngine;

/// <summary>
/// A sprite that takes touches. A press that starts inside it while it is enabled, shown and past
/// its input-disable time is a click, for that frame only.
/// </summary>
public class JSpriteButton : JSprite
{
	bool m_bEnabled = true;
	bool m_bClicked = false;
	bool m_bPressed = false;
	float m_buttonDownDuration = 0f;
	float m_inputDisableTime = 0f;
	float m_inputDisableDuration = 0.3f;
	string m_audioDown = null;
	float m_scaleOffsetNormal = 1f;
	float m_scaleOffsetPressed = 1f;
	float m_scaleOffsetDisabled = 1f;
	Color m_disabledColor = new Color( 0.5f, 0.5f, 0.5f );

	public JSpriteButton( JManager manager ) : base( manager )
	{
	}

	public override void Update( float deltaTime )
	{
		m_bClicked = false;
		m_inputDisableTime = System.Math.Max( m_inputDisableTime - deltaTime, 0f );

		bool bInside = Input.GetMouseButton( 0 ) && CheckCollision( m_manager.TouchPos );
		if( IsResponsive() && bInside && Input.GetMouseButtonDown( 0 ) )
		{
			m_bClicked = true;
			m_bPressed = true;
			m_buttonDownDuration = 0f;
			m_inputDisableTime = m_inputDisableDuration;
			if( m_audioDown != null )
			{
				m_manager.AudioManager.Play( m_audioDown );
			}
		}
		m_bPressed &= bInside;

		// Counts only while held inside and responsive; letting go or sliding off starts it over.
		if( m_bPressed && IsResponsive() )
		{
			m_buttonDownDuration += deltaTime;
		}
		else
		{
			m_buttonDownDuration = 0f;
		}

		if( !m_bEnabled )
		{
			SetScaleOffset( m_scaleOffsetDisabled );
		}
		else
		{
			SetScaleOffset( m_bPressed ? m_scaleOffsetPressed : m_scaleOffsetNormal );
		}
	}

	bool IsResponsive()
	{
		return m_bEnabled && IsShown() && (m_inputDisableTime <= 0f);
	}

	public bool IsClicked() { return m_bClicked; }
	public float GetButtonDownDuration() { return m_buttonDownDuration; }
	public bool IsEnabled() { return m_bEnabled; }
	public void SetAudioDown( string audioDown ) { m_audioDown = audioDown; }
	public void SetInputDisableDurationAfterClick( float duration ) { m_inputDisableDuration = duration; }
	public void SetDisabledColor( float r, float g, float b ) { m_disabledColor = new Color( r, g, b ); }

	public void SetEnabled( bool bEnabled )
	{
		m_bEnabled = bEnabled;
		SetColor( bEnabled ? new Color( 1f, 1f, 1f ) : m_disabledColor );
	}

	public void SetupScaleOffset( float normal, float pressed, float disabled )
	{
		m_scaleOffsetNormal = normal;
		m_scaleOffsetPressed = pressed;
		m_scaleOffsetDisabled = disabled;
	}
}
