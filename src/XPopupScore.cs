using UnityEngine;

/// <summary>
/// The "+N" that rises from a hit cell. The points go to the score at once; the text shows after
/// the delay and rises for a second.
/// </summary>
public class XPopupScore : JNumberDisplay
{
	private const float SHOW_DURATION = 1.0f;
	private const float RISE_SPEED = 40.0f;

	private float m_delay = 0f;
	private float m_time = 0f;
	private bool m_bActive = false;

	public XPopupScore( JManager manager ) : base( manager )
	{
	}

	public void Create()
	{
		Create( "SpriteManager_HUDNumber", "0123456789*+", new JIntVector2(160,0), new JIntVector2(20,348), new JIntVector2(1,12) );
		SetPrefixChar( '+' );
		SetSpacing( -0.22f );
		Show( false );
		DoUpdateDisplay();
	}

	public void StartNormal( int comboCount, float delay )
	{
		int bonus = XGlobal.ComboBonus( comboCount );
		XGlobal.Score += bonus;
		SetNumber( bonus );
		m_delay = delay;
		m_time = 0f;
		m_bActive = true;
	}

	public override void Update( float deltaTime )
	{
		if( m_bActive )
		{
			m_time += deltaTime;
			float showTime = m_time - m_delay;
			m_bActive = (showTime < SHOW_DURATION);
			Show( m_bActive && (showTime >= 0f) );
			SetPosOffsetY( System.Math.Max( showTime, 0f ) * RISE_SPEED );
			base.Update( deltaTime );
		}
	}
}
