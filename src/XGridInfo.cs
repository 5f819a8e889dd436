/*
 * Tracks one cell of the play grid: its screen bounds, the ship it holds, and the state a bomb
 * moves it through. StartProcessBomb plays the miss, hit or repeat effect and moves a fresh cell
 * from NONE to BOMB_CHECK. Update, called with the elapsed time, waits 0.5 s and then either
 * reveals and counts a fully bombed hidden ship or fades in the cell's flag, ending in BOMBED. The
 * cell reports through the game manager's HUD, bomb and particle managers and through XGlobal's
 * counters.
 */
using UnityEngine;

public class XGridInfo
{
	public enum STATE
	{
		NONE = -1,
		BOMB_CHECK = 0,
		BOMBED,
	}
	
	public JIntVector2 m_gridPos;
	public Vector2 m_worldPosCenter;
	public Vector2 m_worldPos0;
	public Vector2 m_worldPos1;
	public XSpriteHighlight m_spriteHighlightRef;
	public XSpriteFlag m_spriteFlagRef;
	public XShip m_shipRef;
	public XPopupScore m_popupScoreRef;
	/// <summary>
	/// The value of XGlobal.m_fireCount at the moment this cell was first bombed.
	/// </summary>
	public int m_fireCountIndex;

	//-----------------------
	XGameManager m_gameManager;
	float m_localTime;
	XGridInfo.STATE m_state = XGridInfo.STATE.NONE;
	bool m_bHighlighted;

	XSHIP_TYPE m_shipType = XSHIP_TYPE.NONE;

	public XGridInfo( XGameManager gameManager )
	{
		m_gameManager = gameManager;
	}

	public bool Highlighted
	{
		get { return m_bHighlighted; }
		set { m_bHighlighted = value; }
	}

	public XSHIP_TYPE ShipType
	{
		get { return m_shipType; }
		set { m_shipType = value; }
	}

	public XGridInfo.STATE State
	{
		get { return m_state; }
	}

	//-------------------------------------
	public void Update( float deltaTime )
	{
		m_localTime += deltaTime;
	
		if( m_state == XGridInfo.STATE.BOMB_CHECK )
		{
			if(m_localTime >= 0.5f)
			{
				// A ship cell whose ship still has unbombed parts falls to the else branch and
				// shows a flag, as an empty cell does.
				if( (m_shipType != XSHIP_TYPE.NONE) && m_shipRef.IsCompletelyBombed() )
				{
					// The counting runs only while the ship reports itself hidden, so a ship
					// already revealed is not counted again.
					if( m_shipRef.IsHidden() )
					{
						m_shipRef.StartFadeIn();
						
						m_gameManager.HUDManager.DecreaseShipCount( m_shipType );
						// Sinks are weighted: a boss counts as 10 ships, a mother as 2 and any
						// other ship as 1.
						if(m_shipRef.ShipType == XSHIP_TYPE.BOSS)
						{
							XGlobal.m_numShipsSunkGame += 10;
						}
						else if(m_shipRef.ShipType == XSHIP_TYPE.MOTHER)
						{
							XGlobal.m_numShipsSunkGame += 2;
						}
						else
						{
							XGlobal.m_numShipsSunkGame += 1;
						}
						
						if( m_shipType == XSHIP_TYPE.SUBMARINE )
						{
							m_gameManager.BombManager.SubmarineFound = true;
						}
					}
				}
				else
				{
					m_spriteFlagRef.StartFadeIn();
				}
				
				m_state = XGridInfo.STATE.BOMBED;
				m_localTime = 0f;
			}
		}
	}

	public bool IsAvailableForBomb()
	{
		return (m_state == XGridInfo.STATE.NONE);
	}
	
	public void StartProcessBomb()
	{
		// An empty cell always splashes, whether or not it was bombed before.
		if( m_shipType == XSHIP_TYPE.NONE )
		{
			m_gameManager.ParticleManager.CreateWaterSplash( m_worldPosCenter );
		}
		else if(m_state != XGridInfo.STATE.NONE)
		{
			m_gameManager.ParticleManager.CreateFlash( m_worldPosCenter );
		}
		else
		{
			m_gameManager.BombManager.BombHit = true;
			m_gameManager.ParticleManager.CreateBigExplosion( m_worldPosCenter );
			m_popupScoreRef.StartNormal( XGlobal.m_comboCount, 0.4f );
			m_gameManager.HUDManager.FlashShipIcon( m_shipType );
		}

		// Only a fresh cell starts the 0.5 s check, so a repeat bomb does not change its state or
		// fire-count index.
		if( m_state == XGridInfo.STATE.NONE )
		{
			m_fireCountIndex = XGlobal.m_fireCount;
			m_state = XGridInfo.STATE.BOMB_CHECK;
			m_localTime = 0f;
		}
	}
	
	public bool CheckCollision( Vector2 checkPos )
	{
		// Bounds are inclusive, so a point on an edge shared by two cells matches both.
		return ((checkPos.x >= m_worldPos0.x) && (checkPos.x <= m_worldPos1.x))
		&& ((checkPos.y >= m_worldPos0.y) && (checkPos.y <= m_worldPos1.y));
	}
	
	public int CheckCollisionSubIndex( Vector2 checkPos )
	{
		// Splits the cell into quadrants at its center: 0 and 1 have y at or below the center, 2
		// and 3 above it, and the even index is the left side.
		if(checkPos.y <= m_worldPosCenter.y)
		{
			if(checkPos.x <= m_worldPosCenter.x)
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}
		else
		{
			if(checkPos.x <= m_worldPosCenter.x)
			{
				return 2;
			}
			else
			{
				return 3;
			}
		}
	}

	public void HideFlag()
	{
		// The flag reference may be unset, so the fade is skipped when it is null.
		if( m_spriteFlagRef != null )
		{
			m_spriteFlagRef.StartFadeOut();
		}
	}
}
