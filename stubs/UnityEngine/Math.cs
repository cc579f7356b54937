// Stand-in for the Unity engine: vectors, rectangles, colours and the maths the game calls.
using System;

namespace UnityEngine
{
	public record struct Vector2( float x , float y )
	{
		public static Vector2 zero => new Vector2( 0 , 0 );

		public static implicit operator Vector2( Vector3 theVector ) => new Vector2( theVector.x , theVector.y );
	}

	/// <summary>
	/// Record equality here is exact, while Unity's Vector3 == counts vectors less than about 1e-5
	/// apart as equal.
	/// </summary>
	public record struct Vector3( float x , float y , float z )
	{
		public float magnitude => MathF.Sqrt( x * x + y * y + z * z );

		public static Vector3 operator +( Vector3 a , Vector3 b ) => new Vector3( a.x + b.x , a.y + b.y , a.z + b.z );

		public static Vector3 operator -( Vector3 a , Vector3 b ) => new Vector3( a.x - b.x , a.y - b.y , a.z - b.z );
	}

	public record struct Vector4( float x , float y , float z , float w );

	public record struct Vector2Int( int x , int y )
	{
		public int this[int index] => index == 0 ? x : y;
	}

	public record struct Rect( float x , float y , float width , float height )
	{
		public bool Contains( Vector2 point ) => x <= point.x && point.x < x + width && y <= point.y && point.y < y + height;
	}

	public record struct Color( float r , float g , float b , float a );

	public static class Mathf
	{
		public static int RoundToInt( float f ) => (int)Math.Round( f );

		public static int Clamp( int value , int min , int max ) => Math.Clamp( value , min , max );

		public static float Clamp01( float value ) => Math.Clamp( value , 0f , 1f );

		public static float Pow( float f , float p ) => MathF.Pow( f , p );

		public static float Log( float f , float p ) => MathF.Log( f , p );

		public static float Min( float a , float b ) => MathF.Min( a , b );

		public static float Max( float a , float b ) => MathF.Max( a , b );
	}

	public static class Random
	{
		private static readonly System.Random itsRandom = new System.Random();

		// from min up to max, max left out
		public static int Range( int min , int max ) => itsRandom.Next( min , max );
	}
}
