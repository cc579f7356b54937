/*
 * Each test runs the built program with a command script through GameRun and checks button states,
 * the board read by GameRun.Board and the sound lines. StartShufflesToABoardTheSolverCanSolve also
 * hands the shuffled board to GameSolver in-process.
 */
using System.Linq;
using Xunit;

// The opening, the pushes, Start, Stop (with Shift too) and Quit, run from the start program
public class PuzzleTests
{
	/// <summary>
	/// The controls a running push locks; the opening and Quit tests add QuitButton, HelpButton and
	/// WinSizeButton.
	/// </summary>
	private static readonly string[] itsControls = { "PushButton1" , "PushButton2" , "PushButton3" , "StartButton" , "StopButton" };

	[Fact]
	public void ControlsOpenHalfASecondAfterTheStartOnTheSolvedBoard()
	{
		// Show 0 comes before any wait, so every control must still be disabled; show 1 follows
		// the half second.
		string[] theLines = GameRun.Run( "show; wait 0.5; show" );
		foreach( string theButton in itsControls.Concat( new[] { "QuitButton" , "HelpButton" , "WinSizeButton" } ) )
		{
			Assert.Contains( theButton + " disabled" , GameRun.Shown( theLines , 0 ) );
			Assert.Contains( theButton + " enabled" , GameRun.Shown( theLines , 1 ) );
		}
		Assert.Equal( "1 2 3 / 4 5 6 / 7 8 9" , GameRun.Board( GameRun.Shown( theLines , 1 ) ) );
		Assert.Contains( "TileNumber sprite 10 342 150 170" , theLines );
		Assert.Contains( "AudioVolumeDial image 770 258 60 60" , theLines );
	}

	// each row lands in its own order: row 1 has one tile to drop, rows 2 and 3 two
	[Theory]
	[InlineData( 1 , "2 3 1 / 4 5 6 / 7 8 9" , 1 )]
	[InlineData( 2 , "1 2 4 / 5 6 3 / 7 8 9" , 2 )]
	[InlineData( 3 , "1 2 7 / 4 5 3 / 8 9 6" , 2 )]
	public void APushMovesTheRowAndIgnoresClicksUntilTheTilesLand( int theRow , string theBoard , int theFalls )
	{
		// Row 3 traced: 7 leaves, 8 9 move left, the right column slides down (3 to row 2, 6 to
		// row 3) and 7 drops in top right, giving 1 2 7 / 4 5 3 / 8 9 6. The clicks 0.2 s in must
		// be ignored, so there is only one Move sound.
		string[] theLines = GameRun.Run( "wait 0.5; click PushButton" + theRow + "; wait 0.2; show; click PushButton1; click StartButton; click StopButton; wait 1.5; show" );
		foreach( string theButton in itsControls )
		{
			Assert.Contains( theButton + " disabled" , GameRun.Shown( theLines , 0 ) );
			Assert.Contains( theButton + " enabled" , GameRun.Shown( theLines , 1 ) );
		}
		Assert.Equal( theBoard , GameRun.Board( GameRun.Shown( theLines , 1 ) ) );
		Assert.Single( theLines , theLine => theLine.StartsWith( "sound Move" ) );
		Assert.Equal( theFalls , theLines.Count( theLine => theLine.StartsWith( "sound Fall" ) ) );
	}

	[Fact]
	public void PushingBackToTheSolvedOrderSoundsClearAFifthOfASecondAfterLanding()
	{
		// Three pushes of row 1 cycle 1 2 3 through 2 3 1 and 3 1 2 back to solved; Clear absent
		// 0.95 s after the last click and present at 1.25 s puts the landing between 0.75 and 1.05
		// s.
		string[] theLines = GameRun.Run( "wait 0.5; click PushButton1; wait 1.2; click PushButton1; wait 1.2; click PushButton1; wait 0.95; show; wait 0.3; show" );
		Assert.Equal( 3 , GameRun.Shown( theLines , 0 ).Count( theLine => theLine.StartsWith( "sound Fall" ) ) );
		Assert.DoesNotContain( GameRun.Shown( theLines , 0 ) , theLine => theLine.StartsWith( "sound Clear" ) );
		Assert.Single( GameRun.Shown( theLines , 1 ) , theLine => theLine.StartsWith( "sound Clear" ) );
	}

	[Fact]
	public void StartShufflesToABoardTheSolverCanSolve()
	{
		string theBoard = GameRun.Board( GameRun.Shown( GameRun.Run( "wait 0.5; click StartButton; show" ) , 0 ) );
		int[] theTiles = theBoard.Replace( " / " , " " ).Split( ' ' ).Select( int.Parse ).ToArray();
		Assert.Equal( Enumerable.Range( 1 , 9 ) , theTiles.OrderBy( theTile => theTile ) );
		Assert.NotEqual( "1 2 3 / 4 5 6 / 7 8 9" , theBoard );

		// The -1 fills index 0, so places 1 to 9 hold tile minus one, the layout GameSolver takes;
		// a shuffle must need 1 to 20 pushes.
		int[] thePlaces = new[] { -1 }.Concat( theTiles.Select( theTile => theTile - 1 ) ).ToArray();
		Assert.InRange( new GameSolver( theMsg => { } ).Solve( thePlaces ).Item2 , 1 , 20 );
	}

	[Fact]
	public void StopPutsEveryTileBack()
	{
		string[] theLines = GameRun.Run( "wait 0.5; click StartButton; show; click StopButton; show" );
		Assert.NotEqual( "1 2 3 / 4 5 6 / 7 8 9" , GameRun.Board( GameRun.Shown( theLines , 0 ) ) );
		Assert.Equal( "1 2 3 / 4 5 6 / 7 8 9" , GameRun.Board( GameRun.Shown( theLines , 1 ) ) );
	}

	[Fact]
	public void ShiftShowsThePushesLeftAndStopThenMakesTheNextOne()
	{
		// Solved shows "-"; one push of row 1 leaves two more to undo it; Stop with Shift held
		// makes one of them, giving 3 1 2; the mark goes with LeftShift and returns with
		// RightShift.
		string[] theLines = GameRun.Run( "wait 0.5; down LeftShift; show; click PushButton1; wait 1.5; show; click StopButton; wait 1.5; show; up LeftShift; show; down RightShift; show" );
		Assert.Contains( "ShiftMark -" , GameRun.Shown( theLines , 0 ) );
		Assert.Contains( "ShiftMark <2" , GameRun.Shown( theLines , 1 ) );
		Assert.Contains( "ShiftMark <1" , GameRun.Shown( theLines , 2 ) );
		Assert.Equal( "3 1 2 / 4 5 6 / 7 8 9" , GameRun.Board( GameRun.Shown( theLines , 2 ) ) );
		Assert.DoesNotContain( GameRun.Shown( theLines , 3 ) , theLine => theLine.StartsWith( "ShiftMark" ) );
		Assert.Contains( "ShiftMark <1" , GameRun.Shown( theLines , 4 ) );
	}

	[Fact]
	public void QuitDisablesEveryControlThenQuits()
	{
		string[] theLines = GameRun.Run( "wait 0.5; click QuitButton; wait 0.05; show; click PushButton1; wait 0.3; show" );
		foreach( string theButton in itsControls.Concat( new[] { "QuitButton" , "HelpButton" , "WinSizeButton" } ) )
		{
			Assert.Contains( theButton + " disabled" , GameRun.Shown( theLines , 0 ) );
		}
		// Two shows were sent but only one volume line came out, so the program quit before the
		// second; no sound line means the late click did nothing.
		Assert.Single( theLines , theLine => theLine.StartsWith( "volume " ) );
		Assert.Equal( "quit" , theLines.Last() );
		Assert.DoesNotContain( theLines , theLine => theLine.StartsWith( "sound" ) );
	}
}
