/*
 * Shows the game description for half a second on a left click and keeps it up while the left
 * button is held, by pushing a shared hide time forward. The hide coroutine keeps checking that
 * time, so holding the button extends the display without restarting it.
 */
using UnityEngine;
using System.Collections;

// ゲームのタイトルでマウス操作を受けてゲームの説明を表示する
public class GameTitleAction : MonoBehaviour
{
	public GameObject itsTitleInfo;	// ゲームの説明
	private float itsHoldTime;		// 説明を隠す時刻

	// Initialize
	private void Start()
	{
		GetComponent<SpriteRenderer>().sprite = GameSpriteProvider.GetTitle();
		GetComponent<MouseClickReceiver>().SetDelegate( MouseClicked , null , null , MouseHolded );
	}

	// 左クリックでゲームの説明を 1/2 秒表示する
	private void MouseClicked( int theButton )
	{
		if( theButton == 0 )
		{
			itsTitleInfo.SetActive( true );
			itsHoldTime = Time.time + 0.5f;
			// Each click starts another coroutine, but all of them wait on the same hide time, so
			// they end on the same frame.
			StartCoroutine( "TitleInfoSequence" );
		}
	}

	// 説明を隠す時刻になるまで待ち続ける
	private IEnumerator TitleInfoSequence()
	{
		yield return new WaitWhile( () => ( Time.time < itsHoldTime ) );
		itsTitleInfo.SetActive( false );
	}

	// 左ボタンが押され続けている間は、説明を隠す時刻を 1/2 秒先へ延ばす
	private void MouseHolded( int theButton )
	{
		if( theButton == 0 )
		{
			// Each hold report moves the hide time to half a second from now.
			itsHoldTime = Time.time + 0.5f;
		}
	}
}
