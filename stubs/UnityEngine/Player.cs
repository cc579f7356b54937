// Stand-in for the Unity engine: the player's frame loop, simulated time, coroutines and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The one entry that is not Unity's: the host runs each frame through it.
	public static class Player
	{
		internal static readonly List<GameObject> itsObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> itsScripts = new List<MonoBehaviour>();
		private static readonly List<Routine> itsRoutines = new List<Routine>();

		private class Routine
		{
			public MonoBehaviour itsOwner;
			public IEnumerator itsBody;
			public int itsFrame;
			public float itsTime;
		}

		public static IReadOnlyList<GameObject> Objects => itsObjects;

		// one frame: Awake, Start, Update, coroutines, LateUpdate, in order of creation
		public static void Frame()
		{
			for( int theIndex = 0 ; theIndex < itsScripts.Count ; theIndex++ )
			{
				var theScript = itsScripts[theIndex];
				if( theScript && ! theScript.itsAwoken && theScript.gameObject.activeInHierarchy )
				{
					theScript.itsAwoken = true;
					Call( theScript , "Awake" );
				}
			}
			for( int theIndex = 0 ; theIndex < itsScripts.Count ; theIndex++ )
			{
				var theScript = itsScripts[theIndex];
				if( Runs( theScript ) && theScript.itsAwoken && ! theScript.itsStarted )
				{
					theScript.itsStarted = true;
					if( Call( theScript , "Start" ) is IEnumerator theBody ) Run( theScript , theBody );
				}
			}
			CallStarted( "Update" );
			foreach( var theRoutine in itsRoutines.ToList() )
			{
				if( ! theRoutine.itsOwner || ! theRoutine.itsOwner.gameObject.activeInHierarchy ) itsRoutines.Remove( theRoutine );
				else if( theRoutine.itsFrame < Time.frameCount && Ready( theRoutine ) && ! Step( theRoutine ) ) itsRoutines.Remove( theRoutine );
			}
			CallStarted( "LateUpdate" );
			Time.frameCount++;
		}

		// Update or LateUpdate, for the started scripts that run
		private static void CallStarted( string theName )
		{
			foreach( var theScript in itsScripts.Where( theScript => theScript.itsStarted ).ToList() )
			{
				if( Runs( theScript ) ) Call( theScript , theName );
			}
		}

		internal static void Run( MonoBehaviour theOwner , IEnumerator theBody )
		{
			var theRoutine = new Routine { itsOwner = theOwner , itsBody = theBody };
			if( Step( theRoutine ) ) itsRoutines.Add( theRoutine );
		}

		private static bool Step( Routine theRoutine )
		{
			theRoutine.itsFrame = Time.frameCount;
			theRoutine.itsTime = Time.time;
			return theRoutine.itsBody.MoveNext();
		}

		private static bool Ready( Routine theRoutine )
		{
			switch( theRoutine.itsBody.Current )
			{
			case WaitForSeconds theWait:
				return theRoutine.itsTime + theWait.itsSeconds <= Time.time;
			case WaitWhile theWait:
				return ! theWait.itsPredicate();
			default:
				return true;
			}
		}

		private static bool Runs( MonoBehaviour theScript )
		{
			return theScript && theScript.enabled && theScript.gameObject.activeInHierarchy;
		}

		internal static object Call( MonoBehaviour theScript , string theName )
		{
			var theMethod = theScript.GetType().GetMethod( theName , BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic , Type.EmptyTypes );
			return theMethod?.Invoke( theScript , null );
		}
	}

	public static class Time
	{
		private static readonly Stopwatch itsClock = Stopwatch.StartNew();

		public static int frameCount { get; internal set; }
		/// <summary>
		/// Time runs at a fixed sixty frames a second here and advances only through Player.Frame;
		/// Unity measures deltaTime and time from the real clock.
		/// </summary>
		public static float deltaTime => 1f / 60;
		public static float time => frameCount / 60f;
		public static float realtimeSinceStartup => (float)itsClock.Elapsed.TotalSeconds;
	}

	public class WaitForSeconds
	{
		internal readonly float itsSeconds;

		public WaitForSeconds( float seconds )
		{
			itsSeconds = seconds;
		}
	}

	public class WaitWhile
	{
		internal readonly Func<bool> itsPredicate;

		public WaitWhile( Func<bool> predicate )
		{
			itsPredicate = predicate;
		}
	}

	public enum KeyCode
	{
		LeftShift,
		RightShift
	}

	public static class Input
	{
		private static readonly HashSet<int> itsHeldButtons = new HashSet<int>();
		private static readonly Dictionary<int, int> itsDownFrames = new Dictionary<int, int>();
		private static readonly HashSet<KeyCode> itsHeldKeys = new HashSet<KeyCode>();

		/// <summary>
		/// Settable here so the host can move the pointer; Unity's mousePosition is read-only.
		/// </summary>
		public static Vector3 mousePosition { get; set; }

		public static bool GetMouseButtonDown( int button ) => itsDownFrames.TryGetValue( button , out int theFrame ) && theFrame == Time.frameCount;

		public static bool GetMouseButton( int button ) => itsHeldButtons.Contains( button );

		public static bool GetKey( KeyCode key ) => itsHeldKeys.Contains( key );

		// setters for the host: a press counts as "down" in the next frame only
		public static void PressMouseButton( int theButton )
		{
			if( itsHeldButtons.Add( theButton ) ) itsDownFrames[theButton] = Time.frameCount;
		}

		public static void ReleaseMouseButton( int theButton ) => itsHeldButtons.Remove( theButton );

		public static void PressKey( KeyCode theKey ) => itsHeldKeys.Add( theKey );

		public static void ReleaseKey( KeyCode theKey ) => itsHeldKeys.Remove( theKey );
	}
}
