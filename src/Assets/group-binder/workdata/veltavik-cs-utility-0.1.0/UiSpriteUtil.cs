/*
 * Static helpers that assign sprites to standard Unity UI buttons, sliders and toggles, reaching
 * child images by their default object names.
 */
using UnityEngine;
using UnityEngine.UI;


public class UiSpriteUtil
{
    /// <summary>
    /// Reads four consecutive sprites starting at theOffset: normal (also used as selected),
    /// highlighted, pressed, then disabled. For example, an offset of 4 uses indices 4 to 7.
    /// </summary>
    public static void SetupButtonS( Transform theButton, Sprite[] theSprites, int theOffset = 0 )
    {
        theButton.GetComponent<Image>().sprite = theSprites[ theOffset + 0 ];

        var theState           = new SpriteState();
        theState.selectedSprite    = theSprites[ theOffset + 0 ];
        theState.highlightedSprite = theSprites[ theOffset + 1 ];
        theState.pressedSprite     = theSprites[ theOffset + 2 ];
        theState.disabledSprite    = theSprites[ theOffset + 3 ];

        theButton.GetComponent<Button>().spriteState = theState;
    }


    /// <summary>
    /// Expects the default slider hierarchy. Sprite 0 goes to the background, 1 to the fill and 2
    /// to the handle.
    /// </summary>
    public static void SetupSliderT( Transform theSlider, Sprite[] theSprites )
    {
        theSlider.Find( "Background" )
                 .GetComponent<Image>()
                 .sprite = theSprites[ 0 ];

        theSlider.Find( "Fill Area" )
				 .Find( "Fill" )
                 .GetComponent<Image>()
                 .sprite = theSprites[ 1 ];

        theSlider.Find( "Handle Slide Area" )
                 .Find( "Handle" )
                 .GetComponent<Image>()
                 .sprite = theSprites[ 2 ];
    }


    public static void SetupTogglesT( Transform theGroup, Sprite[] theSprites )
    {
        // Passing true includes toggles on inactive objects.
        foreach( var theToggle in theGroup.GetComponentsInChildren<Toggle>( true ) )
        {
            SetupToggleT( theToggle.transform, theSprites );
        }
    }


    /// <summary>
    /// The "Background" child gets sprite 0, and its "Checkmark" child gets sprite 1.
    /// </summary>
    public static void SetupToggleT( Transform theToggle, Sprite[] theSprites )
    {
        var theBackground = theToggle.Find( "Background" );

        theBackground.GetComponent<Image>().sprite = theSprites[ 0 ];
        theBackground.Find( "Checkmark" ).GetComponent<Image>().sprite = theSprites[ 1 ] ;
    }
}
