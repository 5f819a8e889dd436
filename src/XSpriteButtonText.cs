using UnityEngine;

/// <summary>
/// A 160 x 32 label drawn under a round button.
/// </summary>
public class XSpriteButtonText : JSprite
{
	public XSpriteButtonText( JManager manager ) : base( manager )
	{
	}

	public void Create( int u, int v )
	{
		Create( "SpriteManager_OverlayHUD" );
		SetPixelPerfect( false );
		SetUVPos( u, v );
		SetUVSize( 160, 32 );
		SetSize( 160, 32 );
	}
}
