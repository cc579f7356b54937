/*
 * Cuts the dialog sprites out of one texture in Awake and keeps them in static fields, so any
 * script can fetch them through the static getters once this component has woken. The getters
 * return the shared arrays themselves, so a change to an element is seen by every caller.
 */
using UnityEngine;

// ダイアログで使うためのスプライトを用意する
public class DialogSpriteProvider : MonoBehaviour
{
	/// <summary>
	/// Index is column * 4 + row: 0 to 3 are 60x60 pieces, 4 to 19 four columns of 128x60 pieces,
	/// and 20 to 23 are 48x48 pieces.
	/// </summary>
	private static Sprite[] itsUiButtons = new Sprite[24];
	private static Sprite[] itsToggle = new Sprite[2];
	private static Sprite itsWinSizeLabel;
	private static Sprite itsLine;
	private static Sprite itsFrame;
	private static Sprite itsPlane;

	public Texture2D itsBaseTexture;

	// Initialize
	private void Awake()
	{
		var thePivot = new Vector2( 0.5f , 0.5f );
		// 200 texture pixels make one world unit.
		float theBasePix = 200;
		var theSpriteMesh = SpriteMeshType.FullRect;
		Rect theUvRect;

		// Ui ボタン
		for( int theLoop = 0 ; theLoop < 4 ; theLoop++ )
		{
			// Rect y counts up from the texture's bottom edge, so each row sits 64 pixels lower:
			// row 0 at 450, row 3 at 258.
			theUvRect = new Rect( 450 , 450 - theLoop * 64 , 60 , 60 );
			itsUiButtons[theLoop] = Sprite.Create( itsBaseTexture , theUvRect , thePivot , theBasePix , 0 , theSpriteMesh );
			for( int theIndex = 0 ; theIndex < 4 ; theIndex++ )
			{
				theUvRect = new Rect( theIndex * 128 , 194 - theLoop * 64 , 128 , 60 );
				// Column 2, row 1 gives index 13 and the rect (256, 130, 128, 60).
				itsUiButtons[( theIndex + 1 ) * 4 + theLoop] = Sprite.Create( itsBaseTexture , theUvRect , thePivot , theBasePix , 0 , theSpriteMesh );
			}
			theUvRect = new Rect( 328 , 456 - theLoop * 64 , 48 , 48 );
			itsUiButtons[20 + theLoop] = Sprite.Create( itsBaseTexture , theUvRect , thePivot , theBasePix , 0 , theSpriteMesh );
		}

		// Ui トグルボタン
		itsToggle[0] = Sprite.Create( itsBaseTexture , new Rect( 4 , 260 , 32 , 32 ) , thePivot , theBasePix , 0 , theSpriteMesh );
		itsToggle[1] = Sprite.Create( itsBaseTexture , new Rect( 52 , 268 , 16 , 16 ) , thePivot , theBasePix , 0 , theSpriteMesh );

		// Border order is left, bottom, right, top, so the frame and plane keep 16-pixel edges and
		// stretch only in the middle when resized.
		Vector4 theBorders = new Vector4( 16 , 16 , 16 , 16 );

		// ウィンドウサイズのテキスト
		theUvRect = new Rect( 2 , 460 , 252 , 40 );
		itsWinSizeLabel = Sprite.Create( itsBaseTexture , theUvRect , thePivot , theBasePix , 0 , theSpriteMesh );

		// メインのダイアログのフレームと細かい線
		itsFrame = Sprite.Create( itsBaseTexture , new Rect( 386 , 386 , 60 , 60 ) , thePivot , theBasePix , 0 , theSpriteMesh , theBorders );
		itsPlane = Sprite.Create( itsBaseTexture , new Rect( 386 , 322 , 60 , 60 ) , thePivot , theBasePix , 0 , theSpriteMesh , theBorders );
		// The line keeps 16-pixel ends on the left and right only, so it can stretch freely in
		// height.
		theBorders = new Vector4( 16 , 0 , 16 , 0 );
		itsLine = Sprite.Create( itsBaseTexture , new Rect( 386 , 450 , 60 , 60 ) , thePivot , theBasePix , 0 , theSpriteMesh , theBorders );
	}

	// Ui ボタンのスプライト配列を出す
	public static Sprite[] GetUiButtons()
	{
		return itsUiButtons;
	}

	// Ui トグルボタンのスプライト配列を出す
	public static Sprite[] GetUiToggle()
	{
		return itsToggle;
	}

	// ウィンドウサイズのテキストを出す
	public static Sprite GetWinSizeLabel()
	{
		return itsWinSizeLabel;
	}

	// 細かい線を出す
	public static Sprite GetLine()
	{
		return itsLine;
	}

	// メインのダイアログのフレームを出す
	public static Sprite GetFrame()
	{
		return itsFrame;
	}

	// メインのダイアログの細かい線のフレームを出す
	public static Sprite GetPlane()
	{
		return itsPlane;
	}
}
