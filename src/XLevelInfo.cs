/// <summary>
/// Holds a level's grid size, ship and bomb counts and boss type; IsBossLevel is true unless the
/// boss type is NONE.
/// </summary>
public class XLevelInfo
{
	public JIntVector2 m_levelGridNum = JIntVector2.zero;
	public int[] m_levelShipCount;
	public int[] m_bombSupplyCount;
	public int[] m_bombHiddenCount;
	public XBOSS_TYPE m_bossType = XBOSS_TYPE.NONE;

	public XLevelInfo()
	{
	}

	public bool IsBossLevel()
	{
		return (m_bossType != XBOSS_TYPE.NONE);
	}
}
