using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A line of text drawn from a font strip: grid.x by grid.y cells in uvSize pixels at uvPos, one
/// cell for each character of the charset, in order. The display itself is the anchor sprite:
/// its position, offset, scale, colour and shown flag are applied to one sprite per character
/// when DoUpdateDisplay runs. A character missing from the charset (a space) takes its width but
/// draws nothing.
/// </summary>
public class JTextDisplay : JSprite
{
	public enum ALIGN
	{
		LEFT,
		CENTER,
		RIGHT,
	}

	string m_charset;
	JIntVector2 m_uvPos;
	Vector2 m_cellSize;
	JIntVector2 m_grid;
	string m_text = string.Empty;
	int m_maxTextLength = 16;
	float m_spacing = 0f;
	float m_displayWidth = 0f;
	ALIGN m_align = ALIGN.CENTER;
	Dictionary<char, float> m_widthScaleList = new Dictionary<char, float>();
	List<JSprite> m_charSpriteList = new List<JSprite>();

	public JTextDisplay( JManager manager ) : base( manager )
	{
	}

	public void Create( string layer, string charset, JIntVector2 uvPos, JIntVector2 uvSize, JIntVector2 grid )
	{
		Create( layer );
		m_charset = charset;
		m_uvPos = uvPos;
		m_grid = grid;
		m_cellSize = new Vector2( (float)uvSize.x / grid.x, (float)uvSize.y / grid.y );
	}

	public override void Destroy()
	{
		for( int i = 0; i < m_charSpriteList.Count; i++ )
		{
			m_charSpriteList[i].Destroy();
		}
		m_charSpriteList.Clear();
		base.Destroy();
	}

	public override void Update( float deltaTime )
	{
		DoUpdateDisplay();
	}

	public void SetText( string text ) { m_text = text; }
	public void SetMaxTextLength( int maxTextLength ) { m_maxTextLength = maxTextLength; }
	public void SetSpacing( float spacing ) { m_spacing = spacing; }
	public void SetAlign( ALIGN align ) { m_align = align; }
	public void SetWidthScaleOfCharacter( char c, float widthScale ) { m_widthScaleList[c] = widthScale; }
	public float GetDisplayWidth() { return m_displayWidth; }

	public virtual string GetDisplayText()
	{
		return m_text;
	}

	float GetCharWidth( char c )
	{
		float widthScale;
		return m_cellSize.x * (m_widthScaleList.TryGetValue( c, out widthScale ) ? widthScale : 1f);
	}

	/// <summary>
	/// Lays the characters out now. Spacing is a fraction of the cell width, added between
	/// characters; the whole line is aligned about pos + offset.
	/// </summary>
	public void DoUpdateDisplay()
	{
		string text = GetDisplayText();
		if( text.Length > m_maxTextLength )
		{
			text = text.Substring( 0, m_maxTextLength );
		}
		float scale = GetScaleFinal().x;

		float width = 0f;
		for( int i = 0; i < text.Length; i++ )
		{
			width += GetCharWidth( text[i] ) + ((i > 0) ? m_spacing * m_cellSize.x : 0f);
		}
		m_displayWidth = width * scale;

		Vector2 anchor = GetPos() + GetPosOffset() * scale;
		float posX = anchor.x;
		if( m_align == ALIGN.CENTER )
		{
			posX -= m_displayWidth * 0.5f;
		}
		else if( m_align == ALIGN.RIGHT )
		{
			posX -= m_displayWidth;
		}

		while( m_charSpriteList.Count < text.Length )
		{
			JSprite charSprite = new JSprite( m_manager );
			charSprite.Create( m_layer );
			charSprite.SetUVSize( m_cellSize.x, m_cellSize.y );
			charSprite.SetSize( m_cellSize.x, m_cellSize.y );
			m_charSpriteList.Add( charSprite );
		}
		for( int i = 0; i < m_charSpriteList.Count; i++ )
		{
			JSprite charSprite = m_charSpriteList[i];
			int index = (i < text.Length) ? m_charset.IndexOf( text[i] ) : -1;
			charSprite.Show( IsShown() && (index >= 0) );
			if( i < text.Length )
			{
				float charWidth = GetCharWidth( text[i] ) * scale;
				charSprite.SetUVPos( m_uvPos.x + (index % m_grid.x) * m_cellSize.x, m_uvPos.y + (index / m_grid.x) * m_cellSize.y );
				charSprite.SetScale( scale );
				charSprite.SetColor( GetColor() );
				charSprite.SetPos( posX + charWidth * 0.5f, anchor.y );
				posX += charWidth + m_spacing * m_cellSize.x * scale;
			}
		}
	}
}
