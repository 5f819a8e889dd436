//----------------------------------------------------------
public struct JIntVector2
{
	public int x;
	public int y;

	public JIntVector2( int x, int y )
	{
		this.x = x;
		this.y = y;
	}

	/// <summary>
	/// Builds a fresh value on each read, with both fields 0.
	/// </summary>
	static public JIntVector2 zero
	{
		get { return new JIntVector2( 0, 0 ); }
	}
}
