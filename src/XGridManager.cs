/*
 * Builds the level's grid of cells row by row, then places the ships and then the hidden bombs, so
 * the bombs can avoid ship cells. Cells live in one list indexed y * width + x, the same index
 * GetGridInfo and GetHiddenBombType use, and the hidden bomb array runs parallel to that list.
 * Create must run before any lookup. Update then drives every cell's sprites and every ship each
 * frame, and Destroy releases them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's grid: SIZE_GRID cells centred on (0, POSY_GRID_CENTER), cell (0, 0) at the lower
/// left. It hides the level's ships in straight lines that do not overlap, and its hidden bombs in
/// cells without a ship.
/// </summary>
public class XGridManager
{
	private XGameManager m_gameManager;
	private JIntVector2 m_gridNum = JIntVector2.zero;
	/// <summary>
	/// Row-major: the cell at (x, y) sits at index y * m_gridNum.x + x, because Create's inner loop
	/// advances x fastest.
	/// </summary>
	private List<XGridInfo> m_gridList = new List<XGridInfo>();
	private List<XShip> m_shipList = new List<XShip>();
	/// <summary>
	/// One entry per cell, at the same index as m_gridList; NONE where nothing is hidden.
	/// </summary>
	private XBOMB_TYPE[] m_hiddenBombList = new XBOMB_TYPE[0];

	public XGridManager( XGameManager gameManager )
	{
		m_gameManager = gameManager;
	}

	public JIntVector2 GridNum
	{
		get { return m_gridNum; }
	}

	public List<XGridInfo> GridList
	{
		get { return m_gridList; }
	}

	public void Create( XLevelInfo levelInfo )
	{
		m_gridNum = levelInfo.m_levelGridNum;
		float halfSize = XGlobal.SIZE_GRID * 0.5f;
		// Centre of cell (0, 0), placed so the grid is centred on x = 0. With 6 columns the cell
		// centres run from -2.5 to +2.5 cell sizes.
		Vector2 origin = new Vector2( -(m_gridNum.x - 1) * halfSize, XGlobal.POSY_GRID_CENTER - (m_gridNum.y - 1) * halfSize );
		for( int y = 0; y < m_gridNum.y; y++ )
		{
			for( int x = 0; x < m_gridNum.x; x++ )
			{
				XGridInfo gridInfo = new XGridInfo( m_gameManager );
				gridInfo.m_gridPos = new JIntVector2( x, y );
				gridInfo.m_worldPosCenter = origin + new Vector2( x * XGlobal.SIZE_GRID, y * XGlobal.SIZE_GRID );
				gridInfo.m_worldPos0 = gridInfo.m_worldPosCenter - new Vector2( halfSize, halfSize );
				gridInfo.m_worldPos1 = gridInfo.m_worldPosCenter + new Vector2( halfSize, halfSize );

				gridInfo.m_spriteHighlightRef = new XSpriteHighlight( m_gameManager );
				gridInfo.m_spriteHighlightRef.Create();
				gridInfo.m_spriteHighlightRef.SetPos( gridInfo.m_worldPosCenter );

				gridInfo.m_spriteFlagRef = new XSpriteFlag( m_gameManager );
				gridInfo.m_spriteFlagRef.Create();
				gridInfo.m_spriteFlagRef.SetPos( gridInfo.m_worldPosCenter );

				gridInfo.m_popupScoreRef = new XPopupScore( m_gameManager );
				gridInfo.m_popupScoreRef.Create();
				gridInfo.m_popupScoreRef.SetPos( gridInfo.m_worldPosCenter );

				m_gridList.Add( gridInfo );
			}
		}

		// Longest first, so the shorter ships still find room.
		if( levelInfo.IsBossLevel() )
		{
			CreateShip( XSHIP_TYPE.BOSS );
		}
		XSHIP_TYPE[] shipOrder = { XSHIP_TYPE.MOTHER, XSHIP_TYPE.CRUISER, XSHIP_TYPE.SUBMARINE, XSHIP_TYPE.BOAT, XSHIP_TYPE.BIRD };
		foreach( XSHIP_TYPE shipType in shipOrder )
		{
			for( int i = 0; i < levelInfo.m_levelShipCount[(int)shipType]; i++ )
			{
				CreateShip( shipType );
			}
		}

		// Rebuilt for each level and cleared to NONE before any bomb is placed.
		m_hiddenBombList = new XBOMB_TYPE[m_gridList.Count];
		for( int i = 0; i < m_hiddenBombList.Length; i++ )
		{
			m_hiddenBombList[i] = XBOMB_TYPE.NONE;
		}
		for( int bombType = 0; bombType < (int)XBOMB_TYPE.NUM; bombType++ )
		{
			for( int i = 0; i < levelInfo.m_bombHiddenCount[bombType]; i++ )
			{
				int index;
				// Draws random cells until one holds neither a ship nor a bomb already placed, so
				// two hidden bombs never share a cell.
				do
				{
					index = Random.Range( 0, m_gridList.Count );
				}
				while( (m_gridList[index].ShipType != XSHIP_TYPE.NONE) || (m_hiddenBombList[index] != XBOMB_TYPE.NONE) );
				m_hiddenBombList[index] = (XBOMB_TYPE)bombType;
			}
		}
	}

	private void CreateShip( XSHIP_TYPE shipType )
	{
		int size = XShip.GetShipSize( shipType );
		List<XGridInfo> shipGridList = new List<XGridInfo>();
		do
		{
			shipGridList.Clear();
			// The start range keeps the whole line inside the grid. A size-5 ship laid
			// horizontally across 6 columns gets x from 0 to 1, since the int Random.Range
			// excludes its upper bound.
			bool bHorizontal = (Random.Range( 0, 2 ) == 0);
			int x = Random.Range( 0, m_gridNum.x - (bHorizontal ? size - 1 : 0) );
			int y = Random.Range( 0, m_gridNum.y - (bHorizontal ? 0 : size - 1) );
			for( int i = 0; i < size; i++ )
			{
				XGridInfo gridInfo = bHorizontal ? GetGridInfo( x + i, y ) : GetGridInfo( x, y + i );
				// Only free cells are collected. Any occupied cell leaves the list short, and the
				// do-while then draws a new line, so ships never overlap.
				if( gridInfo.ShipType == XSHIP_TYPE.NONE )
				{
					shipGridList.Add( gridInfo );
				}
			}
		}
		while( shipGridList.Count < size );

		// The cells are in increasing x or y order, which XShip.Create needs so the sprite spans
		// from the first cell to the last.
		XShip ship = new XShip( m_gameManager, shipType, shipGridList );
		ship.Create();
		foreach( XGridInfo gridInfo in shipGridList )
		{
			gridInfo.ShipType = shipType;
			gridInfo.m_shipRef = ship;
		}
		m_shipList.Add( ship );
	}

	public void Destroy()
	{
		foreach( XGridInfo gridInfo in m_gridList )
		{
			gridInfo.m_spriteHighlightRef.Destroy();
			gridInfo.m_spriteFlagRef.Destroy();
			gridInfo.m_popupScoreRef.Destroy();
		}
		m_gridList.Clear();
		foreach( XShip ship in m_shipList )
		{
			ship.Destroy();
		}
		m_shipList.Clear();
	}

	public void Update( float deltaTime )
	{
		foreach( XGridInfo gridInfo in m_gridList )
		{
			gridInfo.Update( deltaTime );
			// The highlight follows Highlighted as it stands after the cell's own Update this
			// frame.
			gridInfo.m_spriteHighlightRef.Show( gridInfo.Highlighted );
			gridInfo.m_spriteFlagRef.Update( deltaTime );
			gridInfo.m_popupScoreRef.Update( deltaTime );
		}
		foreach( XShip ship in m_shipList )
		{
			ship.Update( deltaTime );
		}
	}

	public int GetShipCreatedCount( XSHIP_TYPE shipType )
	{
		// Counts only ships actually placed, so BOSS counts 1 on a boss level and 0 otherwise.
		return m_shipList.FindAll( ship => ship.ShipType == shipType ).Count;
	}

	/// <summary>
	/// Null off the grid.
	/// </summary>
	public XGridInfo GetGridInfo( int x, int y )
	{
		if( (x < 0) || (x >= m_gridNum.x) || (y < 0) || (y >= m_gridNum.y) )
		{
			return null;
		}
		return m_gridList[y * m_gridNum.x + x];
	}

	public XGridInfo GetGridInfoAt( Vector2 checkPos )
	{
		// Returns the first cell whose CheckCollision accepts the point, or null when the point
		// falls outside every cell.
		return m_gridList.Find( gridInfo => gridInfo.CheckCollision( checkPos ) );
	}

	public XBOMB_TYPE GetHiddenBombType( XGridInfo gridInfo )
	{
		// Uses the cell's grid position with the same row-major index as m_gridList, so it only
		// holds after Create.
		return m_hiddenBombList[gridInfo.m_gridPos.y * m_gridNum.x + gridInfo.m_gridPos.x];
	}

	public bool IsAnyBombCheck()
	{
		// True while at least one cell is in BOMB_CHECK.
		return m_gridList.Exists( gridInfo => gridInfo.State == XGridInfo.STATE.BOMB_CHECK );
	}
}
