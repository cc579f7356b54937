/*
 * Animates one numbered tile between board places. Place p (1 to 9) sits at x = (p-1)%3 - 1, y = 1
 * - (p-1)/3, and place 0 is the holding spot above the right column. StartMove slides the tile
 * left and StartFall drops it. On arrival, Update works the new place out from the position and
 * reports (id, place) through the callback given to Setup, while MovePlace jumps without any
 * report.
 */
using UnityEngine;

public class GameTileMotor : MonoBehaviour
{
	// タイルの移動速度
	private static readonly float itsMoveSpeed = 4;

	// タイルが落下するときの落下位置
	private static readonly Vector3 itsFallPosition = new Vector3( 1 , 2.4f , 0 );

	// タイル限定の型を宣言
	private enum enumTilePhase
	{
		/// <summary>
		/// Update animates only in MOVE and FALL; the other values leave the tile still.
		/// </summary>
		INIT,
		STOP,
		MOVE,
		FALL
	}

	private Transform itsTransform;						// タイルの Transform
	private int itsId;									// タイルの Id
	private int itsCurrentPlace;						// タイルの現在位置

	private Vector3 itsCurrentPosition;					// タイルの Transform.localPosition
	private float itsMovePosition;						// タイルの Transform.localPosition.x または Transform.localPosition.y
	private float itsMoveLimit;							// タイルの移動限界

	private enumTilePhase itsPhase;						// タイルの現在の状態
	private System.Action<int, int> itsStopSignal;		// タイルが停止したら呼び出すシグナル

	// Initialize
	private void Awake()
	{
		itsTransform = transform;
		itsCurrentPosition = itsTransform.localPosition;
		SetPlace();
		itsPhase = enumTilePhase.STOP;
	}

	// タイルの座標を現在位置に変換する
	private void SetPlace()
	{
		Vector3 thePosition = itsTransform.localPosition;
		// Inverse of MovePlace: x = 1, y = 1 gives place 3 and x = -1, y = -1 gives place 7, and
		// rounding absorbs small drift.
		itsCurrentPlace = ( 1 - Mathf.RoundToInt( thePosition.y ) ) * 3 + Mathf.RoundToInt( thePosition.x ) + 2;
	}

	// タイルを指定位置へ直接移動する
	public void MovePlace( int thePlace )
	{
		itsCurrentPlace = thePlace;
		// Place 5 gives x = 0, y = 0, and place 7 gives x = -1, y = -1.
		itsCurrentPosition.x = ( thePlace - 1 ) % 3 - 1;
		itsCurrentPosition.y = 1 - ( thePlace - 1 ) / 3;
		itsCurrentPosition.z = 0;
		itsTransform.localPosition = itsCurrentPosition;
	}

	private void Update()
	{
		switch( itsPhase )
		{
		// タイルを横に移動
		case enumTilePhase.MOVE :
			itsMovePosition -= itsMoveSpeed * Time.deltaTime;
			if( itsMovePosition < itsMoveLimit )
			{
				// A left-column tile, whose limit lies 1.4 units away at x = -2.4, ends here: it
				// is moved to the holding spot above place 3 and reports place 0.
				if( itsMovePosition < -1.5f )
				{
					itsCurrentPosition = itsFallPosition;
					itsTransform.localPosition = itsCurrentPosition;
					itsCurrentPlace = 0;
					itsPhase = enumTilePhase.STOP;
					itsStopSignal( itsId , itsCurrentPlace );
				}
				else
				{
					// Clamped to the limit so the tile lands exactly one place left before
					// SetPlace reads its position.
					itsCurrentPosition.x = itsMoveLimit;
					itsTransform.localPosition = itsCurrentPosition;
					SetPlace();
					itsPhase = enumTilePhase.STOP;
					itsStopSignal( itsId , itsCurrentPlace );
				}
			}
			else
			{
				itsCurrentPosition.x = itsMovePosition;
				itsTransform.localPosition = itsCurrentPosition;
			}
			break;
		
		// タイルを下に落下
		case enumTilePhase.FALL :
			itsMovePosition -= itsMoveSpeed * Time.deltaTime;
			if( itsMovePosition < itsMoveLimit )
			{
				// Clamped so SetPlace reads an exact row.
				itsCurrentPosition.y = itsMoveLimit;
				itsTransform.localPosition = itsCurrentPosition;
				SetPlace();
				itsPhase = enumTilePhase.STOP;
				itsStopSignal( itsId , itsCurrentPlace );
			}
			else
			{
				itsCurrentPosition.y = itsMovePosition;
				itsTransform.localPosition = itsCurrentPosition;
			}
			break;
		}
	}

	// タイルを押し出す
	public void StartMove()
	{
		itsMovePosition = itsCurrentPosition.x;
		// Left-column tiles (places 1, 4, 7) travel 1.4 units so they leave the board, and others
		// move exactly one place.
		itsMoveLimit = itsMovePosition - ( ( itsCurrentPlace % 3 == 1 ) ? 1.4f : 1 );
		itsPhase = enumTilePhase.MOVE;
	}

	// タイルを落下させる
	public void StartFall()
	{
		itsMovePosition = itsCurrentPosition.y;
		// From the holding spot at y = 2.4 a drop of 1.4 lands on y = 1, which is place 3; on the
		// board a drop is one row.
		itsMoveLimit = itsMovePosition - ( ( itsCurrentPlace == 0 ) ? 1.4f : 1 );
		itsPhase = enumTilePhase.FALL;
	}

	// タイルの Id と、停止したときのコールバック先を登録する
	public void Setup( int theId , System.Action<int, int> theStopSignal )
	{
		// Called from the field controller's Start, after this tile's Awake has read its starting
		// place.
		itsId = theId;
		itsStopSignal = theStopSignal;
	}
}
