/*
 * Builds five levels for one world. Each level has a square grid one cell wider than the one
 * before, and the last level gets a battleship boss. Each level's ship counts, supplied bombs and
 * hidden bombs are then filled from a fixed set of cases chosen by world and level. Levels are
 * read back by index, and XGridManager uses the ship counts and hidden counts to fill the grid.
 */
using System.Collections.Generic;

/// <summary>
/// The levels of one world, written out as data. Grids rise from 6 x 6 to 10 x 10, and the last
/// level of each world hides the boss battleship as well.
/// </summary>
public class XWorldInfo
{
	private const int NUM_LEVELS = 5;
	/// <summary>
	/// Length of each ship count array, which is read at index (int) ship type.
	/// </summary>
	private const int NUM_SHIP_TYPES = 6;

	private List<XLevelInfo> m_levelList = new List<XLevelInfo>();

	public XWorldInfo( int world )
	{
		for( int level = 0; level < NUM_LEVELS; level++ )
		{
			XLevelInfo levelInfo = new XLevelInfo();
			// Level 0 is 6 x 6 (36 cells) and level 4 is 10 x 10 (100 cells).
			levelInfo.m_levelGridNum = new JIntVector2( 6 + level, 6 + level );
			if( level == NUM_LEVELS - 1 )
			{
				// Only the last level, index 4, is given a boss here.
				levelInfo.m_bossType = XBOSS_TYPE.BATTLESHIP;
			}
			SetupLevel( levelInfo, world, level );
			m_levelList.Add( levelInfo );
		}
	}

	public int GetNumLevel()
	{
		return m_levelList.Count;
	}

	public XLevelInfo GetLevelInfo( int level )
	{
		// Throws for a level outside 0 to GetNumLevel() - 1, as the List indexer does.
		return m_levelList[level];
	}

	//---------------------------------------------
	// Each array is indexed by type. Ship counts leave out the boss, which IsBossLevel adds;
	// LINE_H, LINE_V and AIR bombs are only ever found hidden in the grid.
	//---------------------------------------------
	private void SetupLevel( XLevelInfo levelInfo, int world, int level )
	{
		// At most one of these separate blocks matches a given world and level, and a world other
		// than the three listed sets none of the arrays.
		if( (world == (int)XWORLD.IRASHAI) && (level == 0) )
		{
			// XGridManager reads only the entries for MOTHER, CRUISER, SUBMARINE, BOAT and BIRD
			// from this array, one per (int) type.
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{2, 1, 0, 0, 0, 0};
			// Each bomb array is sized XBOMB_TYPE.NUM, and since it is a constant size the
			// compiler requires exactly eight initialiser values. This level supplies 18 bombs in
			// total for its 36 cells.
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{16, 2, 0, 0, 0, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 0, 0, 0, 0, 0};
		}
		if( (world == (int)XWORLD.IRASHAI) && (level == 1) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{2, 1, 1, 0, 0, 0};
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{20, 2, 2, 0, 0, 0, 0, 0};
			// Hidden bombs go only on cells without a ship, so the hidden total, here 1, must fit
			// in the cells the ships leave free.
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 1, 0, 0, 0, 0, 0};
		}
		if( (world == (int)XWORLD.IRASHAI) && (level == 2) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{2, 1, 0, 1, 0, 2};
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{26, 2, 2, 2, 0, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 1, 0, 1, 0, 0};
		}
		if( (world == (int)XWORLD.IRASHAI) && (level == 3) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{3, 2, 1, 0, 0, 0};
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{34, 2, 2, 2, 0, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 0, 0, 0, 1, 0};
		}
		if( (world == (int)XWORLD.IRASHAI) && (level == 4) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{2, 1, 0, 1, 0, 0};
			// Supply totals for this world climb 18, 24, 32, 40 and 50 over its five levels as the
			// grid grows.
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{40, 3, 3, 2, 2, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 0, 0, 1, 0, 1};
		}
		if( (world == (int)XWORLD.GANBARE) && (level == 0) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{2, 1, 1, 0, 0, 0};
			// Supply totals for this world run 17, 24, 32, 39 and 49 over its five levels.
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{14, 2, 1, 0, 0, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 0, 0, 1, 0, 0};
		}
		if( (world == (int)XWORLD.GANBARE) && (level == 1) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{3, 1, 0, 0, 0, 2};
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{20, 2, 0, 2, 0, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 1, 0, 0, 0, 0, 0};
		}
		if( (world == (int)XWORLD.GANBARE) && (level == 2) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{2, 1, 1, 1, 0, 0};
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{26, 2, 2, 2, 0, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 0, 0, 0, 1, 0};
		}
		if( (world == (int)XWORLD.GANBARE) && (level == 3) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{3, 2, 0, 1, 0, 2};
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{32, 2, 2, 2, 1, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 0, 0, 0, 0, 1};
		}
		if( (world == (int)XWORLD.GANBARE) && (level == 4) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{3, 1, 1, 1, 0, 0};
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{38, 3, 3, 3, 2, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 0, 0, 1, 1, 0};
		}
		if( (world == (int)XWORLD.SUGOI) && (level == 0) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{3, 1, 0, 0, 0, 0};
			// Supply totals for this world run 17, 24, 31, 39 and 48 over its five levels, the
			// fewest at the top level of the three worlds.
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{14, 2, 1, 0, 0, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 1, 0, 0, 0, 0};
		}
		if( (world == (int)XWORLD.SUGOI) && (level == 1) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{2, 1, 1, 0, 0, 1};
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{18, 2, 2, 2, 0, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 0, 0, 1, 0, 0};
		}
		if( (world == (int)XWORLD.SUGOI) && (level == 2) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{3, 1, 0, 1, 0, 0};
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{24, 2, 2, 2, 1, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 0, 0, 0, 1, 1};
		}
		if( (world == (int)XWORLD.SUGOI) && (level == 3) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{3, 2, 1, 1, 0, 2};
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{30, 3, 2, 2, 2, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 0, 0, 0, 0, 1};
		}
		if( (world == (int)XWORLD.SUGOI) && (level == 4) )
		{
			levelInfo.m_levelShipCount = new int[NUM_SHIP_TYPES]{3, 2, 1, 1, 0, 0};
			levelInfo.m_bombSupplyCount = new int[(int)XBOMB_TYPE.NUM]{36, 3, 3, 3, 3, 0, 0, 0};
			levelInfo.m_bombHiddenCount = new int[(int)XBOMB_TYPE.NUM]{0, 0, 0, 0, 0, 1, 1, 1};
		}
	}
}
