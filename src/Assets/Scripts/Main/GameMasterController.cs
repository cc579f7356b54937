/*
 * Drives application start and quit. After a 0.5 s delay it enables the mouse dispatcher, the
 * three title-bar buttons and the game field, and quitting disables them all again before leaving.
 * Help and window-size commands are passed straight to their managers.
 */
using System.Collections;
using UnityEngine;

public class GameMasterController : MonoBehaviour
{
	public GameFieldController itsGameField;
	public WinSizeManager itsWinSize;
	public HelpManager itsHelp;
	public UiButtonSwitcher itsQuitButton;
	public UiButtonSwitcher itsHelpButton;
	public UiButtonSwitcher itsWinSizeButton;

	// Initialize
	private void Start()
	{
		StartCoroutine( "OpeningSequence" );
	}

	// ゲーム開始シーケンス
	private IEnumerator OpeningSequence()
	{
		yield return new WaitForSeconds( 0.5f );
		GetComponent<MouseClickDispatcher>().SetActive( true );
		itsQuitButton.SetInteractable( true );
		itsHelpButton.SetInteractable( true );
		itsWinSizeButton.SetInteractable( true );
		itsGameField.SetActive( true );
	}

	// タイトルバーの終了ボタンで呼び出されるコマンド
	public void CommandQuit()
	{
		StartCoroutine( "QuitSequence" );
	}

	// ゲーム終了シーケンス
	// 終了前に MouseClickDispatcher を閉じて、ボタンを押されて困る場合に誤操作できないようにしておく
	private IEnumerator QuitSequence()
	{
		yield return null;
		// Input is switched off before the 0.2 s wait so no button can fire while the application
		// is closing.
		GetComponent<MouseClickDispatcher>().SetActive( false );
		itsQuitButton.SetInteractable( false );
		itsHelpButton.SetInteractable( false );
		itsWinSizeButton.SetInteractable( false );
		itsGameField.SetActive( false );
		yield return new WaitForSeconds( 0.2f );
		// Application.Quit does nothing in the editor, so a message is printed there instead.
		if( Application.isEditor ) print( "QUIT" );
		else Application.Quit();
	}

	// タイトルバーの Help ボタンで呼び出されるコマンド
	public void CommandHelp()
	{
		itsHelp.OpenHelp();
	}

	// タイトルバーの Window サイズボタンで呼び出されるコマンド
	public void CommandWinSize()
	{
		itsWinSize.OpenDialog();
	}
}
