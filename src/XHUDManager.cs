/*
 * Builds, lays out and updates the in-game HUD: a row of up to eight bomb icons with count labels,
 * up to six ship icons with counts, fire and menu buttons, and score and level readouts. Create
 * must run before Update or any other call, because BuildSprites makes every sprite the other
 * methods dereference, and Destroy releases them all. Ship and bomb counts are kept here, indexed
 * by the integer value of the ship or bomb type, and Update pushes them into the number displays
 * each frame. SetupBombIcons, SelectBombIconType and UpdateBombIconGrow keep the bomb selection,
 * the packing of the row and the glow sprite behind the selected icon in step.
 */
using UnityEngine;
using System.Collections.Generic;

public class XHUDManager
{
	private const int MAX_SHIP_COUNT = 6;
	private const int MAX_BOMB_COUNT = 8;

	private const float POSY_BOMBICON  = 330f;
	private const float POSY_BUTTONGO  = -421f;
	private const float POSY_SHIPICON  = -422f;
	private const float POSX_SHIPICON  = -227f;
	private const float POSY_SCORE     = -384f;
	private const float POSY_LEVEL     = -424f;

	private XGameManager m_gameManager;
	/// <summary>
	/// Indexed by (int)XSHIP_TYPE, so ship types must map to 0..MAX_SHIP_COUNT-1. SetupShipIcons
	/// fills it from the grid manager and DecreaseShipCount lowers it.
	/// </summary>
	private int[] m_shipCount = new int[MAX_SHIP_COUNT];
	/// <summary>
	/// Indexed by (int)XBOMB_TYPE. Create zeroes every slot, and after that it changes only through
	/// the Increase and Decrease methods, which clamp it to 0..XGlobal.MAX_BOMBS.
	/// </summary>
	private int[] m_bombCount = new int[MAX_BOMB_COUNT];
	/// <summary>
	/// Set from outside by SetHighlightBombIcon. Update uses it to choose white or faded icon
	/// colour, and UpdateBombIconGrow uses it to show or hide the glow sprite.
	/// </summary>
	private bool m_bHighlightBombIcon = false;
	/// <summary>
	/// Starts as NONE and SetupBombIcons resets it to NONE. SelectBombIconType compares against it
	/// and refuses a repeat of the current selection.
	/// </summary>
	private XBOMB_TYPE m_selectedBombType = XBOMB_TYPE.NONE;

	private XSpriteButtonFire m_buttonFire;
	private XSpriteButtonMenu m_buttonMenu;
	private XSpriteShipIcon[] m_shipIconList = new XSpriteShipIcon[MAX_SHIP_COUNT];
	private JNumberDisplay[] m_numDispShipList = new JNumberDisplay[MAX_SHIP_COUNT];
	private XSpriteBombIcon[] m_bombIconList = new XSpriteBombIcon[MAX_BOMB_COUNT];
	private XSpriteBombIconGrow m_bombIconGrow;
	private JNumberDisplay[] m_numDispBombList = new JNumberDisplay[MAX_BOMB_COUNT];
	private List<JSprite> m_spriteList = new List<JSprite>();
	private JRollNumberDisplay m_numDispScore;
	private JNumberDisplay m_numDispLevel;

	public XHUDManager( XGameManager gameManager )
	{
		m_gameManager = gameManager;
	}

	/// <summary>
	/// Expects Create to have run, because every sprite and every array slot is dereferenced
	/// without a null check. References are cleared after each Destroy so the objects can be
	/// collected.
	/// </summary>
	public void Destroy()
	{
		m_buttonFire.Destroy();
		m_buttonFire = null;
		m_buttonMenu.Destroy();
		m_buttonMenu = null;

		m_bombIconGrow.Destroy();
		m_bombIconGrow = null;

		m_numDispLevel.Destroy();
		m_numDispLevel = null;
		m_numDispScore.Destroy();
		m_numDispScore = null;

		for( int i = 0; i < m_bombIconList.Length; i++ )
		{
			m_bombIconList[i].Destroy();
			m_bombIconList[i] = null;
		}
		for( int i = 0; i < m_numDispBombList.Length; i++ )
		{
			m_numDispBombList[i].Destroy();
			m_numDispBombList[i] = null;
		}
		for( int i = 0; i < m_shipIconList.Length; i++ )
		{
			m_shipIconList[i].Destroy();
			m_shipIconList[i] = null;
		}
		for( int i = 0; i < m_numDispShipList.Length; i++ )
		{
			m_numDispShipList[i].Destroy();
			m_numDispShipList[i] = null;
		}
		for( int i = 0; i < m_spriteList.Count; i++ )
		{
			m_spriteList[i].Destroy();
			m_spriteList[i] = null;
		}
		m_spriteList.Clear();
	}

	public void Create()
	{
		BuildSprites();

		for( int i = 0; i < MAX_BOMB_COUNT; i++ )
		{
			m_bombCount[i] = 0;
		}

		// The counts were just zeroed, so this hides every bomb icon. NORMAL has no bombs, so
		// selection falls to SelectFirstBombIcon, which finds none, and the selected type stays
		// NONE.
		SetupBombIcons( XBOMB_TYPE.NORMAL );
	}

	/// <summary>
	/// Reads how many ships of each type the grid created and centres the visible ship icons
	/// horizontally around POSX_SHIPICON. BIRD ships are counted but never get an icon in the row.
	/// </summary>
	public void SetupShipIcons()
	{
		ResetShipIcons();
		
		int realShipCount = 0;
		float totalScaledWidth = 0f;
		for( int i = 0; i < MAX_SHIP_COUNT; i++ )
		{
			m_shipCount[i] = m_gameManager.GridManager.GetShipCreatedCount( (XSHIP_TYPE)(i) );
			if( i != (int)(XSHIP_TYPE.BIRD) && m_shipCount[i] > 0 )
			{
				totalScaledWidth += m_shipIconList[i].VisualWidth;
				realShipCount++;
			}
		}
		// The gap shrinks as more types are shown. It is zero for one type or for five or more, so
		// wider rows are packed tightly.
		float gapSize = 0f;
		if( realShipCount == 2 )
		{
			gapSize = 25f;
		}
		else if( realShipCount == 3 )
		{
			gapSize = 20f;
		}
		else if( realShipCount == 4 )
		{
			gapSize = 10f;
		}
		if( realShipCount > 0 )
		{
			totalScaledWidth += (realShipCount-1) * gapSize;
		}
		// Example: two types with widths 50 and 70 give a total of 50+70+25=145, so posX starts at
		// -72.5. The first icon centre is -47.5, posX then moves to 2.5 after the gap, and the
		// second centre is 37.5, ending the row at +72.5.
		float posX = -totalScaledWidth * 0.5f;
		for( int i = 0; i < MAX_SHIP_COUNT; i++ )
		{
			if( i != (int)(XSHIP_TYPE.BIRD) && m_shipCount[i] > 0 ) 
			{
				posX += ( m_shipIconList[i].VisualWidth * 0.5f );

				// SetPos followed by ShiftPos places each icon relative to the fixed anchor. The
				// count label sits 30 units below its icon.
				m_shipIconList[i].SetPos( POSX_SHIPICON, POSY_SHIPICON );
				m_shipIconList[i].ShiftPos( posX, 0f );
				m_shipIconList[i].Show( true );

				m_numDispShipList[i].SetPos( POSX_SHIPICON, POSY_SHIPICON );
				m_numDispShipList[i].ShiftPos( posX, -30f );
				m_numDispShipList[i].SetNumber( m_shipCount[i] );
				m_numDispShipList[i].Show( true );
				m_numDispShipList[i].DoUpdateDisplay();
				
				posX += ( m_shipIconList[i].VisualWidth * 0.5f );
				posX += gapSize;
			}
		}
	}

	/// <summary>
	/// Runs once per frame and reads values from XGlobal and the local counts directly rather than
	/// waiting for change notices, so count changes made elsewhere appear on the next frame.
	/// </summary>
	public void Update( float deltaTime )
	{
		m_buttonFire.Update( deltaTime );
		m_buttonMenu.Update( deltaTime );

		// The level is shown one higher than XGlobal.m_level, so a stored 0 reads as 1.
		m_numDispLevel.SetNumber( XGlobal.m_level + 1 );
		m_numDispLevel.Update( deltaTime );
		// SetTargetNumber is used instead of SetNumber so the rolling display counts toward the
		// new score at the rate set by SetRollingParams.
		m_numDispScore.SetTargetNumber( XGlobal.Score );
		m_numDispScore.Update( deltaTime );

		for( int i = 0; i < MAX_SHIP_COUNT; i++ )
		{
			m_shipIconList[i].Update( deltaTime );

			m_numDispShipList[i].SetNumber( m_shipCount[i] );
			m_numDispShipList[i].Update( deltaTime );
		}

		for( int i = 0; i < MAX_BOMB_COUNT; i++ )
		{
			XSpriteBombIcon bombIcon = m_bombIconList[i];
			bombIcon.Update( deltaTime );
			
			if( m_bHighlightBombIcon )
			{
				bombIcon.SetColor( XGlobal.COLOR_WHITE );
			}
			else
			{
				bombIcon.SetColor( XGlobal.COLOR_FADE );
			}
			
			// Hidden icons skip the label refresh. Visible ones reposition and rescale their label
			// every frame, because the icon itself moves and scales while it animates.
			if( bombIcon.IsShown() )
			{
				UpdateBombNumberDisplay( i );
				m_numDispBombList[i].Update( deltaTime );
			}
		}
		// Runs after the icons update so the glow copies their current scale and position.
		UpdateBombIconGrow( (int)m_selectedBombType );
		m_bombIconGrow.Update( deltaTime );
		
		for( int i = 0; i < m_spriteList.Count; i++ )
		{
			m_spriteList[i].Update( deltaTime );
		}
	}

	public XSpriteButtonFire GetButtonFire()
	{
		return m_buttonFire;
	}
	public XSpriteButtonMenu GetButtonMenu()
	{
		return m_buttonMenu;
	}

	public void DecreaseShipCount( XSHIP_TYPE shipType )
	{
		// Clamped at zero, so extra calls for a type that has run out keep its count at 0.
		m_shipCount[(int)shipType] = JTools.MaxI( m_shipCount[(int)shipType]-1, 0 );
	}
	public void FlashShipIcon( XSHIP_TYPE shipType )
	{
		m_shipIconList[(int)shipType].StartFlash();
	}
	
	/// <summary>
	/// BIRD is left out of the total, matching its absence from the ship icon row.
	/// </summary>
	public int FindTotalShipCount()
	{
		int count = 0;
		for( int i = 0; i < MAX_SHIP_COUNT; i++ )
		{
			if( i != (int)(XSHIP_TYPE.BIRD) ) 
			{
				count += m_shipCount[i];
			}
		}
		return count;
	}
	
	public int GetBombCount( XBOMB_TYPE bombType )
	{
		return m_bombCount[(int)bombType];
	}

	public void IncreaseBombCount( XBOMB_TYPE bombType, int count )
	{
		// Capped at MAX_BOMBS because the count display has only 2 digits.
		m_bombCount[(int)bombType] = JTools.MinI( m_bombCount[(int)bombType]+count, XGlobal.MAX_BOMBS );
	}
	public void DecreaseBombCount( XBOMB_TYPE bombType )
	{
		m_bombCount[(int)bombType] = JTools.MaxI( m_bombCount[(int)bombType]-1, 0 );
	}

	/// <summary>
	/// AIR bombs are left out, so a supply that holds only AIR bombs counts as zero here.
	/// RearrangeBombIcons depends on this total.
	/// </summary>
	public int FindTotalBombCount()
	{
		int count = 0;
		for( int i = 0; i < MAX_BOMB_COUNT; i++ )
		{
			if( i != (int)(XBOMB_TYPE.AIR) ) 
			{
				count += m_bombCount[i];
			}
		}
		return count;
	}

	/// <summary>
	/// Checks only visible icons, in index order, and returns the first hit. Returns NONE when no
	/// icon is under the point.
	/// </summary>
	public XBOMB_TYPE GetCollidedBombIconTypeAt( Vector2 checkPos )
	{
		for( int i = 0; i < MAX_BOMB_COUNT; i++ )
		{
			if( (m_bombIconList[i].IsShown()) && (m_bombIconList[i].CheckCollision( checkPos ))  )
			{
				return (XBOMB_TYPE)(i);
			}
		}
		return XBOMB_TYPE.NONE;
	}

	/// <summary>
	/// Returns false and changes nothing when the type is already selected. Otherwise the chosen
	/// icon is centred on its slot, and every other visible icon is pushed half an icon width away
	/// from it, left if it comes before and right if after, which opens a gap for the enlarged
	/// selection.
	/// </summary>
	public bool SelectBombIconType( XBOMB_TYPE bombType )
	{
		if( m_selectedBombType == bombType ) 
		{
			return false;
		}

		m_selectedBombType = bombType;

		for( int i = 0; i < MAX_BOMB_COUNT; i++ )
		{
			if( !m_bombIconList[i].IsShown() )
			{
				continue;
			}

			if( i == (int)(m_selectedBombType) )
			{
				m_bombIconList[i].Selected = true;
				m_bombIconList[i].TargetPosOffsetX = 0f;
			}
			else
			{
				m_bombIconList[i].Selected = false;
				float halfSizeX = XSpriteBombIcon.SizeX * 0.5f;
				if( i < (int)(m_selectedBombType) ) 
				{
					m_bombIconList[i].TargetPosOffsetX = -halfSizeX;
				}
				else
				{
					m_bombIconList[i].TargetPosOffsetX = +halfSizeX;
				}
			}
		}

		UpdateBombIconGrow( (int)m_selectedBombType );
		
		return true;
	}
	/// <summary>
	/// Picks the lowest-index type with a positive count, AIR included, or NONE when every count is
	/// zero.
	/// </summary>
	public void SelectFirstBombIcon()
	{
		XBOMB_TYPE selectBombType = XBOMB_TYPE.NONE;
		for( int i = 0; i < MAX_BOMB_COUNT; i++ )
		{
			if( m_bombCount[i] > 0 )
			{
				selectBombType = (XBOMB_TYPE)(i);
				break;
			}
		}
		SelectBombIconType( selectBombType );
	}
	public XBOMB_TYPE GetSelectedBombType()
	{
		return m_selectedBombType;
	}
	
	/// <summary>
	/// Rebuilds the bomb row only when some icon's visibility no longer matches whether its count
	/// is positive, and only while non-AIR bombs remain. Otherwise the current layout and selection
	/// are kept.
	/// </summary>
	public void RearrangeBombIcons()
	{
		bool bReArrange = false;
		for( int i = 0; i < MAX_BOMB_COUNT; i++ )
		{
			if( ( (m_bombIconList[i].IsShown()) && (m_bombCount[i] <= 0) )
			 ||	( (!m_bombIconList[i].IsShown()) && (m_bombCount[i] > 0) ) )
			{
				bReArrange = true;
				break;
			}
		}

		if( bReArrange && (FindTotalBombCount() > 0) )
		{
			SetupBombIcons( m_selectedBombType );
		}
	}

	public void SetHighlightBombIcon( bool bHighlightBombIcon )
	{
		m_bHighlightBombIcon = bHighlightBombIcon;
	}

	private Vector2 GetBombIconReferencePos()
	{
		// Equals SizeX*0.5*(1-MAX_BOMB_COUNT), which is -3.5*SizeX for eight slots: the centre of
		// the leftmost slot when eight icons are centred on x = 0.
		float posX = XSpriteBombIcon.SizeX * 0.5f - XSpriteBombIcon.SizeX * 0.5f * MAX_BOMB_COUNT;
		return new Vector2( posX, POSY_BOMBICON );
	}
	/// <summary>
	/// Creates every HUD sprite once. The number displays for each bomb and each ship start hidden,
	/// and the setup methods show them later.
	/// </summary>
	private void BuildSprites()
	{
		for( int i = 0; i < MAX_BOMB_COUNT; i++ )
		{
			XSpriteBombIcon bombIcon = new XSpriteBombIcon( m_gameManager, (XBOMB_TYPE)(i) );
			bombIcon.Create();
			bombIcon.SetPos( GetBombIconReferencePos() );
			bombIcon.Show( false );
			m_bombIconList[i] = bombIcon;
			
			JNumberDisplay numDispBomb = new JNumberDisplay( m_gameManager );
			numDispBomb.Create( "SpriteManager_HUDNumber", "0123456789*+", new JIntVector2(160,0), new JIntVector2(20,348), new JIntVector2(1,12) );
			numDispBomb.SetNumDigits( 2 );
			numDispBomb.SetPrefixChar( '*' );
			numDispBomb.SetAlign( JTextDisplay.ALIGN.LEFT );
			numDispBomb.SetSpacing( -0.22f );
			numDispBomb.SetShowZero( false );
			numDispBomb.Show( false );
			numDispBomb.DoUpdateDisplay();
			m_numDispBombList[i] = numDispBomb;
		}
		for( int i = 0; i < MAX_SHIP_COUNT; i++ )
		{
			XSpriteShipIcon shipIcon = new XSpriteShipIcon( m_gameManager, (XSHIP_TYPE)(i) );
			shipIcon.Create();
			shipIcon.Show( false );
			m_shipIconList[i] = shipIcon;

			JNumberDisplay numDispShip = new JNumberDisplay( m_gameManager );
			numDispShip.Create( "SpriteManager_HUDNumber", "0123456789*+", new JIntVector2(160,0), new JIntVector2(20,348), new JIntVector2(1,12) );
			numDispShip.SetNumDigits( 2 );
			numDispShip.SetPrefixChar( '*' );
			numDispShip.SetAlign( JTextDisplay.ALIGN.LEFT );
			numDispShip.SetSpacing( -0.22f );
			numDispShip.SetShowZero( false );
			numDispShip.Show( false );
			numDispShip.DoUpdateDisplay();
			m_numDispShipList[i] = numDispShip;
		}

		m_bombIconGrow = new XSpriteBombIconGrow( m_gameManager );
		m_bombIconGrow.Create();
		m_bombIconGrow.SetScale( XSpriteBombIcon.SELECT_SCALE );
		m_bombIconGrow.SetPos( GetBombIconReferencePos() );
		m_bombIconGrow.Show( false );

		m_buttonFire = new XSpriteButtonFire( m_gameManager );
		m_buttonFire.Create();
		m_buttonFire.SetPos( new Vector3( -43f, POSY_BUTTONGO ) );
		m_buttonFire.SetScale( 0.9f );
		// Both buttons start disabled and are handed out through GetButtonFire and GetButtonMenu.
		m_buttonFire.SetEnabled( false );

		m_buttonMenu = new XSpriteButtonMenu( m_gameManager );
		m_buttonMenu.Create();
		m_buttonMenu.SetPos( new Vector3( +280f, -442f ) );
		m_buttonMenu.SetEnabled( false );

		JSprite spriteScore = new JSprite( m_gameManager );
		spriteScore.Create( "SpriteManager_HUD" );
		spriteScore.SetPixelPerfect( true );
		spriteScore.SetUVPos( 256, 416 );
		spriteScore.SetUVSize( 86, 32 );
		spriteScore.SetSize( 86f, 32f );
		spriteScore.SetAlignH( JSprite.HALIGN.LEFT );
		spriteScore.SetPos( 60f, POSY_SCORE );
		m_spriteList.Add( spriteScore );
		
		m_numDispScore = new JRollNumberDisplay( m_gameManager );
		m_numDispScore.Create( "SpriteManager_HUDNumber", "0123456789+", new JIntVector2(128,0), new JIntVector2(25,407), new JIntVector2(1,11) );
		m_numDispScore.SetNumDigits( XGlobal.NUM_SCORE_DIGITS );
		m_numDispScore.SetAlign( JTextDisplay.ALIGN.LEFT );
		m_numDispScore.SetSpacing( -0.21f );
		m_numDispScore.SetShowZero( true );
		// The score digits are placed at the label's position, shifted right by the label's scaled
		// width plus 4 units. This happens only here, so moving the label later does not move the
		// digits.
		m_numDispScore.SetPos( spriteScore.GetPos() );
		m_numDispScore.ShiftPosX( spriteScore.GetScaledSize().x + 4f );
		m_numDispScore.SetRollingParams( 2f, 25f );
		m_numDispScore.SetNumber( XGlobal.Score );
		m_numDispScore.DoUpdateDisplay();

		JSprite spriteLevel = new JSprite( m_gameManager );
		spriteLevel.Create( "SpriteManager_HUD" );
		spriteLevel.SetPixelPerfect( true );
		spriteLevel.SetUVPos( 256, 384 );
		spriteLevel.SetUVSize( 115, 32 );
		spriteLevel.SetSize( 115f, 32f );
		spriteLevel.SetAlignH( JSprite.HALIGN.LEFT );
		spriteLevel.SetPos( 60f, POSY_LEVEL );
		m_spriteList.Add( spriteLevel );

		m_numDispLevel = new JNumberDisplay( m_gameManager );
		m_numDispLevel.Create( "SpriteManager_HUDNumber", "0123456789+", new JIntVector2(128,0), new JIntVector2(25,407), new JIntVector2(1,11) );
		m_numDispLevel.SetNumDigits( 2 );
		m_numDispLevel.SetAlign( JTextDisplay.ALIGN.LEFT );
		m_numDispLevel.SetSpacing( -0.21f );
		m_numDispLevel.SetShowZero( true );
		m_numDispLevel.SetColor( XGlobal.COLOR_YELLOW );
		m_numDispLevel.SetPos( spriteLevel.GetPos() );
		m_numDispLevel.ShiftPosX( spriteLevel.GetScaledSize().x + 4f );
		m_numDispLevel.SetNumber( XGlobal.m_level + 1 );
		m_numDispLevel.DoUpdateDisplay();
	}

	/// <summary>
	/// Packs the icons with a positive count from left to right, starting at the reference slot
	/// with no gaps for empty types, and hides the rest. It then restores selectBombType if that
	/// type still has bombs, or else selects the first type that has any.
	/// </summary>
	public void SetupBombIcons( XBOMB_TYPE selectBombType )
	{
		int realBombCount = 0;
		for( int i = 0; i < MAX_BOMB_COUNT; i++ )
		{
			if( m_bombCount[i] > 0 )
			{
				float targetPosX = GetBombIconReferencePos().x + realBombCount * XSpriteBombIcon.SizeX;

				// Newly shown icons jump straight to their slot. Icons already on screen keep
				// their current position and only get a new target, so they can slide to it.
				if( !(m_bombIconList[i].IsShown()) )
				{
					m_bombIconList[i].SetPosX( targetPosX );
				}
				m_bombIconList[i].TargetPosX = targetPosX;
				m_bombIconList[i].Show( true );
				m_bombIconList[i].Selected = false;

				UpdateBombNumberDisplay( i );
				m_numDispBombList[i].Show( true );
				m_numDispBombList[i].DoUpdateDisplay();

				realBombCount++;
			}
			else
			{
				m_bombIconList[i].Show( false );
				m_numDispBombList[i].Show( false );
				m_numDispBombList[i].DoUpdateDisplay();
			}
		}
		// Clearing the selection first stops SelectBombIconType from rejecting the same type as a
		// repeat, so offsets and Selected flags are reapplied to the new layout.
		m_selectedBombType = XBOMB_TYPE.NONE;
		if( (selectBombType != XBOMB_TYPE.NONE) && (m_bombCount[(int)selectBombType] <= 0) )
		{
			SelectFirstBombIcon();
		}
		else
		{
			SelectBombIconType( selectBombType );
		}
	}
	/// <summary>
	/// Keeps the count label under its icon, following the icon's offset and scale.
	/// </summary>
	private void UpdateBombNumberDisplay( int bombTypeIndex )
	{
		XSpriteBombIcon bombIcon = m_bombIconList[bombTypeIndex];

		m_numDispBombList[bombTypeIndex].SetNumber( m_bombCount[bombTypeIndex] );
		m_numDispBombList[bombTypeIndex].SetPosX( bombIcon.GetPos().x + bombIcon.GetPosOffset().x * bombIcon.GetScaleFinal().x );
		m_numDispBombList[bombTypeIndex].SetPosY( bombIcon.GetPos().y - bombIcon.GetScaledSize().y * 0.36f );
		// t runs from 0 at UNSELECT_SCALE to 1 at SELECT_SCALE, so the label scale goes from 1.0
		// to 1.3. An icon halfway between the two gives 1.15.
		float t = (bombIcon.GetScale().x - XSpriteBombIcon.UNSELECT_SCALE) / (XSpriteBombIcon.SELECT_SCALE - XSpriteBombIcon.UNSELECT_SCALE);
		m_numDispBombList[bombTypeIndex].SetScale( t * 0.3f + 1f );
	}
	/// <summary>
	/// Moves the glow onto the icon at bombTypeIndex at 10% larger than that icon, and shows it
	/// only while highlighting is on. Any index outside the icon array hides the glow.
	/// </summary>
	private void UpdateBombIconGrow( int bombTypeIndex )
	{
		if( (bombTypeIndex >= 0) && (bombTypeIndex < MAX_BOMB_COUNT) )
		{
			XSpriteBombIcon bombIcon = m_bombIconList[bombTypeIndex];
	
			m_bombIconGrow.SetScale( bombIcon.GetScale().x * 1.1f );
			m_bombIconGrow.SetPos( bombIcon.GetPos() );
			m_bombIconGrow.SetPosOffset( bombIcon.GetPosOffset() );
			m_bombIconGrow.Show( m_bHighlightBombIcon );
		}
		else
		{
			m_bombIconGrow.Show( false );
		}
	}

	private void ResetShipIcons()
	{
		for( int i = 0; i < MAX_SHIP_COUNT; i++ )
		{
			m_shipIconList[i].Show( false );
			m_numDispShipList[i].Show( false );
			m_numDispShipList[i].DoUpdateDisplay();
		}
	}
}
