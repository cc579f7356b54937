/*
 * Cuts the game-board sprites out of one sprite sheet in Awake and stores them in static fields.
 * The static getters then hand them to other scripts from Start onward. Field pieces use 256
 * pixels per unit, and button and dial pieces use 100. Arrays are returned as the shared
 * instances, not copies.
 */
using UnityEngine;

// ゲーム盤で使うためのスプライトを用意する
public class GameSpriteProvider : MonoBehaviour
{
	// タイルの番号
	private static Sprite[] itsTileNumber = new Sprite[9];

	// ボタン
	private static Sprite[] itsButtons = new Sprite[24];

	// ダイアル
	private static Sprite[] itsDial = new Sprite[3];

	// タイルの枠
	private static Sprite itsTileFrame;

	// プッシャー
	private static Sprite itsPusher;

	// 床
	private static Sprite itsGround;

	// プッシャーで押し出された項目を隠すマスク
	private static Sprite itsPlane;

	// タイトル背景
	private static Sprite itsTitle;

	// ベースとなるスプライトシート
	public Texture2D itsBaseTexture;

	// Initialize
	private void Awake()
	{
		var thePivot = new Vector2( 0.5f , 0.5f );
		float theBasePix = 256;
		float theBaseButtonPix = 100;
		var theSpriteMesh = SpriteMeshType.FullRect;
		// Left, bottom, right, top: 16-pixel edges stay fixed when the sliced sprites are resized.
		var theBorders = new Vector4( 16 , 16 , 16 , 16 );

		// タイルの番号
		for( int theLoop = 0 ; theLoop < 3 ; theLoop++ )
		{
			for( int theIndex = 0 ; theIndex < 3 ; theIndex++ )
			{
				var theId = theLoop * 3 + theIndex;
				// Numbers sit in a 3x3 grid with a 171-pixel stride, top row first because rect y
				// counts from the bottom: id 4 (row 1, column 1) gives (181, 171, 150, 170).
				var theUvRect = new Rect( 10 + theIndex * 171 , 342 - theLoop * 171 , 150 , 170 );
				itsTileNumber[theId] = Sprite.Create( itsBaseTexture , theUvRect , thePivot , theBasePix , 0 , theSpriteMesh );
			}
		}

		// 表裏 2 面の黒地に英語を表示したボタン
		itsButtons[0] = Sprite.Create( itsBaseTexture , new Rect( 514 , 264 , 92 , 240 ) , thePivot , theBaseButtonPix , 0 , theSpriteMesh );
		// Slots 0, 1 and 3 hold the same sprite, and slot 2 holds the other face.
		itsButtons[1] = itsButtons[0];
		itsButtons[2] = Sprite.Create( itsBaseTexture , new Rect( 610 , 264 , 92 , 240 ) , thePivot , theBaseButtonPix , 0 , theSpriteMesh );
		itsButtons[3] = itsButtons[0];

		// 2 列 4 行に配置した黒地に英語を表示したボタン
		for( int theLoop = 0 ; theLoop < 4 ; theLoop++ )
		{
			for( int theIndex = 0 ; theIndex < 2 ; theIndex++ )
			{
				// Index is column * 4 + row + 4, filling 4 to 11: column 1, row 2 gives 10 with
				// the rect (674, 66, 156, 60).
				var theId = theIndex * 4 + theLoop + 4;
				var theUvRect = new Rect( 514 + theIndex * 160 , 194 - theLoop * 64 , 156 , 60 );
				itsButtons[theId] = Sprite.Create( itsBaseTexture , theUvRect , thePivot , theBaseButtonPix , 0 , theSpriteMesh );
			}
		}

		// 3 列 4 行に配置した黒地に矢印を表示したボタン
		for( int theLoop = 0 ; theLoop < 4 ; theLoop++ )
		{
			for( int theIndex = 0 ; theIndex < 3 ; theIndex++ )
			{
				// Same indexing for 12 to 23, with three columns of 60x60 pieces 64 pixels apart.
				var theId = theIndex * 4 + theLoop + 12;
				var theUvRect = new Rect( 834 + theIndex * 64 , 194 - theLoop * 64 , 60 , 60 );
				itsButtons[theId] = Sprite.Create( itsBaseTexture , theUvRect , thePivot , theBaseButtonPix , 0 , theSpriteMesh );
			}
		}

		// ダイアル
		itsDial[0] = Sprite.Create( itsBaseTexture , new Rect( 770 , 258 , 60 , 60 ) , thePivot , theBaseButtonPix , 0 , theSpriteMesh );
		itsDial[1] = Sprite.Create( itsBaseTexture , new Rect( 834 , 274 , 28 , 44 ) , thePivot , theBaseButtonPix , 0 , theSpriteMesh );
		itsDial[2] = Sprite.Create( itsBaseTexture , new Rect( 851 , 258 , 10 , 7 ) , thePivot , theBaseButtonPix , 0 , theSpriteMesh );

		// タイルの枠
		itsTileFrame = Sprite.Create( itsBaseTexture , new Rect( 706 , 450 , 60 , 60 ) , thePivot , theBasePix , 0 , theSpriteMesh , theBorders );

		// プッシャー
		itsPusher = Sprite.Create( itsBaseTexture , new Rect( 706 , 322 , 60 , 124 ) , thePivot , theBasePix , 0 , theSpriteMesh , new Vector4( 0 , 8 , 0 , 96 ) );

		// 床
		itsGround = Sprite.Create( itsBaseTexture , new Rect( 706 , 258 , 60 , 60 ) , thePivot , theBasePix , 0 , theSpriteMesh , theBorders );

		// マスク
		itsPlane = Sprite.Create( itsBaseTexture , new Rect( 962 , 258 , 60 , 60 ) , thePivot , theBasePix , 0 , theSpriteMesh , theBorders );

		// タイトル背景
		itsTitle = Sprite.Create( itsBaseTexture , new Rect( 834 , 450 , 188 , 60 ) , thePivot , theBasePix , 0 , theSpriteMesh );
	}

	// スライディングパズルのタイルの番号のスプライト配列を出す
	public static Sprite[] GetTileNumber()
	{
		return itsTileNumber;
	}

	// スライディングパズルで使用するボタンを出す
	public static Sprite[] GetButtons()
	{
		return itsButtons;
	}

	// ダイアルのスプライト配列を出す
	public static Sprite[] GetDial()
	{
		return itsDial;
	}

	// スライディングパズルのタイルの枠を出す
	public static Sprite GetTileFrame()
	{
		return itsTileFrame;
	}

	// スライディングパズルのプッシャーを出す
	public static Sprite GetPusher()
	{
		return itsPusher;
	}

	// スライディングパズルの床を出す
	public static Sprite GetGround()
	{
		return itsGround;
	}

	// プッシャーで押し出された項目を隠すマスクを出す
	public static Sprite GetPlane()
	{
		return itsPlane;
	}

	// タイトル背景を出す
	public static Sprite GetTitle()
	{
		return itsTitle;
	}
}
