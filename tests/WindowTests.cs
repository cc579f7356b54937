/*
 * All tests but the last run the built program through GameRun and read the size toggles as "label
 * on|off enabled|disabled" lines plus the window lines it prints when it resizes. The last builds
 * cameras in-process and drives them with Player.Frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The window size dialog and the screen fitting, run from the start program; the cameras' list in-process
public class WindowTests
{
	[Fact]
	public void TheDialogOpensWithTheCurrentSizeOnAndCloses()
	{
		// The clicks after CloseButton land on a closed dialog, so neither show 1 nor any window
		// line may carry them.
		string[] theLines = GameRun.Run( "wait 0.5; click WinSizeButton; show; click CloseButton; click 960×720; click ResetButton; show" );
		string[] theOpen = GameRun.Shown( theLines , 0 );
		Assert.Contains( "640×480 on disabled" , theOpen );
		Assert.Contains( "960×720 off enabled" , theOpen );
		Assert.Contains( "Full Screen off enabled" , theOpen );
		Assert.Contains( "FitButton disabled" , theOpen );
		Assert.Contains( "WinSizeTitle image 2 460 252 40" , theOpen );
		Assert.DoesNotContain( GameRun.Shown( theLines , 1 ) , theLine => theLine.StartsWith( "960×720" ) || theLine.StartsWith( "ResetButton" ) );
		Assert.DoesNotContain( theLines , theLine => theLine.StartsWith( "window" ) );
	}

	[Fact]
	public void PickingASizeResizesTheWindowAndTurnsItsToggleOnOnceSettled()
	{
		// The window line comes first, yet the new toggle turns on only in the show a second
		// later.
		string[] theLines = GameRun.Run( "wait 0.5; click WinSizeButton; click 960×720; show; wait 1; show" );
		Assert.Equal( "window 960x720" , theLines[0] );
		Assert.Contains( "960×720 off enabled" , GameRun.Shown( theLines , 0 ) );
		Assert.Contains( "960×720 on disabled" , GameRun.Shown( theLines , 1 ) );
		Assert.Contains( "640×480 off enabled" , GameRun.Shown( theLines , 1 ) );
	}

	[Fact]
	public void FullScreenTakesTheLargestWholeMultipleThatFitsTheMonitor()
	{
		string[] theLines = GameRun.Run( "wait 0.5; click WinSizeButton; click Full Screen; wait 1; show" );
		Assert.Equal( "window 1440x1080 full screen" , theLines[0] );
		Assert.Contains( "Full Screen on disabled" , theLines );
		Assert.Contains( "640×480 off enabled" , theLines );
	}

	[Fact]
	public void AFreeSizeIsLetterboxedShownAndFitted()
	{
		string[] theLines = GameRun.Run( "wait 0.5; click WinSizeButton; window 1000 480; wait 1; show; click FitButton; wait 1; show" );
		string[] theFree = GameRun.Shown( theLines , 0 );
		// At 1000×480 the 640×480 picture keeps its height, so x = (1000 − 640) / 2 / 1000 = 0.18
		// and width = 640 / 1000 = 0.64.
		Assert.Contains( "Main Camera rect 0.18 0 0.64 1" , theFree );
		Assert.Contains( "Free Resize on disabled" , theFree );
		Assert.Contains( "Label 1000×480*" , theFree );
		Assert.Contains( "FitButton enabled" , theFree );
		Assert.Equal( "window 640x480" , GameRun.Shown( theLines , 1 )[0] );
		Assert.Contains( "Main Camera rect 0 0 1 1" , GameRun.Shown( theLines , 1 ) );
		Assert.Contains( "640×480 on disabled" , GameRun.Shown( theLines , 1 ) );
		Assert.DoesNotContain( GameRun.Shown( theLines , 1 ) , theLine => theLine.StartsWith( "Free Resize" ) );
	}

	[Fact]
	public void ResetGoesBackToTheStandardSizeAndATooSmallStartResetsByItself()
	{
		string[] theLines = GameRun.Run( "wait 0.5; click WinSizeButton; click 1280×960; wait 1; click ResetButton; wait 1; show" );
		Assert.Equal( new[] { "window 1280x960" , "window 640x480" } , theLines.Where( theLine => theLine.StartsWith( "window" ) ) );
		Assert.Contains( "640×480 on disabled" , theLines );

		// A 300×200 start resets itself to 640×480, while 320×240 prints no window line.
		Assert.Equal( "window 640x480" , GameRun.Run( "show" , "-screen-width 300 -screen-height 200" )[0] );
		Assert.DoesNotContain( GameRun.Run( "show" , "-screen-width 320 -screen-height 240" ) , theLine => theLine.StartsWith( "window" ) );
	}

	[Fact]
	public void CamerasMadeAgainOverASessionKeepRegistering()
	{
		// Each round makes a camera, lets Player.Frame awake and start it, then destroys it; with
		// no assert, the test passes if no round throws.
		for( int theRound = 0 ; theRound < 11 ; theRound++ )
		{
			var theCamera = new GameObject( "Camera" );
			theCamera.AddComponent<Camera>();
			theCamera.AddComponent<ScreenManagerCamera>();
			Player.Frame();
			Object.Destroy( theCamera );
		}
	}
}
