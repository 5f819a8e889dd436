using UnityEngine;

/// <summary>
/// A bomb type's icon in the HUD row. Its position, offset and scale ease toward their targets
/// each frame; the selected icon grows to SELECT_SCALE.
/// </summary>
public class XSpriteBombIcon : JSprite
{
	public const float SizeX = 80f;
	public const float UNSELECT_SCALE = 1f;
	public const float SELECT_SCALE = 1.5f;

	private const float EASE_SPEED = 12f;

	private XBOMB_TYPE m_bombType;
	private bool m_bSelected = false;
	private float m_targetPosX = 0f;
	private float m_targetPosOffsetX = 0f;

	public XSpriteBombIcon( JManager manager, XBOMB_TYPE bombType ) : base( manager )
	{
		m_bombType = bombType;
	}

	public bool Selected
	{
		get { return m_bSelected; }
		set { m_bSelected = value; }
	}

	public float TargetPosX
	{
		get { return m_targetPosX; }
		set { m_targetPosX = value; }
	}

	public float TargetPosOffsetX
	{
		get { return m_targetPosOffsetX; }
		set { m_targetPosOffsetX = value; }
	}

	public void Create()
	{
		Create( "SpriteManager_HUD" );
		SetUVPos( 80 * (int)m_bombType, 0 );
		SetUVSize( SizeX, SizeX );
		SetSize( SizeX, SizeX );
	}

	public override void Update( float deltaTime )
	{
		float t = JTools.ClampF( deltaTime * EASE_SPEED, 0f, 1f );
		SetPosX( JTools.InterpolateLinear( GetPos().x, m_targetPosX, t ) );
		SetPosOffsetX( JTools.InterpolateLinear( GetPosOffset().x, m_targetPosOffsetX, t ) );
		SetScale( JTools.InterpolateLinear( GetScale().x, m_bSelected ? SELECT_SCALE : UNSELECT_SCALE, t ) );
	}
}
