/*
 * Fades the marker in or out over 0.3 seconds, using one timer and a direction flag. StartFadeOut
 * leaves the flag shown, so Update can fade it and then hide it when the fade ends.
 */
using UnityEngine;

/// <summary>
/// The marker left on a bombed cell, until the ship under it is revealed.
/// </summary>
public class XSpriteFlag : JSprite
{
	private const float FADE_DURATION = 0.3f;

	private float m_fadeTime = 0f;
	private bool m_bFadeIn = false;

	public XSpriteFlag( JManager manager ) : base( manager )
	{
	}

	public void Create()
	{
		Create( "SpriteManager_Grid" );
		SetUVPos( 64, 0 );
		SetUVSize( 64, 64 );
		SetSize( 48, 48 );
		Show( false );
	}

	public void StartFadeIn()
	{
		m_bFadeIn = true;
		m_fadeTime = 0f;
		SetAlpha( 0f );
		Show( true );
	}

	public void StartFadeOut()
	{
		m_bFadeIn = false;
		m_fadeTime = 0f;
	}

	public override void Update( float deltaTime )
	{
		// Hidden flags are not aged, so a faded-out flag stays as it is until StartFadeIn resets
		// it.
		if( IsShown() )
		{
			m_fadeTime += deltaTime;
			float t = m_fadeTime / FADE_DURATION;
			SetAlpha( m_bFadeIn ? JTools.InterpolateLinear( 0f, 1f, t ) : JTools.InterpolateLinear( 1f, 0f, t ) );
			if( !m_bFadeIn && (t >= 1f) )
			{
				Show( false );
			}
		}
	}
}
