/*
 * Checks the display framework's layout, input and easing rules through its public calls. Private
 * fields are read by name only where no getter exists. Each test builds its objects on a fresh
 * manager. The fonts share one strip whose cells are 24 pixels wide. The button tests feed mouse
 * state one 0.1 s frame at a time through Input.SetFrame, each followed by an Update.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
	/// <summary>
	/// Calls Support.Reset first, then puts the manager on a new object named "Manager"; every test
	/// starts here.
	/// </summary>
	static JManager Manager()
	{
		Support.Reset();
		return new GameObject( "Manager" ).AddComponent<JManager>();
	}

	// Cells of 24 x 32: a font strip of 3 x 16 cells in 72 x 512 pixels, as the overlay uses.
	static T Text<T>( T textDisp ) where T : JTextDisplay
	{
		textDisp.Create( "Layer", "ABC0123456789+*", new JIntVector2( 0, 0 ), new JIntVector2( 72, 512 ), new JIntVector2( 3, 16 ) );
		return textDisp;
	}

	static float FirstCharX( JTextDisplay textDisp )
	{
		// The field is named by a string, so the compiler does not catch a rename in JTextDisplay.
		return Support.Field<List<JSprite>>( textDisp, "m_charSpriteList" )[0].GetPos().x;
	}

	[Fact]
	public void TextWidthCountsWidthScalesAndSpacingBetweenCharacters()
	{
		JTextDisplay textDisp = Text( new JTextDisplay( Manager() ) );
		textDisp.SetText( "A B" );
		textDisp.SetWidthScaleOfCharacter( ' ', 0.5f );
		textDisp.SetSpacing( -0.25f );
		textDisp.DoUpdateDisplay();
		// 24 + 12 + 24, less two gaps of 6.
		Assert.Equal( 48f, textDisp.GetDisplayWidth(), 3 );

		// Scale multiplies everything, gaps included: 48 x 2 = 96.
		textDisp.SetScale( 2f );
		textDisp.DoUpdateDisplay();
		Assert.Equal( 96f, textDisp.GetDisplayWidth(), 3 );
	}

	[Fact]
	public void TextAlignsAboutItsPositionAndOffset()
	{
		JTextDisplay textDisp = Text( new JTextDisplay( Manager() ) );
		textDisp.SetText( "ABC" );
		textDisp.SetPos( 100f, 0f );
		textDisp.SetPosOffsetX( 10f );
		// ABC is 3 x 24 = 72 wide and the anchor is 100 + 10 = 110; the first sprite sits at its
		// cell's centre, so left gives 110 + 12 = 122.
		textDisp.SetAlign( JTextDisplay.ALIGN.LEFT );
		textDisp.DoUpdateDisplay();
		Assert.Equal( 122f, FirstCharX( textDisp ), 3 );
		textDisp.SetAlign( JTextDisplay.ALIGN.CENTER );
		// Centre starts half the width back: 110 - 36 + 12 = 86.
		textDisp.DoUpdateDisplay();
		Assert.Equal( 86f, FirstCharX( textDisp ), 3 );
		textDisp.SetAlign( JTextDisplay.ALIGN.RIGHT );
		// Right ends at the anchor: 110 - 72 + 12 = 50.
		textDisp.DoUpdateDisplay();
		Assert.Equal( 50f, FirstCharX( textDisp ), 3 );
	}

	[Fact]
	public void NumbersAreCappedByDigitsHiddenAtZeroAndPrefixed()
	{
		JNumberDisplay numDisp = Text( new JNumberDisplay( Manager() ) );
		numDisp.SetNumDigits( 2 );
		numDisp.SetNumber( 123 );
		// Only two digit cells are drawn for 123, so the width is 2 x 24 = 48.
		numDisp.DoUpdateDisplay();
		Assert.Equal( 48f, numDisp.GetDisplayWidth(), 3 );

		numDisp.SetPrefixChar( '*' );
		// The prefix adds one cell: 72.
		numDisp.DoUpdateDisplay();
		Assert.Equal( 72f, numDisp.GetDisplayWidth(), 3 );

		numDisp.SetNumber( 0 );
		numDisp.SetShowZero( false );
		// Zero with show-zero off draws nothing, prefix included.
		numDisp.DoUpdateDisplay();
		Assert.Equal( 0f, numDisp.GetDisplayWidth() );

		numDisp.SetText( "ABC0" );
		numDisp.SetShowText( true );
		// The four cells of "ABC0" make 96, with no cell for the prefix.
		numDisp.DoUpdateDisplay();
		Assert.Equal( 96f, numDisp.GetDisplayWidth(), 3 );
	}

	[Fact]
	public void RollingNumberMovesTowardItsTargetAndLandsOnIt()
	{
		JRollNumberDisplay numDisp = Text( new JRollNumberDisplay( Manager() ) );
		numDisp.SetNumber( 0 );
		// The first value scales the remaining distance into a speed per second; the second is the
		// lowest speed.
		numDisp.SetRollingParams( 2f, 25f );
		numDisp.SetTargetNumber( 100 );
		numDisp.Update( 0.25f );
		// max(100 x 2, 25) x 0.25 = 50
		Assert.Equal( 50, Support.Field<int>( numDisp, "m_number" ) );
		numDisp.Update( 0.25f );
		// max(50 x 2, 25) x 0.25 = 25
		Assert.Equal( 75, Support.Field<int>( numDisp, "m_number" ) );
		// A step far past the distance lands exactly on 100, not beyond.
		numDisp.Update( 10f );
		Assert.Equal( 100, Support.Field<int>( numDisp, "m_number" ) );
	}

	/// <summary>
	/// The tests rely on a default position that covers (320, 480): taps there hit and taps 200 to
	/// the right miss.
	/// </summary>
	static JSpriteButton Button( JManager manager )
	{
		JSpriteButton button = new JSpriteButton( manager );
		button.Create( "Layer" );
		button.SetSize( 100f, 100f );
		button.SetAudioDown( "Sound/ButtonDown0" );
		return button;
	}

	static void Frame( JSpriteButton button, bool bHeld, float x )
	{
		// One 0.1 s frame: mouse state is set first, then the button reads it in Update.
		Input.SetFrame( bHeld, new Vector3( 320f + x, 480f, 0f ), KeyCode.None );
		button.Update( 0.1f );
	}

	[Fact]
	public void AButtonClicksOnAPressThatStartsInsideIt()
	{
		JSpriteButton button = Button( Manager() );
		// A click comes only on the first frame of a press; holding on gives no second click.
		Frame( button, true, 0f );
		Assert.True( button.IsClicked() );
		Frame( button, true, 0f );
		Assert.False( button.IsClicked() );
		Frame( button, false, 0f );
		// A press that starts outside never clicks; the release frames between presses let the
		// next press start fresh.
		Frame( button, true, 200f );
		Assert.False( button.IsClicked() );
		Frame( button, false, 0f );

		// Disabled and hidden buttons both ignore a press inside them.
		button.SetEnabled( false );
		Frame( button, true, 0f );
		Assert.False( button.IsClicked() );
		Frame( button, false, 0f );
		button.SetEnabled( true );
		button.Show( false );
		Frame( button, true, 0f );
		Assert.False( button.IsClicked() );
	}

	[Fact]
	public void InputIsDisabledForAWhileAfterAClick()
	{
		JSpriteButton button = Button( Manager() );
		Frame( button, true, 0f );
		Frame( button, false, 0f );
		// A press two frames after the click is still ignored, while one five frames after is
		// taken.
		Frame( button, true, 0f );
		Assert.False( button.IsClicked() );
		Frame( button, false, 0f );
		Frame( button, false, 0f );
		Frame( button, true, 0f );
		Assert.True( button.IsClicked() );
	}

	[Fact]
	public void HoldDurationCountsWhileHeldInsideAndResponsive()
	{
		JSpriteButton button = Button( Manager() );
		// With no disable time the count runs on every held frame: 5 x 0.1 = 0.5.
		button.SetInputDisableDurationAfterClick( 0f );
		for( int i = 0; i < 5; i++ )
		{
			Frame( button, true, 0f );
		}
		Assert.Equal( 0.5f, button.GetButtonDownDuration(), 3 );
		// Moving the held mouse outside drops the count to 0.
		Frame( button, true, 200f );
		Assert.Equal( 0f, button.GetButtonDownDuration() );

		// A normal button stops counting during its input-disable time.
		JSpriteButton normal = Button( Manager() );
		// The first frame clicks and starts the disable time, so the second held frame leaves the
		// count at 0.
		Frame( normal, true, 0f );
		Frame( normal, true, 0f );
		Assert.Equal( 0f, normal.GetButtonDownDuration() );
	}

	[Fact]
	public void InterpolationEndsOnItsTargetsAndEasesEachWay()
	{
		// The fraction is clamped to 0..1, so results never leave 10..20.
		Assert.Equal( 10f, JTools.InterpolateLinear( 10f, 20f, -1f ) );
		Assert.Equal( 20f, JTools.InterpolateLinear( 10f, 20f, 2f ) );
		Assert.Equal( 20f, JTools.InterpolatePower( 10f, 20f, 2f, 1f ) );
		Assert.Equal( 20f, JTools.InterpolatePowerInv( 10f, 20f, 2f, 1.5f ) );
		// InterpolatePower eases in and InterpolatePowerInv eases out: 10 + 10 x 0.5^2 = 12.5 and
		// 20 - 10 x 0.5^2 = 17.5.
		Assert.Equal( 12.5f, JTools.InterpolatePower( 10f, 20f, 2f, 0.5f ) );
		Assert.Equal( 17.5f, JTools.InterpolatePowerInv( 10f, 20f, 2f, 0.5f ) );
	}
}
