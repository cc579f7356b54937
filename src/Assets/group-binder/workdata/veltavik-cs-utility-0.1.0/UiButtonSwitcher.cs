/*
 * Keeps a Button's interactable flag and the itsTargetType of the MouseClickReceiver on the same
 * object in step: itsOnCursor while interactable, itsOffCursor otherwise. Awake and
 * SetInteractable both fetch the components through Setup when none is held, so SetInteractable
 * may run before Awake, and Awake then leaves its setting alone.
 */
using UnityEngine;
using UnityEngine.UI;


// *******************************************************************
// UiButtonSwitcher
// *******************************************************************

public class UiButtonSwitcher : MonoBehaviour
{
    public int itsOnCursor;
    public int itsOffCursor;

    private Button                  itsButton;
    private MouseClickReceiver      itsMouseClickReceiver;


    private void Awake()
    {
        if( ! itsButton )
        {
            Setup();
            itsMouseClickReceiver.itsTargetType = itsButton.interactable ? itsOnCursor : itsOffCursor;
        }
    }


    public void SetInteractable( bool theValue )
    {
        if( ! itsButton )
        {
            Setup();
        }

        itsButton.interactable      = theValue;

        if( itsMouseClickReceiver )
        {
            itsMouseClickReceiver.itsTargetType = theValue ? itsOnCursor : itsOffCursor;
        }
    }


    public void Setup()
    {
        itsButton             = GetComponent<Button>();
        itsMouseClickReceiver = GetComponent<MouseClickReceiver>();
    }
}
