using UnityEngine;

/// <summary>
/// Marks a grid cell that the selected bomb will hit.
/// </summary>
public class XSpriteHighlight : JSprite
{
	public XSpriteHighlight( JManager manager ) : base( manager )
	{
	}

	public void Create()
	{
		Create( "SpriteManager_Grid" );
		SetUVPos( 0, 0 );
		SetUVSize( 64, 64 );
		SetSize( XGlobal.SIZE_GRID, XGlobal.SIZE_GRID );
		Show( false );
	}
}
