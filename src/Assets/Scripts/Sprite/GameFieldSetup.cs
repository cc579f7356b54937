/*
 * Dresses the game field once at start. It finds the children GameTile1 to GameTile9, Pusher,
 * Ground and PusherMask, gives them sprites from GameSpriteProvider and sets their drawn sizes,
 * then removes itself. It runs in Start so the provider's Awake has already built the sprites.
 */
using UnityEngine;

// スプライトなしでスクリプトでスプライト設定するだけ
public class GameFieldSetup : MonoBehaviour
{
	// Initialize
	private void Start()
	{
		Transform theTransform = transform;
		Sprite[] theNumberSprite = GameSpriteProvider.GetTileNumber();
		Sprite theTileFrame = GameSpriteProvider.GetTileFrame();
		Sprite thePusher = GameSpriteProvider.GetPusher();
		Sprite theGround = GameSpriteProvider.GetGround();
		Sprite thePlane = GameSpriteProvider.GetPlane();

		Vector2 theTileSize = new Vector2( 1 , 1 );

		for( int theIndex = 0 ; theIndex < 9 ; theIndex++ )
		{
			// Child GameTile k gets number sprite k - 1.
			Transform theTile = theTransform.Find( "GameTile" + ( theIndex + 1 ).ToString( "D1" ) );
			var theRenderer = theTile.GetComponent<SpriteRenderer>();
			theRenderer.sprite = theTileFrame;
			theRenderer.size = theTileSize;
			theTile.Find( "TileNumber" ).GetComponent<SpriteRenderer>().sprite = theNumberSprite[theIndex];
		}

		var thePusherRenderer = theTransform.Find( "Pusher" ).GetComponent<SpriteRenderer>();
		thePusherRenderer.sprite = thePusher;
		// 0.234375 units is 60 pixels at the provider's 256 per unit, the sprite's own width, so
		// only its height is stretched.
		thePusherRenderer.size = new Vector2( 0.234375f , 1.03125f );

		var theGroundRenderer = theTransform.Find( "Ground" ).GetComponent<SpriteRenderer>();
		theGroundRenderer.sprite = theGround;
		theGroundRenderer.size = new Vector2( 3.75f , 0.375f );

		var thePlaneRenderer = theTransform.Find( "PusherMask" ).GetComponent<SpriteRenderer>();
		thePlaneRenderer.sprite = thePlane;
		thePlaneRenderer.size = new Vector2( 0.3f , 2.5f );

		// Only this component is destroyed; the field objects keep their sprites.
		Destroy( this );
	}
}
