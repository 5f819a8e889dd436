/*
 * Sets up the play button from a 384 x 128 region of the overlay atlas, drawn at the same size,
 * with a press sound.
 */
using UnityEngine;

/// <summary>
/// The main menu's big play button.
/// </summary>
public class XSpriteButtonPlay : JSpriteButton
{
	public XSpriteButtonPlay( JManager manager ) : base( manager )
	{
	}

	public void Create()
	{
		Create( "SpriteManager_OverlayHUD" );
		SetPixelPerfect( false );
		SetUVPos( 0, 128 );
		SetUVSize( 384, 128 );
		SetSize( 384, 128 );
		SetupScaleOffset( 1.0f, 1.1f, 1.0f );
		SetAudioDown( "Sound/ButtonDown0" );
	}
}
