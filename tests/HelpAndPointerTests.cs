/*
 * Each test but the last runs the built program through GameRun.Run; GameRun.Shown index n is what
 * the n-th show printed. The last test calls AlphaTextureUtil in-process on a two-pixel texture.
 */
using UnityEngine;
using Xunit;

// Help pages, the title info and the mouse cursor, run from the start program
public class HelpAndPointerTests
{
	[Fact]
	public void HelpOpensAtTheFirstPageTurnsPagesAndReopensAtTheLastSeen()
	{
		// The half-second wait lets the controls open first; shows 0 to 3 follow page 1, page 3,
		// the close and the reopen.
		string[] theLines = GameRun.Run( "wait 0.5; click HelpButton; show; click PageButton3; show; click CloseButton; show; click HelpButton; show" );
		Assert.Contains( "HelpDisplay image 0 624 480 400" , GameRun.Shown( theLines , 0 ) );
		Assert.Contains( "PageButton1 disabled" , GameRun.Shown( theLines , 0 ) );
		Assert.Contains( "PageLineL image 386 450 60 60" , GameRun.Shown( theLines , 0 ) );
		// The second number goes from 624 to 224 for page 3, and show 3 expects 224 again, so
		// reopening keeps the last page seen.
		Assert.Contains( "HelpDisplay image 0 224 480 400" , GameRun.Shown( theLines , 1 ) );
		Assert.Contains( "PageButton3 disabled" , GameRun.Shown( theLines , 1 ) );
		Assert.Contains( "PageButton1 enabled" , GameRun.Shown( theLines , 1 ) );
		Assert.DoesNotContain( GameRun.Shown( theLines , 2 ) , theLine => theLine.StartsWith( "HelpDisplay" ) || theLine.StartsWith( "PageButton" ) );
		Assert.Contains( "HelpDisplay image 0 224 480 400" , GameRun.Shown( theLines , 3 ) );
	}

	// the hold reaches the title also when the pointer has left it
	[Fact]
	public void TitleInfoShowsWhileTheLeftButtonIsHeldAndHidesHalfASecondAfter()
	{
		// The info stays while the left button is held, on or off the title; after release it is
		// still there at 0.4 s and gone at 0.6 s, and the right button held 0.1 s does not show
		// it.
		string[] theLines = GameRun.Run( "wait 0.5; mouse Title; down 0; wait 1; show; mouse 5 5; wait 1; show; up 0; wait 0.4; show; wait 0.2; show; mouse Title; down 1; wait 0.1; show" );
		Assert.Contains( "VersionInfo v1.0" , GameRun.Shown( theLines , 0 ) );
		Assert.Contains( "VersionInfo v1.0" , GameRun.Shown( theLines , 1 ) );
		Assert.Contains( "VersionInfo v1.0" , GameRun.Shown( theLines , 2 ) );
		Assert.DoesNotContain( "VersionInfo v1.0" , GameRun.Shown( theLines , 3 ) );
		Assert.DoesNotContain( "VersionInfo v1.0" , GameRun.Shown( theLines , 4 ) );
	}

	// StartButton stands at pixel 64,48 of the standard window; at 1000×480 that pixel is in the side bar
	[Fact]
	public void TheCursorShowsWhatThePointerIsOn()
	{
		// At 1000×480 the 640-wide picture starts (1000 − 640) / 2 = 180 pixels in, so
		// StartButton's 64,48 becomes 244,48; Forbidden follows the click because the push
		// disables the buttons.
		string[] theLines = GameRun.Run( "wait 0.5; mouse PushButton1; click PushButton1; wait 0.1; mouse 5 5; wait 2; mouse 64 48; window 1000 480; wait 1; mouse 64 48; mouse 244 48" );
		Assert.Equal( new[] { "cursor Hand" , "cursor Forbidden" , "cursor Arrow" , "cursor Hand" , "cursor Arrow" , "cursor Hand" } ,
			System.Array.FindAll( theLines , theLine => theLine.StartsWith( "cursor" ) ) );
	}

	[Fact]
	public void TheWhiteCopyTakesItsAlphaFromOneLessRed()
	{
		var theMap = new Texture2D( 2 , 1 , TextureFormat.RGBA32 , false );
		theMap.SetPixel( 0 , 0 , new Color( 0.25f , 0.5f , 0 , 1 ) );
		theMap.SetPixel( 1 , 0 , new Color( 1 , 0 , 0 , 0 ) );
		Texture2D theWhite = AlphaTextureUtil.MakeWhiteTexture( theMap );
		// Red 0.25 gives alpha 1 − 0.25 = 0.75 whatever the source alpha, and red 1 gives 0; the
		// colour channels all become 1.
		Assert.Equal( new Color( 1 , 1 , 1 , 0.75f ) , theWhite.GetPixel( 0 , 0 ) );
		Assert.Equal( new Color( 1 , 1 , 1 , 0 ) , theWhite.GetPixel( 1 , 0 ) );
	}
}
