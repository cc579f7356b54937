/*
 * Keeps a row of window-size toggles in step with the live screen state, and turns toggle clicks
 * into resize requests. Awake reads each fixed size from its toggle's label and hides the last
 * toggle. Start then polls ScreenManager every frame and calls SetToggles when its check count
 * grows or the full-screen flag changes. SetToggles turns on the one entry that matches the
 * current state and makes it non-interactable. When no size matches, it shows the last toggle with
 * the live size. The toggle order is fixed: sizes first, then full screen, then the unmatched-size
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScreenSizeSelectorTg : MonoBehaviour
{
    /// <summary>
    /// Every entry before the last two must have a "Label" child whose text reads width, a '×' or
    /// 'x' separator, then height.
    /// </summary>
    public Toggle[] itsWindowSizeToggle;
    public Button   itsFitWindowButton;
    /// <summary>
    /// The value handed to SetOperationAvail once in Start.
    /// </summary>
    public bool     isSelfAvail;

    // ------------------------------------------------

    private UiToggleSwitcher[]  itsToggleSwitcher;
    private UiButtonSwitcher    itsFitButtonSwitcher;
    /// <summary>
    /// After SetToggles, only the index of the current entry holds true; SetOperationAvail uses it
    /// to keep that entry non-interactable.
    /// </summary>
    private bool[]              itsToggleStatus;
    private int                 itsEntryCount;
    /// <summary>
    /// Stays -1 until the first SetToggles. After that it is a toggle index: itsEntryCount - 2 in
    /// full screen, itsEntryCount - 1 when no size matches.
    /// </summary>
    private int                 itsCurrentEntry = -1;
    private Text                itsUnknownText;         // "Free Resize"
    private Vector2Int[]        itsWindowSizeTable;
    /// <summary>
    /// True while the last toggle is shown because the window size matches no table entry.
    /// </summary>
    private bool                isUnknownSize;
    private bool                isOperationAvail;
    private bool                isFullScreen;

    /// <summary>
    /// Passed to ScreenManager's full-screen and fit calls, and to its fit-state check.
    /// </summary>
    public int itsFitScale = 1;

    // ------------------------------------------------

    private void Awake()
    {
        // For example, "1280×720" or "1280x720" both split into "1280" and "720".
        var delim  = new[] {'×', 'x'};

        // *--------------------------------------------

        itsEntryCount      = itsWindowSizeToggle.Length;
        itsToggleSwitcher  = new UiToggleSwitcher[itsEntryCount];
        itsToggleStatus    = new bool[itsEntryCount];

        for( int i = 0; i < itsEntryCount; ++ i )
        {
            // This may be null; SetInteractable and SetStatus then fall back to the plain Toggle.
            itsToggleSwitcher[ i ]   = itsWindowSizeToggle[ i ].GetComponent<UiToggleSwitcher>();
            itsToggleStatus[ i ]     = false;
        }

        // *--------------------------------------------

        itsWindowSizeTable = new Vector2Int[ itsEntryCount - 2 ];       // minus "Full Screen" & "Free Resize"

        for( int i = 0; i < itsEntryCount - 2; ++ i )
        {
            string[] theStrings = itsWindowSizeToggle[ i ].transform
                                                          .Find( "Label" )
                                                          .GetComponent<Text>()
                                                          .text
                                                          .Split( delim );
            // int.Parse throws unless the label splits into exactly these two integer parts.
            int theX = int.Parse( theStrings[ 0 ] );
            int theY = int.Parse( theStrings[ 1 ] );

            itsWindowSizeTable[ i ] = new Vector2Int( theX, theY );
        }

        // *--------------------------------------------

        itsUnknownText = itsWindowSizeToggle[ itsEntryCount - 1 ].transform
                                                                 .Find( "Label" )
                                                                 .GetComponent<Text>();

        // The unmatched-size entry starts hidden and disabled; SetToggles shows it only when the
        // size matches no table entry.
        itsWindowSizeToggle[ itsEntryCount - 1 ].gameObject.SetActive( false );
        SetInteractable( itsEntryCount - 1, false );
    }


    private System.Collections.IEnumerator Start()
    {
        // *--------------------------------------------

        var theCheckCount = -1;

        // The fit button is optional, so the switcher may be null. Later code checks the switcher
        // first and then the raw button.
        itsFitButtonSwitcher = itsFitWindowButton?.GetComponent<UiButtonSwitcher>();
        SetOperationAvail( isSelfAvail );

        // *--------------------------------------------

        while( true )
        {
            // theCheckCount starts at -1, so any non-negative count forces the first refresh.
            var theCount = ScreenManager.RefCheckCount();

            if( theCheckCount < theCount )
            {
                SetToggles();
                theCheckCount = theCount;
            }
            else
            {
                // This catches a full-screen switch even when the count has not advanced.
                if( isFullScreen != ScreenManager.RefFullScreen() )
                {
                    SetToggles();
                }
            }

            // Yields once, so the polling repeats every frame while the component runs.
            yield return null;
        }
    }


    public void SetOperationAvail( bool theValue )
    {
        isOperationAvail = theValue;

        // The last entry is skipped, so the unmatched-size toggle stays disabled. The selected
        // entry stays non-interactable, so it cannot be clicked off.
        for( int i = 0; i < itsEntryCount - 1; ++ i )
        {
            SetInteractable( i, theValue && ! itsToggleStatus[ i ] );
        }

        // The fit button is enabled only when operations are allowed, the size matches no entry,
        // and the window is not already fitted at itsFitScale.
        var theAvail = theValue && isUnknownSize && ! ScreenManager.GetFitState( itsFitScale );

        if( itsFitButtonSwitcher )
        {
            itsFitButtonSwitcher.SetInteractable( theAvail );
        }
        else if( itsFitWindowButton )
        {
            itsFitWindowButton.interactable = theAvail;
        }
    }


    private void SetToggles()
    {
        // *--------------------------------------------

        var theSize   = ScreenManager.GetCurrentSize();
        isFullScreen  = ScreenManager.RefFullScreen();

        // *--------------------------------------------

        int theIndex;

        if( isFullScreen )
        {
            // Full screen takes priority over size matching.
            theIndex = itsEntryCount - 2;
        }
        else
        {
            // This defaults to the unmatched entry, then takes the first equal table entry. With 4
            // toggles and a table of {800×600, 1280×720}: a size of 1280×720 gives index 1, and a
            // size of 1000×700 gives index 3.
            theIndex = itsEntryCount - 1;

            for( int i = 0; i < itsEntryCount - 2; ++ i )
            {
                if( itsWindowSizeTable[ i ] == theSize )
                {
                    theIndex = i;
                    break;
                }
            }
        }

        // *--------------------------------------------

        itsCurrentEntry = theIndex;

        // The last entry's on-state is never set here; only its visibility and label change below.
        for( int i = 0; i < itsEntryCount - 1; ++ i )
        {
            itsToggleStatus[ i ] = ( i == itsCurrentEntry );
            SetStatus( i, itsToggleStatus[ i ] );
            SetInteractable( i, isOperationAvail && ! itsToggleStatus[ i ] );
        }

        // *--------------------------------------------

        if( itsCurrentEntry == itsEntryCount - 1 )
        {
            if( ! isUnknownSize )
            {
                isUnknownSize = true;
                itsWindowSizeToggle[ itsEntryCount - 1 ].gameObject.SetActive( true );
            }

            // The label shows the live size with a trailing asterisk, for example "1000×700*".
            itsUnknownText.text    = theSize[ 0 ] + "×" + theSize[ 1 ] + "*";
            // In this branch the fit button depends only on whether the window is already fitted.
            var theAvail = ! ScreenManager.GetFitState( itsFitScale );

            if( itsFitButtonSwitcher )
            {
                itsFitButtonSwitcher.SetInteractable( theAvail );
            }
            else if( itsFitWindowButton )
            {
                itsFitWindowButton.interactable = theAvail;
            }
        }
        else
        {
            if( isUnknownSize )
            {
                isUnknownSize       = false;
                itsUnknownText.text = "";

                itsWindowSizeToggle[ itsEntryCount - 1 ].gameObject.SetActive( false );
            }

            if( itsFitButtonSwitcher )
            {
                itsFitButtonSwitcher.SetInteractable( false );
            }
            else if( itsFitWindowButton )
            {
                itsFitWindowButton.interactable = false;
            }
        }
    }


    /// <summary>
    /// Acts only when the toggle at theIndex is on and differs from the current entry.
    /// </summary>
    public void ResizeWindow( int theIndex )
    {
        if( isOperationAvail && itsWindowSizeToggle[ theIndex ].isOn )
        {
            if( theIndex != itsCurrentEntry )
            {
                // Turns the clicked toggle straight back off. The next SetToggles turns on
                // whichever entry matches the size the window actually reaches.
                SetStatus( theIndex, false );

                // In the editor the request is only logged; no resize happens.
                if( Application.isEditor )
                {
                    print( "Resize Window " + itsCurrentEntry + " to " + theIndex );
                }
                else
                {
                    // The last (unmatched) entry issues no ScreenManager call.
                    if( theIndex < itsEntryCount - 2 )
                    {
                        ScreenManager.ResizeWindow( itsWindowSizeTable[ theIndex ] );
                    }
                    else if( theIndex == itsEntryCount - 2 )
                    {
                        ScreenManager.FullScreenWindow( itsFitScale );
                    }
                }
            }
        }
    }


    public void FitWindow()
    {
        if( isOperationAvail )
        {
            if( Application.isEditor )
            {
                print( "FitWindow" );
            }
            else
            {
                ScreenManager.FitWindow( itsFitScale );
            }
        }
    }


    public void ResetWindow()
    {
        if( isOperationAvail )
        {
            if( Application.isEditor )
            {
                print( "ResetWindow" );
            }
            else
            {
                ScreenManager.ResetWindow();
            }
        }
    }


    /// <summary>
    /// Uses the switcher component when one exists, otherwise the Toggle itself.
    /// </summary>
    void SetInteractable( int theIndex, bool theValue )
    {
        if( itsToggleSwitcher[ theIndex ] )
        {
            itsToggleSwitcher[ theIndex ].SetInteractable( theValue );
        }
        else
        {
            itsWindowSizeToggle[ theIndex ].interactable = theValue;
        }
    }

    void SetStatus( int theIndex, bool theValue )
    {
        if( itsToggleSwitcher[ theIndex ] )
        {
            itsToggleSwitcher[ theIndex ].SetIsOn( theValue );
        }
        else
        {
            // SetIsOnWithoutNotify changes the state without raising the toggle's value-changed
            // event.
            itsWindowSizeToggle[ theIndex ].SetIsOnWithoutNotify( theValue );
        }
    }
}
