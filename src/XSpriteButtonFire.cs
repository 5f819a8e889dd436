using UnityEngine;

/// <summary>
/// Fires the selected bomb at the target cell.
/// </summary>
public class XSpriteButtonFire : JSpriteButton
{
	public XSpriteButtonFire( JManager manager ) : base( manager )
	{
	}

	public void Create()
	{
		Create( "SpriteManager_HUD" );
		SetUVPos( 384, 416 );
		SetUVSize( 120, 80 );
		SetSize( 120, 80 );
		SetupScaleOffset( 1.0f, 1.1f, 1.0f );
		SetAudioDown( "Sound/ButtonDown0" );
	}
}
