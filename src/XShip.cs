using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One ship hidden in a straight line of grid cells. It stays hidden until every one of its cells
/// has been bombed, then fades in.
/// </summary>
public class XShip
{
	private const float FADEIN_DURATION = 0.5f;

	private XGameManager m_gameManager;
	private XSHIP_TYPE m_shipType;
	private List<XGridInfo> m_gridList;
	private JSprite m_sprite;
	private bool m_bHidden = true;
	private float m_fadeTime = 0f;

	public XShip( XGameManager gameManager, XSHIP_TYPE shipType, List<XGridInfo> gridList )
	{
		m_gameManager = gameManager;
		m_shipType = shipType;
		m_gridList = gridList;
	}

	public XSHIP_TYPE ShipType
	{
		get { return m_shipType; }
	}

	static public int GetShipSize( XSHIP_TYPE shipType )
	{
		if( shipType == XSHIP_TYPE.BOAT ) return 2;
		if( shipType == XSHIP_TYPE.CRUISER ) return 4;
		if( shipType == XSHIP_TYPE.SUBMARINE ) return 3;
		if( shipType == XSHIP_TYPE.MOTHER ) return 5;
		if( shipType == XSHIP_TYPE.BOSS ) return 6;
		return 1;
	}

	/// <summary>
	/// The ship's sprite covers its cells, from the first cell's centre to the last one's.
	/// </summary>
	public void Create()
	{
		Vector2 pos0 = m_gridList[0].m_worldPos0;
		Vector2 pos1 = m_gridList[m_gridList.Count - 1].m_worldPos1;

		m_sprite = new JSprite( m_gameManager );
		m_sprite.Create( "SpriteManager_Ship" );
		m_sprite.SetUVPos( 0, 64 * (int)m_shipType );
		m_sprite.SetUVSize( 64 * GetShipSize( m_shipType ), 64 );
		m_sprite.SetSize( pos1.x - pos0.x, pos1.y - pos0.y );
		m_sprite.SetPos( (pos0 + pos1) * 0.5f );
		m_sprite.Show( false );
	}

	public void Destroy()
	{
		m_sprite.Destroy();
		m_sprite = null;
	}

	public void Update( float deltaTime )
	{
		if( !m_bHidden )
		{
			m_fadeTime += deltaTime;
			m_sprite.SetAlpha( JTools.InterpolateLinear( 0f, 1f, m_fadeTime / FADEIN_DURATION ) );
		}
	}

	public bool IsCompletelyBombed()
	{
		for( int i = 0; i < m_gridList.Count; i++ )
		{
			if( m_gridList[i].IsAvailableForBomb() )
			{
				return false;
			}
		}
		return true;
	}

	public bool IsHidden()
	{
		return m_bHidden;
	}

	/// <summary>
	/// Reveals the ship and takes the flags off its cells. A ship whose cells were all hit by the
	/// same fire scores the perfect-hit bonus.
	/// </summary>
	public void StartFadeIn()
	{
		m_bHidden = false;
		m_fadeTime = 0f;
		m_sprite.SetAlpha( 0f );
		m_sprite.Show( true );

		bool bPerfectHit = true;
		for( int i = 0; i < m_gridList.Count; i++ )
		{
			m_gridList[i].HideFlag();
			bPerfectHit &= (m_gridList[i].m_fireCountIndex == m_gridList[0].m_fireCountIndex);
		}
		if( bPerfectHit )
		{
			XGlobal.Score += XGlobal.PerfectHitBonus( GetShipSize( m_shipType ) );
		}
	}
}
