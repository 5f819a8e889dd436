//----------------------------------------------------------
public enum XWORLD
{
	IRASHAI,
	GANBARE,
	SUGOI,
}

//----------------------------------------------------------
public enum XRANK
{
	/// <summary>
	/// Ranks run upward from 0; EndGame raises the rank one step at a time by adding 1.
	/// </summary>
	SEAMAN = 0,
	LEADING_SEAMAN,
	PETTY_OFFICER,
	WARRANT_OFFICER,
	MIDSHIPMAN,
	ENSIGN,
	SUB_LIEUTENANT,
	LIEUTENANT,
	LIEUTENANT_COMMANDER,
	COMMANDER,
	CAPTAIN,
	COMMODORE,
	ADMIRAL,
	ADMIRAL_OF_THE_FLEET,
}

//----------------------------------------------------------
public enum XBOMB_TYPE
{
	/// <summary>
	/// NONE at -1 leaves NORMAL at 0, so the real types index arrays from 0.
	/// </summary>
	NONE = -1,
	NORMAL,
	RADAR,
	CROSS,
	SQUARE,
	BIG,
	LINE_H,
	LINE_V,
	AIR,
	/// <summary>
	/// NUM is the count of real types, NORMAL through AIR, used as a loop bound.
	/// </summary>
	NUM,
}

//----------------------------------------------------------
/// <summary>
/// Ship sizes, in cells of a straight line: BOAT 2, CRUISER 4, SUBMARINE 3, MOTHER 5, BOSS 6,
/// BIRD 1.
/// </summary>
public enum XSHIP_TYPE
{
	NONE = -1,
	BOAT,
	CRUISER,
	SUBMARINE,
	MOTHER,
	BOSS,
	BIRD,
}

//----------------------------------------------------------
public enum XBOSS_TYPE
{
	NONE,
	BATTLESHIP,
}
