using UnityEngine;

/// <summary>
/// A ship type's icon in the HUD, as wide as the ship is long. StartFlash blinks it for a moment
/// when one of its ships is hit.
/// </summary>
public class XSpriteShipIcon : JSprite
{
	private const float SIZE_CELL = 10f;
	private const float FLASH_DURATION = 0.5f;

	private XSHIP_TYPE m_shipType;
	private float m_flashTime = 0f;

	public XSpriteShipIcon( JManager manager, XSHIP_TYPE shipType ) : base( manager )
	{
		m_shipType = shipType;
	}

	public float VisualWidth
	{
		get { return GetScaledSizeX(); }
	}

	public void Create()
	{
		Create( "SpriteManager_HUD" );
		SetUVPos( 0, 160 + 20 * (int)m_shipType );
		SetUVSize( 10 * XShip.GetShipSize( m_shipType ), 20 );
		SetSize( SIZE_CELL * XShip.GetShipSize( m_shipType ), 20f );
	}

	public void StartFlash()
	{
		m_flashTime = FLASH_DURATION;
	}

	public override void Update( float deltaTime )
	{
		m_flashTime = System.Math.Max( m_flashTime - deltaTime, 0f );
		bool bBright = (m_flashTime > 0f) && ((int)(m_flashTime * 10f) % 2 == 0);
		SetColor( bBright ? XGlobal.COLOR_YELLOW : XGlobal.COLOR_WHITE );
	}
}
