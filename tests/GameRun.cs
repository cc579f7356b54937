using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Runs the built start program as a player would: a child process in its own working directory,
// a command script on its standard input; gives back what it printed.
public static class GameRun
{
	public static string NewDirectory()
	{
		// A new empty directory for each call, so a run sees no saved settings unless a directory
		// is passed in.
		return Directory.CreateDirectory( Path.Combine( Path.GetTempPath() , "pusher-" + Guid.NewGuid() ) ).FullName;
	}

	public static string[] Run( string theScript , string theArgs = "" , string theDirectory = null )
	{
		var theStart = new ProcessStartInfo( "dotnet" , "\"" + Path.Combine( AppContext.BaseDirectory , "Example.dll" ) + "\" " + theArgs )
		{
			RedirectStandardInput = true ,
			RedirectStandardOutput = true ,
			WorkingDirectory = theDirectory ?? NewDirectory()
		};
		using var theProcess = Process.Start( theStart );
		// Each "; " becomes a line. The final newline lets the last command be read.
		theProcess.StandardInput.Write( theScript.Replace( "; " , "\n" ) + "\n" );
		// Closing input gives the program end of input. Without it, ReadToEnd below would never
		// return.
		theProcess.StandardInput.Close();
		// Output is read to the end before WaitForExit, so a full pipe cannot stall the child.
		string theOutput = theProcess.StandardOutput.ReadToEnd();
		theProcess.WaitForExit();
		Assert.Equal( 0 , theProcess.ExitCode );
		// TrimEnd also drops a trailing \r.
		return theOutput.Split( '\n' , StringSplitOptions.RemoveEmptyEntries ).Select( theLine => theLine.TrimEnd() ).ToArray();
	}

	// what the n-th "show" printed, with the lines printed just before it (each "show" ends with the volume line)
	public static string[] Shown( string[] theLines , int theShow )
	{
		int[] theEnds = Enumerable.Range( 0 , theLines.Length ).Where( theIndex => theLines[theIndex].StartsWith( "volume " ) ).ToArray();
		int theStart = theShow == 0 ? 0 : theEnds[theShow - 1] + 1;
		return theLines[theStart..( theEnds[theShow] + 1 )];
	}

	// the board's three lines, as "1 2 3 / 4 5 6 / 7 8 9"
	public static string Board( string[] theShown )
	{
		return string.Join( " / " , theShown.Where( theLine => Regex.IsMatch( theLine , "^[.1-9] [.1-9] [.1-9]$" ) ) );
	}
}
