// Stand-in for the Unity engine: textures, sprites, the orthographic camera, the 2D point raycast and the cursor.
// Nothing is drawn: the host prints what the screen shows.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGBA32
	}

	public class Texture2D : Object
	{
		private readonly Color[] itsPixels;

		public Texture2D( int width , int height , TextureFormat textureFormat , bool mipChain )
		{
			this.width = width;
			this.height = height;
			itsPixels = new Color[width * height];
		}

		public int width { get; }
		public int height { get; }

		public Color GetPixel( int x , int y ) => itsPixels[y * width + x];

		public void SetPixel( int x , int y , Color color ) => itsPixels[y * width + x] = color;

		/// <summary>
		/// Does nothing here, while Unity uploads the pixels set by SetPixel to the GPU.
		/// </summary>
		public void Apply()
		{
		}
	}

	public enum SpriteMeshType
	{
		FullRect
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }

		public static Sprite Create( Texture2D texture , Rect rect , Vector2 pivot , float pixelsPerUnit , uint extrude , SpriteMeshType meshType , Vector4 border = default )
		{
			if( rect.x < 0 || rect.y < 0 || texture.width < rect.x + rect.width || texture.height < rect.y + rect.height )
			{
				throw new ArgumentException( "Could not create sprite: the rect is outside the texture " + texture.name );
			}
			return new Sprite { rect = rect };
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Vector2 size;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float depth;
		public Rect rect = new Rect( 0 , 0 , 1 , 1 );

		// the first enabled camera tagged MainCamera
		public static Camera main => Player.itsObjects.Where( theObject => theObject.tag == "MainCamera" && theObject.activeInHierarchy )
			.Select( theObject => theObject.GetComponent<Camera>() ).FirstOrDefault( theCamera => theCamera && theCamera.enabled );

		private Rect PixelRect => new Rect( rect.x * Screen.width , rect.y * Screen.height , rect.width * Screen.width , rect.height * Screen.height );

		private Vector2 HalfView => new Vector2( orthographicSize * PixelRect.width / PixelRect.height , orthographicSize );

		public Vector3 ScreenToViewportPoint( Vector3 position )
		{
			Rect thePixels = PixelRect;
			return new Vector3( ( position.x - thePixels.x ) / thePixels.width , ( position.y - thePixels.y ) / thePixels.height , position.z );
		}

		public Vector3 ScreenToWorldPoint( Vector3 position )
		{
			Vector3 theViewport = ScreenToViewportPoint( position );
			Vector3 theCenter = transform.position;
			return new Vector3( theCenter.x + ( theViewport.x * 2 - 1 ) * HalfView.x , theCenter.y + ( theViewport.y * 2 - 1 ) * HalfView.y , theCenter.z + position.z );
		}

		public Vector3 WorldToScreenPoint( Vector3 position )
		{
			Rect thePixels = PixelRect;
			Vector3 theCenter = transform.position;
			float theX = ( ( position.x - theCenter.x ) / HalfView.x + 1 ) / 2;
			float theY = ( ( position.y - theCenter.y ) / HalfView.y + 1 ) / 2;
			return new Vector3( thePixels.x + theX * thePixels.width , thePixels.y + theY * thePixels.height , position.z - theCenter.z );
		}
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = new Vector2( 1 , 1 );
		public Vector2 offset;
	}

	public struct RaycastHit2D
	{
		public BoxCollider2D collider;
	}

	public static class Physics2D
	{
		// a point query: the enabled box on an active object that holds the point
		public static RaycastHit2D Raycast( Vector2 origin , Vector2 direction )
		{
			foreach( var theObject in Player.itsObjects.Where( theObject => theObject.activeInHierarchy ) )
			{
				var theBox = theObject.GetComponent<BoxCollider2D>();
				if( theBox && theBox.enabled )
				{
					Vector3 theCenter = theObject.transform.position;
					var theArea = new Rect( theCenter.x + theBox.offset.x - theBox.size.x / 2 , theCenter.y + theBox.offset.y - theBox.size.y / 2 , theBox.size.x , theBox.size.y );
					if( theArea.Contains( origin ) ) return new RaycastHit2D { collider = theBox };
				}
			}
			return new RaycastHit2D();
		}
	}

	public enum CursorMode
	{
		Auto
	}

	public static class Cursor
	{
		public static void SetCursor( Texture2D texture , Vector2 hotspot , CursorMode cursorMode )
		{
			// Prints the name only; Unity sets the cursor image at the hotspot.
			Console.WriteLine( "cursor " + texture.name );
		}
	}
}
