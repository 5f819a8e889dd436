/*
 * Draws the bar as two sprites: the frame itself and a left-aligned fill inset by FILL_MARGIN.
 * Show and Destroy pass on to the fill. Update must run after the frame moves, because it places
 * the fill at the frame's left edge.
 */
using UnityEngine;

/// <summary>
/// A frame with a fill that grows from its left edge with the progress rate.
/// </summary>
public class XSpriteProgressBar : JSprite
{
	private const float SIZE_X = 200f;
	private const float SIZE_Y = 32f;
	private const float FILL_MARGIN = 4f;

	private JSprite m_spriteFill;

	public XSpriteProgressBar( JManager manager ) : base( manager )
	{
	}

	public void Create()
	{
		Create( "SpriteManager_ProgressBar" );
		SetUVPos( 0, 0 );
		SetUVSize( SIZE_X, SIZE_Y );
		SetSize( SIZE_X, SIZE_Y );

		m_spriteFill = new JSprite( m_manager );
		m_spriteFill.Create( "SpriteManager_ProgressBar" );
		m_spriteFill.SetUVPos( 0, SIZE_Y );
		m_spriteFill.SetUVSize( SIZE_X - FILL_MARGIN * 2f, SIZE_Y - FILL_MARGIN * 2f );
		m_spriteFill.SetAlignH( JSprite.HALIGN.LEFT );
		m_spriteFill.SetDrawLayer( 1 );
		SetProgressRate( 0f );
	}

	public override void Destroy()
	{
		m_spriteFill.Destroy();
		m_spriteFill = null;
		base.Destroy();
	}

	public override void Show( bool bShow )
	{
		base.Show( bShow );
		m_spriteFill.Show( bShow );
	}

	public override void Update( float deltaTime )
	{
		m_spriteFill.SetPos( GetPos().x - SIZE_X * 0.5f + FILL_MARGIN, GetPos().y );
	}

	public void SetProgressRate( float rate )
	{
		rate = JTools.ClampF( rate, 0f, 1f );
		// The width scales the inner 192-unit span: a rate of 0.5 gives 96. Rates outside 0 to 1
		// are clamped first.
		m_spriteFill.SetSize( (SIZE_X - FILL_MARGIN * 2f) * rate, SIZE_Y - FILL_MARGIN * 2f );
	}
}
