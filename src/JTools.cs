using UnityEngine;

//----------------------------------------------------------
public static class JTools
{
	static public void Log( string msg )
	{
		Debug.Log( msg );
	}

	static public int MinI( int a, int b )
	{
		return (a < b) ? a : b;
	}

	static public int MaxI( int a, int b )
	{
		return (a > b) ? a : b;
	}

	static public float ClampF( float value, float min, float max )
	{
		return (value < min) ? min : ((value > max) ? max : value);
	}

	//---------------------------------------------
	// t is clamped to 0..1, so a fade that overruns its duration ends exactly on b.
	//---------------------------------------------
	static public float InterpolateLinear( float a, float b, float t )
	{
		t = ClampF( t, 0f, 1f );
		return a + (b - a) * t;
	}

	// Eases in: slow at a, fast at b.
	static public float InterpolatePower( float a, float b, float power, float t )
	{
		t = ClampF( t, 0f, 1f );
		return a + (b - a) * (float)System.Math.Pow( t, power );
	}

	// Eases out: fast at a, slow at b.
	static public float InterpolatePowerInv( float a, float b, float power, float t )
	{
		t = ClampF( t, 0f, 1f );
		return a + (b - a) * (1f - (float)System.Math.Pow( 1f - t, power ));
	}
}
