/*
 * Animates the pusher bar. StartMove picks the row and sets the bar moving 1 unit left at 4 units
 * per second, then back to where it started. When it arrives, the registered stop callback runs
 * once, and the field controller relies on that callback to begin the tile drops.
 */
using UnityEngine;

public class GamePusherMotor : MonoBehaviour
{
	// プッシャーの移動速度
	private readonly float itsMoveSpeed = 4f;             // [unit/s]

	private Transform itsTransform;                       // プッシャーの Transform

	private Vector3 itsCurrentPosition;                   // プッシャーの Transform.localPosition
	private float itsCurrentPosX;                         // プッシャーの Transform.localPosition.x
	private float itsBasePosX;                            // プッシャーの初期位置
	private float itsLimitPosX;                           // プッシャーの移動限界

	private bool itsBusyFlag;                             // プッシャーが動作中なら true
	private bool itsFwdFlag;                              // プッシャーが押す方向に移動中なら true
	private System.Action itsStopSignal;                  // プッシャーが停止したら呼び出すシグナル

	// Initialize
	private void Start()
	{
		itsTransform = transform;
		itsCurrentPosition = itsTransform.localPosition;
		itsCurrentPosX = itsCurrentPosition.x;
		itsBasePosX = itsCurrentPosX;
		// Travel is one unit, the same distance each pushed tile moves.
		itsLimitPosX = itsBasePosX - 1f;
	}

	private void Update()
	{
		if( itsBusyFlag )
		{
			if( itsFwdFlag )
			{
				itsCurrentPosX -= itsMoveSpeed * Time.deltaTime;
				if( itsCurrentPosX < itsLimitPosX )
				{
					itsCurrentPosX = itsLimitPosX;
					itsFwdFlag = false;
				}
				itsCurrentPosition.x = itsCurrentPosX;
				itsTransform.localPosition = itsCurrentPosition;
			}
			else
			{
				bool theStopFlag = false;
				itsCurrentPosX += itsMoveSpeed * Time.deltaTime;
				// Passing the start point ends the trip, and the position is clamped and written
				// before the callback runs.
				if( itsBasePosX < itsCurrentPosX )
				{
					itsCurrentPosX = itsBasePosX;
					theStopFlag = true;
				}
				itsCurrentPosition.x = itsCurrentPosX;
				itsTransform.localPosition = itsCurrentPosition;
				if( theStopFlag )
				{
					itsBusyFlag = false;
					// Must have been set through SetDelegate before the first push completes.
					itsStopSignal();
				}
			}
		}
	}

	// プッシャーを押す位置へ移動開始
	public void StartMove( int thePosition )
	{
		// Row 0 maps to y = 1 and row 2 to y = -1, the same rows the tiles use. The new y reaches
		// the transform on the next Update.
		itsCurrentPosition.y = 1 - thePosition;
		itsBusyFlag = true;
		itsFwdFlag = true;
	}

	// プッシャーが停止したときのコールバック先を登録する
	public void SetDelegate( System.Action theStopSignal )
	{
		itsStopSignal = theStopSignal;
	}
}
