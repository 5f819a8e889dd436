using UnityEngine;

/// <summary>
/// The main menu's big stats button, below the play button.
/// </summary>
public class XSpriteButtonStats : JSpriteButton
{
	public XSpriteButtonStats( JManager manager ) : base( manager )
	{
	}

	public void Create()
	{
		Create( "SpriteManager_OverlayHUD" );
		SetPixelPerfect( false );
		SetUVPos( 0, 256 );
		SetUVSize( 384, 96 );
		SetSize( 384, 96 );
		SetupScaleOffset( 1.0f, 1.1f, 1.0f );
		SetAudioDown( "Sound/ButtonDown0" );
	}
}
