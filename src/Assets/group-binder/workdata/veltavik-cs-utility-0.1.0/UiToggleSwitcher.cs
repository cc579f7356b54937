/*
 * Wraps a Unity Toggle so callers can set its interactable and on states while keeping a
 * MouseClickReceiver's target type in step with interactability. Setup caches both components, and
 * Awake and the setters call it only while itsToggle is still unset.
 */
using UnityEngine;
using UnityEngine.UI;


// *******************************************************************
// UiToggleSwitcher
// *******************************************************************

public class UiToggleSwitcher : MonoBehaviour
{
    public int itsOnCursor;
    public int itsOffCursor;

    private Toggle                  itsToggle;
    private MouseClickReceiver      itsMouseClickReceiver;


    private void Awake()
    {
        if( ! itsToggle )
        {
            Setup();

            if( itsMouseClickReceiver )
            {
                // Syncs the receiver with the interactable state the Toggle already has:
                // itsOnCursor when interactable, itsOffCursor otherwise.
                itsMouseClickReceiver.itsTargetType = itsToggle.interactable ? itsOnCursor : itsOffCursor;
            }
        }
    }


    public void SetInteractable( bool theValue )
    {
        if( ! itsToggle )
        {
            Setup();
        }

        itsToggle.interactable      = theValue;

        if( itsMouseClickReceiver )
        {
            itsMouseClickReceiver.itsTargetType = theValue ? itsOnCursor : itsOffCursor;
        }
    }


    public void SetIsOn( bool theValue )
    {
        if( ! itsToggle )
        {
            Setup();
        }

        // Changes the state without invoking the Toggle's onValueChanged listeners.
        itsToggle.SetIsOnWithoutNotify( theValue );
    }


    public bool RefIsOn()
    {
        // Relies on Awake, SetInteractable or SetIsOn having already cached itsToggle, since this
        // method does not call Setup.
        return itsToggle.isOn;
    }


    public void Setup()
    {
        itsToggle             = GetComponent<Toggle>();
        itsMouseClickReceiver = transform.GetComponent<MouseClickReceiver>();

        if( ! itsMouseClickReceiver )
        {
            // Falls back to a child named "Background" when this object has no receiver.
            itsMouseClickReceiver = transform.Find( "Background" ).GetComponent<MouseClickReceiver>();
        }
    }
}
