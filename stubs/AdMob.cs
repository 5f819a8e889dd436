// Stand-in for the ad plug-in, which cannot be had here: the two calls the game makes, and no ads.
public static class AdBinding
{
	public static void fireHideShowEvents( bool fire )
	{
	}
}

public static class AdMobAndroid
{
	public static void init( string publisherId )
	{
	}
}
