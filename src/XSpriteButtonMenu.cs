using UnityEngine;

/// <summary>
/// Gives up the game and goes back to the title.
/// </summary>
public class XSpriteButtonMenu : JSpriteButton
{
	public XSpriteButtonMenu( JManager manager ) : base( manager )
	{
	}

	public void Create()
	{
		Create( "SpriteManager_HUD" );
		SetUVPos( 384, 352 );
		SetUVSize( 64, 64 );
		SetSize( 64, 64 );
		SetupScaleOffset( 1.0f, 1.1f, 1.0f );
		SetAudioDown( "Sound/ButtonDown0" );
	}
}
