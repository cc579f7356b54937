// The start: does the host's part that Unity and the game's scene would do. It builds the scene's objects in code,
// with blank placeholder art, wires the buttons, runs the frames and takes a player's commands (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Reads the screen size from the arguments, builds the scene and runs a first frame, then
	/// handles one command per input line and runs a frame after each, until input ends.
	/// </summary>
	public static void Main( string[] theArgs )
	{
		// All parsing and formatting below then use '.' for decimals on any machine, so "wait 0.5"
		// means half a second and volumes print as 0.5, not 0,5.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Stops one short of the end so theArgs[theIndex + 1] always exists: a trailing
		// "-screen-width" with no value is ignored, but a value that is not a whole number throws
		// before the scene is built.
		for( int theIndex = 0 ; theIndex + 1 < theArgs.Length ; theIndex++ )
		{
			if( theArgs[theIndex] == "-screen-width" ) Screen.width = int.Parse( theArgs[theIndex + 1] );
			if( theArgs[theIndex] == "-screen-height" ) Screen.height = int.Parse( theArgs[theIndex + 1] );
		}

		GameObject[] theTiles = BuildScene();
		Player.Frame();

		string theLine;
		while( ( theLine = Console.ReadLine() ) != null )
		{
			Command( theLine.Trim() , theTiles );
			Player.Frame();
		}
	}

	// the objects that the scene holds, sprite providers first (their Awake must precede the setups')
	private static GameObject[] BuildScene()
	{
		var theSprites = new GameObject( "Sprites" );
		// The blank sheets' sizes matter: the Sprite.Create here throws for a rect outside its
		// texture, so each sheet must hold every rect cut from it.
		theSprites.AddComponent<GameSpriteProvider>().itsBaseTexture = Blank( "GameSheet" , 1024 , 512 );
		theSprites.AddComponent<DialogSpriteProvider>().itsBaseTexture = Blank( "DialogSheet" , 512 , 512 );
		theSprites.AddComponent<HelpSpriteProvider>().itsAlphaTexture = Blank( "HelpAlphaMap" , 960 , 1024 );

		var theMainCamera = Make( "Main Camera" , null , 0 , 0 );
		// Tagged so that Camera.main finds it for the mouse command; with orthographicSize 3, a
		// 640×480 screen and the full default rect, it sees 4 units either side of its centre
		// across and 3 up and down.
		theMainCamera.tag = "MainCamera";
		theMainCamera.AddComponent<Camera>().orthographicSize = 3;
		theMainCamera.AddComponent<ScreenManagerCamera>();
		var theScreenCamera = Make( "Screen Camera" , null , 0 , 0 );
		theScreenCamera.AddComponent<Camera>();
		theScreenCamera.AddComponent<ScreenManager>().itsStandardSize = new Vector2Int( 640 , 480 );

		var theMaster = Make( "GameMaster" , null , 0 , 0 );
		var theMasterController = theMaster.AddComponent<GameMasterController>();
		var theDispatcher = theMaster.AddComponent<MouseClickDispatcher>();
		var theCursors = theMaster.AddComponent<MouseCursorManager>();
		// The W cursor set shares this same array, and each hotspot stays at the zero Vector2.
		theCursors.itsCursorM = new[] { Blank( "Arrow" , 32 , 32 ) , Blank( "Hand" , 32 , 32 ) , Blank( "Forbidden" , 32 , 32 ) };
		theCursors.itsCursorW = theCursors.itsCursorM;
		theCursors.itsHotspot = new Vector2[3];
		theDispatcher.isHoldMessageEnable = true;
		theDispatcher.itsMouseCursorManager = theCursors;
		var theClips = theMaster.AddComponent<AudioClipPlayer>();
		theMaster.AddComponent<AudioSource>();
		theClips.itsMoveClip = new AudioClip { name = "Move" };
		theClips.itsFallClip = new AudioClip { name = "Fall" };
		theClips.itsClearClip = new AudioClip { name = "Clear" };
		theClips.itsMoveVolume = theClips.itsFallVolume = theClips.itsClearVolume = 1;

		var theField = Make( "GameField" , null , -0.5f , 0 );
		var theFieldController = theField.AddComponent<GameFieldController>();
		theField.AddComponent<GameFieldSetup>();
		var theTiles = new GameObject[9];
		for( int theIndex = 0 ; theIndex < 9 ; theIndex++ )
		{
			// Index 0 goes to local (-1, 1), index 4 to (0, 0) and index 8 to (1, -1): rows run
			// top to bottom and columns left to right, the layout Show reads back, while names
			// count from 1.
			theTiles[theIndex] = Make( "GameTile" + ( theIndex + 1 ) , theField.transform , theIndex % 3 - 1 , 1 - theIndex / 3 );
			theTiles[theIndex].AddComponent<SpriteRenderer>();
			theFieldController.itsTile[theIndex] = theTiles[theIndex].AddComponent<GameTileMotor>();
			Make( "TileNumber" , theTiles[theIndex].transform , 0 , 0 ).AddComponent<SpriteRenderer>();
		}
		var thePusher = Make( "Pusher" , theField.transform , 1.6f , 1 );
		thePusher.AddComponent<SpriteRenderer>();
		theFieldController.itsPusher = thePusher.AddComponent<GamePusherMotor>();
		Make( "Ground" , theField.transform , 0 , -1.7f ).AddComponent<SpriteRenderer>();
		Make( "PusherMask" , theField.transform , -2.1f , 0 ).AddComponent<SpriteRenderer>();

		var theTitle = Make( "Title" , null , -1 , 2.6f );
		theTitle.AddComponent<SpriteRenderer>();
		theTitle.AddComponent<MouseClickReceiver>().isHoldMessageEnable = true;
		theTitle.AddComponent<BoxCollider2D>().size = new Vector2( 3 , 0.6f );
		var theTitleAction = theTitle.AddComponent<GameTitleAction>();

		var theUi = Make( "GameUi" , null , 0 , 0 );
		theUi.AddComponent<GameUiSetup>();
		for( int theIndex = 0 ; theIndex < 3 ; theIndex++ )
		{
			// A copy per pass: the lambda captures a variable, and capturing theIndex itself would
			// make all three buttons call PushTile( 3 ) once the loop has ended.
			int theRow = theIndex;
			theFieldController.itsPushButton[theIndex] = MakeButton( "PushButton" + ( theIndex + 1 ) , theUi , 1.9f , 1 - theIndex , false , () => theFieldController.PushTile( theRow ) );
		}
		// These buttons start with interactable off, and EventSystem.Click skips a button that is
		// not interactable, so clicks on them do nothing until some component turns it on.
		theFieldController.itsStartButton = MakeButton( "StartButton" , theUi , -3.2f , -2.4f , false , theFieldController.StartField );
		theFieldController.itsStopButton = MakeButton( "StopButton" , theUi , -2.4f , -2.4f , false , theFieldController.StopField );
		theMasterController.itsQuitButton = MakeButton( "QuitButton" , theUi , 3.6f , 2.6f , false , theMasterController.CommandQuit );
		theMasterController.itsHelpButton = MakeButton( "HelpButton" , theUi , 3.0f , 2.6f , false , theMasterController.CommandHelp );
		theMasterController.itsWinSizeButton = MakeButton( "WinSizeButton" , theUi , 2.4f , 2.6f , false , theMasterController.CommandWinSize );

		var theDial = Make( "AudioVolumeDial" , theUi.transform , 3.2f , -2 );
		theDial.AddComponent<Image>();
		var theDialControl = theDial.AddComponent<UiDialControll>();
		var theVolumeSetting = theDial.AddComponent<AudioVolumeSettingDl>();
		var theVolume = theDial.AddComponent<AudioVolumeManager>();
		theDial.AddComponent<LoopAudio>();
		theDial.AddComponent<AudioSource>().clip = new AudioClip { name = "Loop" };
		theVolume.itsPrefsKey = "AudioVolume";
		theVolume.itsDefaultPosition = 500;
		theDialControl.itsRange = 100;
		theDialControl.itsSpeed = 20;
		theDialControl.itsUpButton = MakeDialButton( "UpButton" , theDial , 0.4f );
		theDialControl.itsDownButton = MakeDialButton( "DownButton" , theDial , -0.4f );
		var thePointer = Make( "Pointer" , Make( "PointerBase" , theDial.transform , 0 , 0 ).transform , 0 , 0 );
		thePointer.AddComponent<Image>();
		theDialControl.itsPointer = thePointer.transform;
		theVolumeSetting.itsUiDial = theDialControl;
		theVolumeSetting.itsAudioVolumeDisplay = MakeText( "VolumeDisplay" , theDial , 0 , -0.6f , "" );

		var theTitleInfo = Make( "TitleInfo" , theUi.transform , -1 , 1.9f );
		MakeText( "VersionInfo" , theTitleInfo , 0 , 0 , "" );
		// Show prints only objects active in the hierarchy, so VersionInfo stays unprinted until
		// TitleInfo is activated, and ShiftMark below likewise.
		theTitleInfo.SetActive( false );
		theTitleAction.itsTitleInfo = theTitleInfo;
		theFieldController.itsShiftMark = MakeText( "ShiftMark" , theUi , -3.2f , 0 , "" ).gameObject;
		theFieldController.itsShiftMark.SetActive( false );

		var theHelp = Make( "Help" , null , 0 , 0 );
		var theHelpManager = theHelp.AddComponent<HelpManager>();
		theHelp.AddComponent<HelpUiSetup>();
		var theHelpPanel = Make( "HelpPanel" , theHelp.transform , 0 , 0 );
		theHelpPanel.AddComponent<Image>();
		MakeButton( "CloseButton" , theHelpPanel , 3.3f , 1.8f , true , theHelpManager.CloseHelp );
		for( int theIndex = 0 ; theIndex < 4 ; theIndex++ )
		{
			int thePage = theIndex;
			// Same per-pass copy as the push buttons: page buttons 1 to 4 call MovePage with 0 to
			// 3 and stand at heights 1.5, 0.9, 0.3 and -0.3.
			theHelpManager.itsPageButton[theIndex] = MakeButton( "PageButton" + ( theIndex + 1 ) , theHelpPanel , -3.3f , 1.5f - 0.6f * theIndex , true , () => theHelpManager.MovePage( thePage ) );
		}
		Make( "PageLineL" , theHelpPanel.transform , -2.8f , 0 ).AddComponent<Image>();
		Make( "PageLineR" , theHelpPanel.transform , 2.8f , 0 ).AddComponent<Image>();
		theHelpManager.itsHelpDisplay = Make( "HelpDisplay" , theHelpPanel.transform , 0 , 0 ).AddComponent<Image>();
		theHelpManager.itsPanel = theHelpPanel;
		// Hiding the panel also hides its close and page buttons, since EventSystem.Click and Show
		// reach only objects active in the hierarchy.
		theHelpPanel.SetActive( false );

		var theWinSize = Make( "WinSize" , null , 0 , 0 );
		var theWinSizeManager = theWinSize.AddComponent<WinSizeManager>();
		var theSelector = theWinSize.AddComponent<ScreenSizeSelectorTg>();
		theWinSize.AddComponent<WinSizeSetup>();
		var theWinSizePanel = Make( "WinSizePanel" , theWinSize.transform , 0 , 0 );
		theWinSizePanel.AddComponent<Image>();
		var theFrame = Make( "WinSizeFrame" , theWinSizePanel.transform , 0 , 0 );
		theFrame.AddComponent<Image>();
		Make( "WinSizeTitle" , theFrame.transform , 0 , 2 ).AddComponent<Image>();
		MakeButton( "CloseButton" , theFrame , 2.6f , 1.6f , true , theWinSizeManager.CloseDialog );
		// MakeButton returns the switcher, so the Button the selector needs is fetched from the
		// same object.
		theSelector.itsFitWindowButton = MakeButton( "FitButton" , theFrame , 0.5f , -1.2f , false , theSelector.FitWindow ).GetComponent<Button>();
		MakeButton( "ResetButton" , theFrame , 1.3f , -1.2f , true , theSelector.ResetWindow );
		// These strings are also the toggle objects' names, so a command clicks one by its text:
		// "click 960×720" with the × sign, or "click Full Screen" with its space.
		string[] theSizes = { "640×480" , "960×720" , "1280×960" , "Full Screen" , "Free Resize" };
		theSelector.itsWindowSizeToggle = new Toggle[theSizes.Length];
		for( int theIndex = 0 ; theIndex < theSizes.Length ; theIndex++ )
		{
			int theEntry = theIndex;
			var theToggle = Make( theSizes[theIndex] , theFrame.transform , -1 , 1.5f - 0.5f * theIndex );
			theSelector.itsWindowSizeToggle[theIndex] = theToggle.AddComponent<Toggle>();
			// The listener drops the new value and calls ResizeWindow with its entry on every
			// change, off as well as on: one click on "640×480" flips it on and calls
			// ResizeWindow( 0 ), a second flips it off and calls it again.
			theSelector.itsWindowSizeToggle[theIndex].onValueChanged.AddListener( theValue => theSelector.ResizeWindow( theEntry ) );
			var theSwitcher = theToggle.AddComponent<UiToggleSwitcher>();
			theSwitcher.itsOnCursor = 1;
			theSwitcher.itsOffCursor = 2;
			var theBackground = Make( "Background" , theToggle.transform , 0 , 0 );
			theBackground.AddComponent<Image>();
			theBackground.AddComponent<MouseClickReceiver>();
			theBackground.AddComponent<BoxCollider2D>().size = new Vector2( 0.4f , 0.4f );
			Make( "Checkmark" , theBackground.transform , 0 , 0 ).AddComponent<Image>();
			MakeText( "Label" , theToggle , 0.8f , 0 , theSizes[theIndex] );
		}
		// the "Free Resize" entry only shows an unknown size: it is always on
		theSelector.itsWindowSizeToggle[theSizes.Length - 1].SetIsOnWithoutNotify( true );
		theWinSizeManager.itsPanel = theWinSizePanel;
		theWinSizePanel.SetActive( false );

		theMasterController.itsGameField = theFieldController;
		theMasterController.itsHelp = theHelpManager;
		theMasterController.itsWinSize = theWinSizeManager;
		return theTiles;
	}

	private static Texture2D Blank( string theName , int theWidth , int theHeight )
	{
		// The name is what the stub cursor prints and what a failing Sprite.Create reports.
		return new Texture2D( theWidth , theHeight , TextureFormat.RGBA32 , false ) { name = theName };
	}

	private static GameObject Make( string theName , Transform theParent , float theX , float theY )
	{
		var theObject = new GameObject( theName );
		// A null parent leaves the object at the root; the position is set after parenting, so it
		// is local to the parent.
		if( theParent != null ) theObject.transform.SetParent( theParent );
		theObject.transform.localPosition = new Vector3( theX , theY , 0 );
		return theObject;
	}

	private static Text MakeText( string theName , GameObject theParent , float theX , float theY , string theText )
	{
		var theLabel = Make( theName , theParent.transform , theX , theY ).AddComponent<Text>();
		theLabel.text = theText;
		return theLabel;
	}

	// a button's receiver has no delegate: its enter and hold messages stay off
	private static UiButtonSwitcher MakeButton( string theName , GameObject theParent , float theX , float theY , bool theInteractable , Action theAction )
	{
		var theObject = Make( theName , theParent.transform , theX , theY );
		theObject.AddComponent<Image>();
		var theButton = theObject.AddComponent<Button>();
		theButton.interactable = theInteractable;
		theButton.onClick.AddListener( theAction );
		theObject.AddComponent<MouseClickReceiver>();
		// A half-unit square centred on the button: a Physics2D.Raycast point up to 0.25 from its
		// centre each way, upper edges excluded, finds it.
		theObject.AddComponent<BoxCollider2D>().size = new Vector2( 0.5f , 0.5f );
		var theSwitcher = theObject.AddComponent<UiButtonSwitcher>();
		theSwitcher.itsOnCursor = 1;
		theSwitcher.itsOffCursor = 2;
		return theSwitcher;
	}

	// the dial's buttons show their image while the pointer is on them, and take hold messages
	private static GameObject MakeDialButton( string theName , GameObject theDial , float theX )
	{
		var theObject = Make( theName , theDial.transform , theX , 0 );
		// The image starts disabled, so Show lists this button's image only once something enables
		// it.
		theObject.AddComponent<Image>().enabled = false;
		var theReceiver = theObject.AddComponent<MouseClickReceiver>();
		theReceiver.isEnterMessageEnable = true;
		theReceiver.isHoldMessageEnable = true;
		theReceiver.itsTargetType = 1;
		theObject.AddComponent<BoxCollider2D>().size = new Vector2( 0.4f , 0.4f );
		return theObject;
	}

	/// <summary>
	/// Each line is a verb and its arguments; an empty line or an unknown verb does nothing, but
	/// bad numbers for window or wait and an unknown key name throw and end the program.
	/// </summary>
	private static void Command( string theLine , GameObject[] theTiles )
	{
		// At most two parts keeps the rest whole, spaces included, so "click Free Resize" passes
		// "Free Resize" as one name; numbers are split from that rest separately.
		string[] theWords = theLine.Split( ' ' , 2 );
		string theRest = theWords.Length < 2 ? "" : theWords[1];
		string[] theNumbers = theRest.Split( ' ' );
		switch( theWords[0] )
		{
		case "click":
			EventSystem.Click( theRest );
			break;
		case "mouse":
			// "mouse 320 240" sets a screen point in pixels; anything else is taken as an object
			// name, and a name that is not found leaves the mouse where it was.
			if( theNumbers.Length == 2 && float.TryParse( theNumbers[0] , out float theX ) && float.TryParse( theNumbers[1] , out float theY ) )
			{
				Input.mousePosition = new Vector3( theX , theY , 0 );
			}
			else if( GameObject.Find( theRest ) is GameObject theObject )
			{
				// Worked: PushButton1 at world (1.9, 1), the main camera at the origin with its
				// full rect and a 640×480 screen give x ((1.9 / 4 + 1) / 2) × 640 = 472 and y ((1
				// / 3 + 1) / 2) × 480 = 320.
				Input.mousePosition = Camera.main.WorldToScreenPoint( theObject.transform.position );
			}
			break;
		case "down":
			// A whole number names a mouse button; any other word must be a KeyCode name, or
			// Enum.Parse throws.
			if( int.TryParse( theRest , out int thePressed ) ) Input.PressMouseButton( thePressed );
			else Input.PressKey( Enum.Parse<KeyCode>( theRest ) );
			break;
		case "up":
			if( int.TryParse( theRest , out int theReleased ) ) Input.ReleaseMouseButton( theReleased );
			else Input.ReleaseKey( Enum.Parse<KeyCode>( theRest ) );
			break;
		case "window":
			// Sets the size as a hand resize would, with no printed line, and always leaves full
			// screen; fewer than two numbers throw.
			Screen.width = int.Parse( theNumbers[0] );
			Screen.height = int.Parse( theNumbers[1] );
			Screen.fullScreen = false;
			break;
		case "wait":
			// Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames, "wait
			// 0.01" rounds 0.6 up to 1, and zero or a negative wait runs none.
			for( int theFrame = Mathf.RoundToInt( float.Parse( theRest ) * 60 ) ; 0 < theFrame ; theFrame-- ) Player.Frame();
			break;
		case "show":
			Show( theTiles );
			break;
		}
	}

	// what a player would see: the board, then each shown text, button, toggle, plain image, sprite and camera
	private static void Show( GameObject[] theTiles )
	{
		string[] theBoard = Enumerable.Repeat( "." , 9 ).ToArray();
		for( int theIndex = 0 ; theIndex < 9 ; theIndex++ )
		{
			Vector3 thePosition = theTiles[theIndex].transform.localPosition;
			int theX = Mathf.RoundToInt( thePosition.x );
			int theY = Mathf.RoundToInt( thePosition.y );
			// A tile counts only within 0.01 of a whole-unit point of the 3×3 grid, so a tile
			// mid-slide or pushed outside the grid leaves no number.
			if( Math.Abs( thePosition.x - theX ) < 0.01f && Math.Abs( thePosition.y - theY ) < 0.01f && Math.Abs( theX ) <= 1 && Math.Abs( theY ) <= 1 )
			{
				// Cell (1 - y) × 3 + x + 1 puts row y = 1 first: a tile at (0, 0) lands in cell 4,
				// the centre, one at (1, -1) in cell 8; if two tiles share a cell, the higher
				// number wins.
				theBoard[( 1 - theY ) * 3 + theX + 1] = ( theIndex + 1 ).ToString();
			}
		}
		for( int theRow = 0 ; theRow < 3 ; theRow++ ) Console.WriteLine( string.Join( " " , theBoard.Skip( theRow * 3 ).Take( 3 ) ) );

		foreach( var theObject in Player.Objects.Where( theObject => theObject.activeInHierarchy ) )
		{
			string theName = theObject.name;
			var theText = theObject.GetComponent<Text>();
			var theSelectable = theObject.GetComponent<Selectable>();
			var theImage = theObject.GetComponent<Image>();
			var theRenderer = theObject.GetComponent<SpriteRenderer>();
			var theCamera = theObject.GetComponent<Camera>();
			if( theText ) Console.WriteLine( theName + " " + theText.text );
			if( theSelectable )
			{
				// Toggles add on or off; a button shows only whether it is enabled, and its own
				// image is not printed.
				string theOn = theSelectable is Toggle theToggle ? ( theToggle.isOn ? " on" : " off" ) : "";
				Console.WriteLine( theName + theOn + ( theSelectable.interactable ? " enabled" : " disabled" ) );
			}
			else if( theImage && theImage.enabled && theImage.sprite ) Console.WriteLine( theName + " image " + Format( theImage.sprite.rect ) );
			if( theRenderer && theRenderer.sprite ) Console.WriteLine( theName + " sprite " + Format( theRenderer.sprite.rect ) );
			if( theCamera && theCamera.enabled ) Console.WriteLine( theName + " rect " + Format( theCamera.rect ) );
		}
		Console.WriteLine( "screen " + Screen.width + "x" + Screen.height + ( Screen.fullScreen ? " full screen" : "" ) );
		// Up to four decimals with no trailing zeros: 1 prints as 1, 0.25 as 0.25.
		Console.WriteLine( "volume " + AudioListener.volume.ToString( "0.####" ) );
	}

	private static string Format( Rect theRect )
	{
		// Two decimals at most, trailing zeros dropped: Rect( 0 , 0 , 1 , 1 ) prints as "0 0 1 1",
		// and a third as 0.33.
		return $"{theRect.x:0.##} {theRect.y:0.##} {theRect.width:0.##} {theRect.height:0.##}";
	}
}
