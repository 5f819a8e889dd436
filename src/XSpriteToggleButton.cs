using UnityEngine;

/// <summary>
/// A round button that keeps an on/off state; off is tinted with COLOR_FADE.
/// </summary>
public class XSpriteToggleButton : XSpriteRoundButton
{
	private bool m_bToggleOn = true;

	public XSpriteToggleButton( JManager manager ) : base( manager )
	{
	}

	public void SetToggle( bool bToggleOn )
	{
		m_bToggleOn = bToggleOn;
		SetColor( m_bToggleOn ? XGlobal.COLOR_WHITE : XGlobal.COLOR_FADE );
	}

	public void DoToggle()
	{
		SetToggle( !m_bToggleOn );
	}

	public bool IsToggleOn()
	{
		return m_bToggleOn;
	}
}
