/*
 * Each frame while active, finds the MouseClickReceiver under the mouse with a 2D raycast from the
 * main camera and sends it enter, exit, stay, click and hold calls. A click within half a second
 * and three pixels of the previous click on the same receiver counts as a double click, reported
 * by adding 10 to the button number. The receiver's target type drives the cursor through
 * MouseCursorManager and an optional type-change delegate. The type resets to 0 when the mouse is
 * over no receiver or the dispatcher is made inactive. Nothing is dispatched until SetActive(true)
 * is called.
 */
using System;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using UnityEngine.EventSystems;

public class MouseClickDispatcher : MonoBehaviour
{
    public bool isStayMessageEnable;
    public bool isHoldMessageEnable;
    public MouseCursorManager itsMouseCursorManager;


    private Camera itsCamera;
    /// <summary>
    /// Screen position of the last click, which the next click is measured against for the
    /// double-click distance.
    /// </summary>
    private Vector3 itsMousePosition  = new Vector3(-1.0f,-1.0f,0.0f);
    private MouseClickReceiver itsCurrentReceiver;
    private float itsMouseTime;
    //--------------------
    private MouseClickReceiver itsHoldReceiver;
    /// <summary>
    /// Button of the press still held, or -1 when none. It can be 10 or 11 when the press was a
    /// double click.
    /// </summary>
    private int itsHoldButton = -1;

    //--------------------
    private const float itsMouseTimeSpan  = 0.5f;
    /// <summary>
    /// Double-click distance limit in screen pixels.
    /// </summary>
    private const float itsDblClickLength = 3.0f;
    /// <summary>
    /// Set by a click and cleared when the mouse leaves or switches receiver, so a double click
    /// can't span two receivers.
    /// </summary>
    private bool itsStayFlag;
    private bool isActive;
    /// <summary>
    /// -1 makes the first SetTargetType call with any other type reach the cursor manager and the
    /// delegate.
    /// </summary>
    private int itsTargetType  = -1;
    //--------------------
    private readonly Rect itsUnitRect = new Rect(0,0,1.0f,1.0f);
    private readonly Vector2 itsZeroVector = Vector2.zero;
    //--------------------
    private Action<int> itsTypeChangeSignal;
    //--------------------
    void Awake()
    {
        // A no-op default lets SetTargetType call the delegate without a null check.
        itsTypeChangeSignal = DummyDelegate;
    }
    void Start()
    {
        itsCamera = Camera.main;
    }

    void Update()
    {
        if (isActive)
        {
            //----------
            Vector3 theMousePosition = Input.mousePosition;
            RaycastHit2D theRaycastHit;
            MouseClickReceiver theReceiver;
            if (itsUnitRect.Contains(itsCamera.ScreenToViewportPoint(theMousePosition)))
            {
                // A zero direction makes the raycast test only the point under the mouse.
                theRaycastHit = Physics2D.Raycast(itsCamera.ScreenToWorldPoint(Input.mousePosition), itsZeroVector);
                if (theRaycastHit.collider)
                {
                    theReceiver = theRaycastHit.collider.GetComponent<MouseClickReceiver>();
                }
                else
                {
                    theReceiver = null;
                }
            }
            else
            {
                theReceiver = null;
            }
            //---------------


            if (theReceiver)
            {
                //---------------
                if (itsCurrentReceiver)
                {
                    //---------------
                    if (theReceiver != itsCurrentReceiver)
                    {
                        itsCurrentReceiver.MouseOut();
                        itsCurrentReceiver = theReceiver;
                        // MouseIn returns the new receiver's target type.
                        SetTargetType(itsCurrentReceiver.MouseIn());
                        itsStayFlag = false;
                    }
                    else
                    {
                        if (isStayMessageEnable)
                        {
                            itsCurrentReceiver.MouseOver();
                        }
                    }
                }
                else
                {
                    //---------------
                    itsCurrentReceiver = theReceiver;
                    SetTargetType(itsCurrentReceiver.MouseIn());
                    itsStayFlag = false;
                }

                int theButton;
                // Left is checked first, so if both buttons go down in one frame only button 0 is
                // reported.
                if(Input.GetMouseButtonDown(0))
                {
                    theButton = 0;
                }
                else if(Input.GetMouseButtonDown(1))
                {
                    theButton = 1;
                }
                else
                {
                    theButton = -1;
                }
                if (0 <= theButton)
                {
                    float theTime  = Time.time;
                    // Example: clicks at t=1.0 and t=1.3 within 3 pixels turn button 0 into 10. A
                    // third click at t=1.5 is compared with the second click, so it also gives 10.
                    if ((theTime < itsMouseTime + itsMouseTimeSpan) && itsStayFlag)
                    {
                        if ( (theMousePosition - itsMousePosition).magnitude < itsDblClickLength )
                        {
                            theButton += 10;
                        }
                    }
                    theReceiver.MouseButton(theButton);
                    itsMousePosition = theMousePosition;
                    itsMouseTime = theTime;
                    itsStayFlag = true;
                    //---------
                    itsHoldButton = theButton;
                    itsHoldReceiver = theReceiver;
                }
                else
                {
                    if (0 <= itsHoldButton)
                    {
                        // %10 removes the double-click offset to get the physical button index.
                        if (Input.GetMouseButton(itsHoldButton%10))
                        {
                            if(isHoldMessageEnable)
                            {
                                itsHoldReceiver.MouseHold(itsHoldButton);
                            }
                        }
                        else
                        {
                            itsHoldButton = -1;
                            itsHoldReceiver = null;
                        }
                    }
                }
                // The type is read again every frame, so a change to the receiver's type updates
                // the cursor without the mouse leaving and re-entering.
                SetTargetType( itsCurrentReceiver.RefTargetType());
            }
            else
            {
                if (itsCurrentReceiver)
                {
                    itsCurrentReceiver.MouseOut();
                    SetTargetType(0);
                    itsCurrentReceiver = null;
                    itsStayFlag = false;
                }
                // Holding continues over empty space and is sent to the receiver where the press
                // began.
                if (0 <= itsHoldButton)
                {
                    if (Input.GetMouseButton(itsHoldButton % 10))
                    {
                        if (isHoldMessageEnable)
                        {
                            itsHoldReceiver.MouseHold(itsHoldButton);
                        }
                    }
                    else
                    {
                        itsHoldButton = -1;
                        itsHoldReceiver = null;
                    }
                }
            }

        }
        else
        {
            // When inactive, the hovered receiver gets an exit call and the type drops to 0.
            if (itsCurrentReceiver)
            {
                itsCurrentReceiver.MouseOut();
                SetTargetType(0);
                itsCurrentReceiver = null;
            }

        }

    }
    //---------------
    private void SetTargetType(int theType)
    {
        // Repeated types are filtered out, so the cursor and the delegate see only changes.
        if (theType != itsTargetType)
        {
            itsTargetType = theType;
            // The cursor manager is optional; ?. skips the call when the field is unassigned.
            itsMouseCursorManager?.SetCursor(itsTargetType);
            itsTypeChangeSignal(itsTargetType);
        }
    }
    private void DummyDelegate(int theType)
    {

    }
    //---------------
    public void SetTypeChangeDelegate(Action<int> theDelegate)
    {
        itsTypeChangeSignal = theDelegate;
    }
    //---------------
    public void SetActive(bool theValue)
    {
        isActive = theValue;
    }
}
