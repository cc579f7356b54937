/*
 * Runs a 3x3 puzzle whose rows rotate when pushed. A 10-slot place table records which tile id
 * sits where: slot 0 is a holding slot and slots 1 to 9 are the board in reading order from the
 * top left. A push button calls PushTile, which locks the controls and slides one row left with
 * the pusher. The callbacks PusherStopped and TileStopped then drop the right-column tiles above
 * that row by one row and land the held tile in place 3. Only after that does TestTileSequence
 * check for a solved board and reopen input. Holding Shift builds a GameSolver once and shows the
 * steps left, and Stop with Shift plays the solver's next push.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameFieldController : MonoBehaviour
{
	public GamePusherMotor itsPusher;
	public UiButtonSwitcher itsStartButton;
	public UiButtonSwitcher itsStopButton;
	public GameObject itsShiftMark;

	/// <summary>
	/// INIT is only the starting value. CLOSE blocks input, OPEN accepts Start, Stop and push
	/// commands, and BUSY lasts from PushTile until the check after a move. The motor callbacks act
	/// only in BUSY.
	/// </summary>
	private enum enumFieldPhase
	{
		INIT,
		CLOSE,
		OPEN,
		BUSY
	}

	public GameTileMotor[] itsTile = new GameTileMotor[9];
	public UiButtonSwitcher[] itsPushButton = new UiButtonSwitcher[3];

	private GameSolver itsSolver;
	private bool itsShiftFlag;
	/// <summary>
	/// Slot p (1 to 9) holds the id of the tile at place p, or -1 while that place is empty during
	/// a move. Slot 0 holds the tile that left the board and waits above place 3. Solved means slot
	/// p holds p - 1.
	/// </summary>
	private int[] itsPlaceTable = new int[10];
	private Text itsStepDisplay;
	private enumFieldPhase itsPhase;

	// Initialize
	private void Awake()
	{
		itsStepDisplay = itsShiftMark.GetComponent<Text>();
		// Registered in Awake so the pusher's stop callback is in place before any push can
		// happen.
		itsPusher.SetDelegate(PusherStopped);
	}

	private void Start()
	{
		// Place p starts with tile p - 1, the solved layout, and each tile is given its id and the
		// TileStopped callback.
		for( int theIndex = 0 ; theIndex < 9 ; theIndex++ )
		{
			itsTile[theIndex].Setup( theIndex , TileStopped );
			itsPlaceTable[theIndex + 1] = theIndex;
			itsPlaceTable[0] = -1;
		}

		itsPhase = enumFieldPhase.CLOSE;
	}

	// Shift モードの挙動
	private void Update()
	{
		bool theShift = Input.GetKey( KeyCode.LeftShift ) || Input.GetKey( KeyCode.RightShift );
		// Acts only when the Shift state changes, so the solver and display are touched once per
		// press or release rather than every frame.
		if( theShift != itsShiftFlag )
		{
			itsShiftFlag = theShift;
			if( itsShiftFlag )
			{
				// The solver builds its whole lookup table in its constructor, so it is created on
				// the first Shift press and reused after that.
				if( itsSolver == null ) itsSolver = new GameSolver( SolverMsg );
				StepDisplay();
			}
			itsShiftMark.SetActive( itsShiftFlag );
		}
	}

	// パズルを解くためのステップ数の表示
	private void StepDisplay()
	{
		( int theIndex , int theStep ) = itsSolver.Solve( itsPlaceTable );
		// Solve reports 0 steps for a solved board and -1 for a layout missing from its table, so
		// both show "-"; 4 steps shows "<4".
		if( 0 < theStep ) itsStepDisplay.text = "<" + theStep.ToString();
		else itsStepDisplay.text = "-";
	}

	// ゲーム開始時の処理
	public void StartField()
	{
		if( itsPhase == enumFieldPhase.OPEN )
		{
			for( int theIndex = 0 ; theIndex < 9 ; theIndex++ )
			{
				itsPlaceTable[theIndex + 1] = theIndex;
			}
			itsPlaceTable[0] = -1;

			// Scrambles the table only, by applying 30 random pushes with the same rotation a real
			// push makes, so every scramble is a layout the three buttons can produce from the
			// solved board.
			for( int theCount = 0 ; theCount < 30 ; theCount++ )
			{
				switch( Random.Range( 0 , 3 ) )
				{
				// Top row: slot 0 takes the tile at place 1, places 1 and 2 take their right
				// neighbours, and the shared step below puts the held tile into place 3, so tiles
				// 0,1,2 become 1,2,0.
				case 0:
					itsPlaceTable[0] = itsPlaceTable[1];
					itsPlaceTable[1] = itsPlaceTable[2];
					itsPlaceTable[2] = itsPlaceTable[3];
					break;
				// Middle row: the row shifts left, place 6 takes the tile from place 3 (the right
				// column drops), and place 3 then gets the tile that left place 4.
				case 1:
					itsPlaceTable[0] = itsPlaceTable[4];
					itsPlaceTable[4] = itsPlaceTable[5];
					itsPlaceTable[5] = itsPlaceTable[6];
					itsPlaceTable[6] = itsPlaceTable[3];
					break;
				// Bottom row: the row shifts left and the right column drops twice (6 into 9, 3
				// into 6) before place 3 gets the tile that left place 7.
				default:
					itsPlaceTable[0] = itsPlaceTable[7];
					itsPlaceTable[7] = itsPlaceTable[8];
					itsPlaceTable[8] = itsPlaceTable[9];
					itsPlaceTable[9] = itsPlaceTable[6];
					itsPlaceTable[6] = itsPlaceTable[3];
					break;
				}

				itsPlaceTable[3] = itsPlaceTable[0];
				itsPlaceTable[0] = -1;
			}

			// Tiles jump to their new places only after all 30 steps, so the scramble is not
			// animated.
			for( int theIndex = 1 ; theIndex < 10 ; theIndex++ )
			{
				itsTile[itsPlaceTable[theIndex]].MovePlace( theIndex );
			}
		}
	}

	// ゲーム終了時の処理
	public void StopField()
	{
		if( itsPhase == enumFieldPhase.OPEN )
		{
			// With Shift held, Stop plays one hint push chosen by the solver, and index -1 (solved
			// or unknown layout) does nothing. Without Shift it snaps every tile back to the
			// solved layout.
			if( itsShiftFlag )
			{
				( int theIndex , int theStep ) = itsSolver.Solve( itsPlaceTable );
				if( 0 <= theIndex ) PushTile( theIndex );
			}
			else
			{
				for( int theIndex = 0 ; theIndex < 9 ; theIndex++ )
				{
					itsTile[theIndex].MovePlace( theIndex + 1 );
					itsPlaceTable[theIndex + 1] = theIndex;
					itsPlaceTable[0] = -1;
				}
			}
		}
	}

	// タイルの列を押し出す
	public void PushTile( int theIndex )
	{
		// Pushes are taken only in OPEN, and everything is locked and the phase set to BUSY before
		// the move starts, so a second push cannot overlap it.
		if( itsPhase == enumFieldPhase.OPEN )
		{
			itsPushButton[0].SetInteractable( false );
			itsPushButton[1].SetInteractable( false );
			itsPushButton[2].SetInteractable( false );
			itsStartButton.SetInteractable( false );
			itsStopButton.SetInteractable( false );
			itsPhase = enumFieldPhase.BUSY;
			// Started by name so the coroutine receives the row index 0 to 2.
			StartCoroutine( "PushTileSequence" , theIndex );
		}
	}

	// 1 フレーム待ってから、タイルの列とプッシャーを動かすシーケンス
	private IEnumerator PushTileSequence( int theIndex )
	{
		// theLeftPlace + 1 is the left place of the pushed row, so row 1 covers places 4, 5 and 6.
		int theLeftPlace = theIndex * 3;

		yield return null;

		itsTile[itsPlaceTable[theLeftPlace + 1]].StartMove();
		itsTile[itsPlaceTable[theLeftPlace + 2]].StartMove();
		itsTile[itsPlaceTable[theLeftPlace + 3]].StartMove();
		// The row's places are marked empty, and TileStopped fills them again as each tile reports
		// where it came to rest.
		itsPlaceTable[theLeftPlace + 1] = -1;
		itsPlaceTable[theLeftPlace + 2] = -1;
		itsPlaceTable[theLeftPlace + 3] = -1;
		itsPusher.StartMove( theIndex );
		AudioClipPlayer.PlayMove();
	}

	// 操作の有効・無効を切り換えるメソッド
	public void SetActive( bool theValue )
	{
		itsPushButton[0].SetInteractable( theValue );
		itsPushButton[1].SetInteractable( theValue );
		itsPushButton[2].SetInteractable( theValue );
		itsStartButton.SetInteractable( theValue );
		itsStopButton.SetInteractable( theValue );
		// Also forces the phase, so apart from the end of TestTileSequence this is the only way
		// into OPEN.
		itsPhase = theValue ? enumFieldPhase.OPEN : enumFieldPhase.CLOSE;
	}


	//	========
	//	割り込み

	// プッシャー動作停止 ( タイルの落下開始 )
	private void PusherStopped()
	{
		// The pusher takes about 0.5 s (2 units at 4 units/s) and the tiles take 0.25 s or 0.35 s,
		// so by now the pushed row has settled. The empty right-hand place then tells which row
		// moved.
		if( itsPhase == enumFieldPhase.BUSY )
		{
			// Bottom row pushed: the tiles at places 6 and 3 each drop one row, and the held tile
			// follows once place 6 reports in TileStopped.
			if( itsPlaceTable[9] < 0 )
			{
				itsTile[itsPlaceTable[6]].StartFall();
				itsTile[itsPlaceTable[3]].StartFall();
				itsPlaceTable[6] = -1;
				itsPlaceTable[3] = -1;
			}
			else if( itsPlaceTable[6] < 0 )
			{
				itsTile[itsPlaceTable[3]].StartFall();
				itsPlaceTable[3] = -1;
			}
			else
			{
				itsTile[itsPlaceTable[0]].StartFall();
				itsPlaceTable[0] = -1;
			}
		}
	}

	// タイルの停止 ( タイルの最後は TestTileSequence を起動する )
	private void TileStopped( int theId , int thePlace )
	{
		// Every motor stop reports (id, place) and is recorded here, where place 0 is the leftmost
		// tile arriving in the holding slot. Filling place 6 frees place 3 for the held tile, and
		// filling place 3 is the last stop of every move, so it ends the sequence.
		if( itsPhase == enumFieldPhase.BUSY )
		{
			itsPlaceTable[thePlace] = theId;
			switch( thePlace )
			{
			case 3:
				// Buttons come back now but the phase stays BUSY until TestTileSequence ends, so
				// PushTile ignores presses during the next 0.2 s.
				itsPushButton[0].SetInteractable( true );
				itsPushButton[1].SetInteractable( true );
				itsPushButton[2].SetInteractable( true );
				itsStartButton.SetInteractable( true );
				itsStopButton.SetInteractable( true );
				AudioClipPlayer.PlayFall();
				StartCoroutine( "TestTileSequence" );
				break;
			case 6:
				itsTile[itsPlaceTable[0]].StartFall();
				itsPlaceTable[0] = -1;
				AudioClipPlayer.PlayFall();
				break;
			default:
				break;
			}
		}
	}

	// 一定時間後にテストを実行して、クリア済みの表示などを行う
	private IEnumerator TestTileSequence()
	{
		bool theTestFlag = true;

		yield return new WaitForSeconds( 0.2f );

		for( int theIndex = 0 ; theIndex < 9 ; theIndex++ )
		{
			// Solved means place p holds tile p - 1 for all nine places; the first mismatch ends
			// the check.
			if( itsPlaceTable[theIndex + 1] != theIndex )
			{
				theTestFlag = false;
				break;
			}
		}
		if( theTestFlag ) AudioClipPlayer.PlayClear();

		// Refreshing here keeps the shown count in step with the finished move while Shift stays
		// held.
		if( itsShiftFlag ) StepDisplay();
		itsPhase = enumFieldPhase.OPEN;
	}

	// パズルを解くアルゴリズムからのコールバック
	private void SolverMsg( string theMsg )
	{
		// Solver progress is printed only in the editor, stamped with real time since startup so
		// the table build can be timed.
		if( Application.isEditor ) print( "Solver: " + theMsg + " (" + Time.realtimeSinceStartup.ToString() + ")" );
	}
}
