using System;
using Xunit;

// GameSolver, in-process: the rule that the Shift hints and Stop with Shift rest on
public class GameSolverTests
{
	/// <summary>
	/// Places run 1 to 9, and place 0 holds -1. Each value is the tile's index, tile number minus
	/// one.
	/// </summary>
	private static readonly GameSolver itsSolver = new GameSolver( theMsg => { } );

	// the push that StartField and the tiles make: the row's leftmost tile leaves, the rest move left,
	// the right column slides down and the tile drops in at place 3
	private static void Push( int[] thePlaces , int theRow )
	{
		// Row 0 on the solved board: place 1 gets 1, place 2 gets 2, and place 3 gets 0. That
		// shows as "2 3 1".
		int theLeft = thePlaces[theRow * 3 + 1];
		thePlaces[theRow * 3 + 1] = thePlaces[theRow * 3 + 2];
		thePlaces[theRow * 3 + 2] = thePlaces[theRow * 3 + 3];
		for( int thePlace = theRow * 3 + 3 ; 3 < thePlace ; thePlace -= 3 ) thePlaces[thePlace] = thePlaces[thePlace - 3];
		thePlaces[3] = theLeft;
	}

	private static int[] Solved()
	{
		return new[] { -1 , 0 , 1 , 2 , 3 , 4 , 5 , 6 , 7 , 8 };
	}

	[Fact]
	public void SolvedOrderNeedsNoPush()
	{
		Assert.Equal( ( -1 , 0 ) , itsSolver.Solve( Solved() ) );
	}

	[Fact]
	public void PressingTheNamedButtonSolvesInTheStepsFirstGiven()
	{
		// A fixed seed makes the 200 boards the same on every run.
		var theRandom = new Random( 7 );
		for( int theBoard = 0 ; theBoard < 200 ; theBoard++ )
		{
			int[] thePlaces = Solved();
			for( int theCount = 0 ; theCount < 30 ; theCount++ ) Push( thePlaces , theRandom.Next( 3 ) );

			( int theButton , int theSteps ) = itsSolver.Solve( thePlaces );
			for( int theLeft = theSteps ; 0 < theLeft ; theLeft-- )
			{
				Assert.InRange( theButton , 0 , 2 );
				Push( thePlaces , theButton );
				( theButton , int theNext ) = itsSolver.Solve( thePlaces );
				// Every push of the named button must lower the count by exactly one, down to the
				// solved order.
				Assert.Equal( theLeft - 1 , theNext );
			}
			Assert.Equal( Solved() , thePlaces );
		}
	}
}
