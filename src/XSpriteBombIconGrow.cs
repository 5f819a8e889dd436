using UnityEngine;

/// <summary>
/// The glow behind the selected bomb icon.
/// </summary>
public class XSpriteBombIconGrow : JSprite
{
	public XSpriteBombIconGrow( JManager manager ) : base( manager )
	{
	}

	public void Create()
	{
		Create( "SpriteManager_HUD" );
		SetUVPos( 0, 80 );
		SetUVSize( XSpriteBombIcon.SizeX, XSpriteBombIcon.SizeX );
		SetSize( XSpriteBombIcon.SizeX, XSpriteBombIcon.SizeX );
		SetDrawLayer( -1 );
	}
}
