using UnityEngine;

/// <summary>
/// A 128 x 128 round button at the given atlas cell.
/// </summary>
public class XSpriteRoundButton : JSpriteButton
{
	public XSpriteRoundButton( JManager manager ) : base( manager )
	{
	}

	public void Create( int u, int v )
	{
		Create( "SpriteManager_OverlayHUD" );
		SetPixelPerfect( false );
		SetUVPos( u, v );
		SetUVSize( 128, 128 );
		SetSize( 128, 128 );
		SetupScaleOffset( 1.0f, 1.15f, 1.0f );
		SetAudioDown( "Sound/ButtonDown0" );
	}
}
