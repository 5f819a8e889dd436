using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Works out which cells a bomb hits and fires it. The cells are worked out once, when the target
/// is chosen, so the highlighted cells are the ones that are bombed.
/// </summary>
public class XBombManager
{
	private const int NUM_AIR_CELLS = 3;

	private XGameManager m_gameManager;
	private bool m_bBombHit = false;
	private int m_numHitFires = 0;

	public XBombManager( XGameManager gameManager )
	{
		m_gameManager = gameManager;
	}

	public bool BombHit
	{
		get { return m_bBombHit; }
		set { m_bBombHit = value; }
	}

	public bool SubmarineFound
	{
		get { return XGlobal.m_bSubmarineFound; }
		set { XGlobal.m_bSubmarineFound = value; }
	}

	/// <summary>
	/// Fires that hit a ship in this level, for the hit-rate bonus.
	/// </summary>
	public int NumHitFires
	{
		get { return m_numHitFires; }
	}

	public void ResetLevel()
	{
		m_numHitFires = 0;
	}

	/// <summary>
	/// A first bomb on a cell that holds a hidden bomb hands that bomb to the player. Any hit
	/// carries the combo on; a miss ends it.
	/// </summary>
	public void Fire( List<XGridInfo> bombGridList )
	{
		XHUDManager hudManager = m_gameManager.HUDManager;

		++XGlobal.m_fireCount;
		m_bBombHit = false;
		foreach( XGridInfo gridInfo in bombGridList )
		{
			XBOMB_TYPE hiddenBombType = m_gameManager.GridManager.GetHiddenBombType( gridInfo );
			if( gridInfo.IsAvailableForBomb() && (hiddenBombType != XBOMB_TYPE.NONE) )
			{
				hudManager.IncreaseBombCount( hiddenBombType, 1 );
				hudManager.RearrangeBombIcons();
			}
			gridInfo.StartProcessBomb();
		}
		if( m_bBombHit )
		{
			++XGlobal.m_comboCount;
			++m_numHitFires;
		}
		else
		{
			XGlobal.m_comboCount = 0;
		}
	}

	/// <summary>
	/// The cells a bomb of this type hits around the target; cells off the grid are left out.
	/// subIndex is the touched quadrant of the target, which SQUARE grows toward.
	/// </summary>
	public List<XGridInfo> GetBombGridList( XBOMB_TYPE bombType, XGridInfo target, int subIndex )
	{
		XGridManager gridManager = m_gameManager.GridManager;
		List<XGridInfo> bombGridList = new List<XGridInfo>();
		int x = target.m_gridPos.x;
		int y = target.m_gridPos.y;

		if( bombType == XBOMB_TYPE.RADAR )
		{
			bombGridList.Add( FindNearestShipGrid( target ) );
		}
		else if( bombType == XBOMB_TYPE.CROSS )
		{
			int[] dx = { 0, -1, 1, 0, 0 };
			int[] dy = { 0, 0, 0, -1, 1 };
			for( int i = 0; i < dx.Length; i++ )
			{
				bombGridList.Add( gridManager.GetGridInfo( x + dx[i], y + dy[i] ) );
			}
		}
		else if( bombType == XBOMB_TYPE.SQUARE )
		{
			// Quadrants 0 and 2 grow left, 0 and 1 grow down.
			int stepX = ((subIndex == 0) || (subIndex == 2)) ? -1 : 1;
			int stepY = ((subIndex == 0) || (subIndex == 1)) ? -1 : 1;
			bombGridList.Add( target );
			bombGridList.Add( gridManager.GetGridInfo( x + stepX, y ) );
			bombGridList.Add( gridManager.GetGridInfo( x, y + stepY ) );
			bombGridList.Add( gridManager.GetGridInfo( x + stepX, y + stepY ) );
		}
		else if( bombType == XBOMB_TYPE.BIG )
		{
			for( int j = -1; j <= 1; j++ )
			{
				for( int i = -1; i <= 1; i++ )
				{
					bombGridList.Add( gridManager.GetGridInfo( x + i, y + j ) );
				}
			}
		}
		else if( bombType == XBOMB_TYPE.LINE_H )
		{
			for( int i = 0; i < gridManager.GridNum.x; i++ )
			{
				bombGridList.Add( gridManager.GetGridInfo( i, y ) );
			}
		}
		else if( bombType == XBOMB_TYPE.LINE_V )
		{
			for( int j = 0; j < gridManager.GridNum.y; j++ )
			{
				bombGridList.Add( gridManager.GetGridInfo( x, j ) );
			}
		}
		else if( bombType == XBOMB_TYPE.AIR )
		{
			List<XGridInfo> availableList = gridManager.GridList.FindAll( gridInfo => gridInfo.IsAvailableForBomb() );
			for( int i = 0; (i < NUM_AIR_CELLS) && (availableList.Count > 0); i++ )
			{
				int index = Random.Range( 0, availableList.Count );
				bombGridList.Add( availableList[index] );
				availableList.RemoveAt( index );
			}
		}
		else
		{
			bombGridList.Add( target );
		}
		bombGridList.RemoveAll( gridInfo => gridInfo == null );
		return bombGridList;
	}

	/// <summary>
	/// The ship cell still available for a bomb that lies nearest the target, or the target itself
	/// when there is none.
	/// </summary>
	private XGridInfo FindNearestShipGrid( XGridInfo target )
	{
		XGridInfo nearest = target;
		int nearestDistance = int.MaxValue;
		foreach( XGridInfo gridInfo in m_gameManager.GridManager.GridList )
		{
			if( (gridInfo.ShipType != XSHIP_TYPE.NONE) && gridInfo.IsAvailableForBomb() )
			{
				int dx = gridInfo.m_gridPos.x - target.m_gridPos.x;
				int dy = gridInfo.m_gridPos.y - target.m_gridPos.y;
				if( dx * dx + dy * dy < nearestDistance )
				{
					nearestDistance = dx * dx + dy * dy;
					nearest = gridInfo;
				}
			}
		}
		return nearest;
	}
}
