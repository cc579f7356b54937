// Stand-in for the Unity engine: the window, the application, sound and PlayerPrefs.
// Window changes, sounds and quitting are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public record struct Resolution( int width , int height );

	public static class Screen
	{
		// set by the host when the player resizes the window by hand
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 480;
		public static bool fullScreen { get; set; }

		// the monitor
		public static Resolution currentResolution => new Resolution( 1920 , 1080 );

		/// <summary>
		/// Takes effect at once; Unity applies it when the current frame ends.
		/// </summary>
		public static void SetResolution( int width , int height , bool fullscreen )
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
			Console.WriteLine( "window " + width + "x" + height + ( fullscreen ? " full screen" : "" ) );
		}
	}

	public enum RuntimePlatform
	{
		WindowsPlayer,
		LinuxPlayer
	}

	public static class Application
	{
		public static bool isEditor => false;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static string version => "1.0";

		public static void Quit()
		{
			Console.WriteLine( "quit" );
			Environment.Exit( 0 );
		}
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public AudioClip clip;

		public void PlayOneShot( AudioClip clip , float volumeScale )
		{
			Console.WriteLine( "sound " + clip.name + " " + ( volumeScale * volume * AudioListener.volume ).ToString( "0.00" ) );
		}

		public void Play()
		{
			Console.WriteLine( "play " + clip.name );
		}

		public void Stop()
		{
			Console.WriteLine( "stop " + clip.name );
		}
	}

	// kept as key=value lines in PlayerPrefs.txt in the working directory
	public static class PlayerPrefs
	{
		private const string itsFile = "PlayerPrefs.txt";

		private static Dictionary<string, string> Load()
		{
			var theLines = File.Exists( itsFile ) ? File.ReadAllLines( itsFile ) : new string[0];
			return theLines.Select( theLine => theLine.Split( '=' , 2 ) ).ToDictionary( thePair => thePair[0] , thePair => thePair[1] );
		}

		public static int GetInt( string key , int defaultValue )
		{
			return Load().TryGetValue( key , out string theValue ) ? int.Parse( theValue ) : defaultValue;
		}

		/// <summary>
		/// Writes the file on every call; Unity keeps changes in memory until Save or quit.
		/// </summary>
		public static void SetInt( string key , int value )
		{
			var thePrefs = Load();
			thePrefs[key] = value.ToString();
			File.WriteAllLines( itsFile , thePrefs.Select( thePair => thePair.Key + "=" + thePair.Value ) );
		}
	}
}
