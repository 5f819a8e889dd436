using UnityEngine;

/// <summary>
/// Shows a number, capped at the largest value that fits its digits, after an optional prefix
/// character. With SetShowText(true) it shows the SetText text instead.
/// </summary>
public class JNumberDisplay : JTextDisplay
{
	int m_number = 0;
	int m_maxNumber = 999999999;
	bool m_bShowZero = true;
	char m_prefixChar = '\0';
	bool m_bShowText = false;

	public JNumberDisplay( JManager manager ) : base( manager )
	{
	}

	public virtual void SetNumber( int number ) { m_number = number; }
	public void SetShowZero( bool bShowZero ) { m_bShowZero = bShowZero; }
	public void SetPrefixChar( char prefixChar ) { m_prefixChar = prefixChar; }
	public void SetShowText( bool bShowText ) { m_bShowText = bShowText; }

	public void SetNumDigits( int numDigits )
	{
		m_maxNumber = 1;
		for( int i = 0; i < numDigits; i++ )
		{
			m_maxNumber *= 10;
		}
		m_maxNumber -= 1;
	}

	public override string GetDisplayText()
	{
		if( m_bShowText )
		{
			return base.GetDisplayText();
		}
		// Zero hidden shows nothing at all, prefix included.
		if( (m_number == 0) && !m_bShowZero )
		{
			return string.Empty;
		}
		string prefix = (m_prefixChar != '\0') ? m_prefixChar.ToString() : string.Empty;
		return prefix + JTools.MinI( m_number, m_maxNumber ).ToString();
	}
}
