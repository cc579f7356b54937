/*
 * Drives the volume dial of the built program through GameRun and compares the shown dial value
 * and the volume line that ends each show with the curve below.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

// The volume dial, its loop sound and the saved volume, run from the start program
public class VolumeTests
{
	private static int Display( string[] theShown )
	{
		// Substring(14) skips the 14 characters of "VolumeDisplay " and leaves the number.
		return int.Parse( theShown.Single( theLine => theLine.StartsWith( "VolumeDisplay " ) ).Substring( 14 ) );
	}

	// AudioVolumeManager's curve for the dial value shown (the position is ten times it)
	private static string Volume( int theDisplay )
	{
		// Dial 0 gives (101^0 − 1) / 100 = 0, printed "volume 0"; dial 100 gives (101 − 1) / 100 =
		// 1; values print with at most four decimals.
		return "volume " + Math.Clamp( ( MathF.Pow( 101 , theDisplay * 10 * 0.001f ) - 1 ) / 100 , 0 , 1 ).ToString( "0.####" , CultureInfo.InvariantCulture );
	}

	[Fact]
	public void HoldingTheDialButtonsTurnsTheVolumeUpAndDownWithTheLoopSound()
	{
		// Holding UpButton raises the dial by 1 in 0.05 s, by 2 to 4 after 1 s and by 20 to 25
		// after 2 s; the loop sound starts with each hold and stops on release, and 8 s on
		// DownButton reaches 0.
		string[] theLines = GameRun.Run( "wait 0.5; show; mouse UpButton; show; down 0; wait 0.05; show; wait 0.95; show; wait 1; show; up 0; wait 0.5; show; mouse DownButton; down 0; wait 8; show; up 0; wait 0.5" );
		Assert.DoesNotContain( GameRun.Shown( theLines , 0 ) , theLine => theLine.StartsWith( "UpButton" ) );
		Assert.Contains( "UpButton image 834 274 28 44" , GameRun.Shown( theLines , 1 ) );
		int theStart = Display( GameRun.Shown( theLines , 0 ) );
		int[] theRise = Enumerable.Range( 2 , 3 ).Select( theShow => Display( GameRun.Shown( theLines , theShow ) ) - theStart ).ToArray();
		Assert.Equal( 1 , theRise[0] );
		Assert.InRange( theRise[1] , 2 , 4 );
		Assert.InRange( theRise[2] , 20 , 25 );
		Assert.Equal( Volume( theStart + theRise[2] ) , GameRun.Shown( theLines , 4 ).Last() );
		Assert.Equal( "play Loop" , GameRun.Shown( theLines , 2 )[0] );
		Assert.Equal( "stop Loop" , GameRun.Shown( theLines , 5 )[0] );
		Assert.Equal( 0 , Display( GameRun.Shown( theLines , 6 ) ) );
		Assert.Equal( "volume 0" , GameRun.Shown( theLines , 6 ).Last() );
		Assert.Equal( new[] { "play Loop" , "stop Loop" , "play Loop" , "stop Loop" } , theLines.Where( theLine => theLine.EndsWith( " Loop" ) ) );
	}

	[Fact]
	public void TheNextStartBeginsWithTheSavedVolume()
	{
		string theDirectory = GameRun.NewDirectory();
		int theSaved = Display( GameRun.Shown( GameRun.Run( "wait 0.5; mouse UpButton; down 0; wait 0.5; up 0; wait 0.5; show" , "" , theDirectory ) , 0 ) );
		// A start in a fresh directory must show another value, so the saved one cannot be the
		// default.
		Assert.NotEqual( Display( GameRun.Shown( GameRun.Run( "show" ) , 0 ) ) , theSaved );

		string[] theNext = GameRun.Run( "show" , "" , theDirectory );
		Assert.Equal( theSaved , Display( theNext ) );
		Assert.Equal( Volume( theSaved ) , theNext.Last() );
	}
}
