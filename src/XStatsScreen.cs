/*
 * Lays out seven rows of label and value text and fills the values from the saved stats. Create
 * must run first. After that, UpdateStats sets the value texts, and Update places every row from
 * the reference position each frame. DoUpdateDisplay pushes the text changes to the displays.
 */
using UnityEngine;

/// <summary>
/// The player's record read from XGlobal: one label and one value a row, the value centred under
/// its label, in the overlay's font. Positions follow the reference position in Update.
/// </summary>
public class XStatsScreen
{
	private const int NUM_ROWS = 7;
	private const float ROW_HEIGHT = 80.0f;
	private const float POSY_FIRST_ROW = 280.0f;
	private const float VALUE_OFFSET = 36.0f;

	/// <summary>
	/// The order here matches the value indices written in UpdateStats.
	/// </summary>
	private static readonly string[] ROW_LABELS = { "RANK", "NEXT RANK", "SHIPS SUNK", "GAMES PLAYED", "GAMES WON", "TOTAL SCORE", "MEDALS" };

	private JManager m_manager;
	private Vector2 m_refPos = Vector2.zero;
	/// <summary>
	/// Index i in this array and in m_textDispValue is the same row.
	/// </summary>
	private JTextDisplay[] m_textDispLabel = new JTextDisplay[NUM_ROWS];
	private JTextDisplay[] m_textDispValue = new JTextDisplay[NUM_ROWS];

	public XStatsScreen( JManager manager )
	{
		m_manager = manager;
	}

	public void Create()
	{
		for( int i = 0; i < NUM_ROWS; i++ )
		{
			m_textDispLabel[i] = CreateTextDisplay();
			m_textDispLabel[i].SetText( ROW_LABELS[i] );
			m_textDispValue[i] = CreateTextDisplay();
			m_textDispValue[i].SetColor( XGlobal.COLOR_YELLOW );
		}
	}

	private JTextDisplay CreateTextDisplay()
	{
		// Both labels and values come from here, so they share one font, spacing and centred
		// alignment.
		JTextDisplay textDisp = new JTextDisplay( m_manager );
		textDisp.Create( "SpriteManager_Text",
							"ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789.,:-+/*%()!?",
							new JIntVector2( 288, 0 ),
							new JIntVector2( 72, 512 ),
							new JIntVector2( 3, 16 ) );
		textDisp.SetMaxTextLength( 32 );
		textDisp.SetWidthScaleOfCharacter( ' ', 0.6f );
		textDisp.SetSpacing( -0.15f );
		textDisp.SetAlign( JTextDisplay.ALIGN.CENTER );
		return textDisp;
	}

	public void Destroy()
	{
		for( int i = 0; i < NUM_ROWS; i++ )
		{
			m_textDispLabel[i].Destroy();
			m_textDispLabel[i] = null;
			m_textDispValue[i].Destroy();
			m_textDispValue[i] = null;
		}
	}

	public void Show( bool bShow )
	{
		for( int i = 0; i < NUM_ROWS; i++ )
		{
			m_textDispLabel[i].Show( bShow );
			m_textDispValue[i].Show( bShow );
		}
	}

	public void SetRefPosX( float x ) { m_refPos.x = x; }
	public void SetRefPosY( float y ) { m_refPos.y = y; }

	public void Update( float deltaTime )
	{
		for( int i = 0; i < NUM_ROWS; i++ )
		{
			// Each row sits ROW_HEIGHT below the one before. Row 2 has its label at refPos.y + 120
			// and its value 36 lower, at refPos.y + 84.
			m_textDispLabel[i].SetPos( m_refPos.x, m_refPos.y + POSY_FIRST_ROW - ROW_HEIGHT * i );
			m_textDispLabel[i].Update( deltaTime );
			// The value copies the label's position after the label is placed, so it stays centred
			// under its label as the reference position moves.
			m_textDispValue[i].SetPos( m_textDispLabel[i].GetPos() );
			m_textDispValue[i].ShiftPosY( -VALUE_OFFSET );
			m_textDispValue[i].Update( deltaTime );
		}
	}

	public void DoUpdateDisplay()
	{
		for( int i = 0; i < NUM_ROWS; i++ )
		{
			m_textDispLabel[i].DoUpdateDisplay();
			m_textDispValue[i].DoUpdateDisplay();
		}
	}

	/// <summary>
	/// NEXT RANK is the number of ships still to sink for the next rank, or "-" at the highest.
	/// </summary>
	public void UpdateStats()
	{
		// Games won are stored per world and summed over all NUM_WORLDS.
		int numGamesWon = 0;
		for( int i = 0; i < XGlobal.NUM_WORLDS; i++ )
		{
			numGamesWon += XGlobal.m_numGamesWon[i];
		}

		m_textDispValue[0].SetText( XGlobal.GetRankName( XGlobal.m_rank ) );
		if( XGlobal.IsHighestRank( XGlobal.m_rank ) )
		{
			m_textDispValue[1].SetText( "-" );
		}
		else
		{
			// Ships required for the next rank, less the ships already sunk. With 50 required and
			// 42 sunk this shows 8 SHIPS, and an overshoot is floored at 0 rather than shown as
			// negative.
			int numShipsToSink = XGlobal.GetRankNumShipsRequired( XGlobal.m_rank + 1 ) - XGlobal.TotalShipsSunk();
			m_textDispValue[1].SetText( JTools.MaxI( numShipsToSink, 0 ).ToString() + " SHIPS" );
		}
		m_textDispValue[2].SetText( XGlobal.TotalShipsSunk().ToString() );
		m_textDispValue[3].SetText( XGlobal.TotalGamesPlayed().ToString() );
		m_textDispValue[4].SetText( numGamesWon.ToString() );
		m_textDispValue[5].SetText( XGlobal.TotalHighScore().ToString() );
		// Shown as medals earned out of the number of worlds.
		m_textDispValue[6].SetText( XGlobal.NumMedals().ToString() + " / " + XGlobal.NUM_WORLDS.ToString() );
	}
}
