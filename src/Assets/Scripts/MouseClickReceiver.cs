/*
 * Receives mouse calls from the dispatcher and forwards each enabled kind of event. Before
 * SetDelegate is called, events go out as SendMessage calls to scripts on the same GameObject;
 * after it, they go to the registered delegates. The enable flags switch each kind on or off, and
 * itsTargetType is handed back to the dispatcher to choose the cursor.
 */
using System;
using UnityEngine;
public class MouseClickReceiver : MonoBehaviour
{
    public bool isEnterMessageEnable;
    public bool isStayMessageEnable;
    public bool isRightClickEnable;
    public bool isHoldMessageEnable;

    /// <summary>
    /// Cursor index used while the mouse is over this receiver; the dispatcher uses 0 when no
    /// receiver is under the mouse.
    /// </summary>
    public int itsTargetType;

    private Action<int> itsMouseClickSignal;
    private Action itsMouseStaySignal;
    private Action<bool> itsMouseEnterSignal;
    private Action<int> itsMouseHoldSignal;

    //-------------------
    private bool isUseDelegate;

    public void SetDelegate(Action<int> theMouseClickSignal, Action theMouseStaySignal, Action<bool> theMouseEnterSignal, Action<int> theMouseHoldSignal)
    {
        // A null click delegate becomes a no-op, so clicks are dropped instead of being sent as
        // messages.
        if (theMouseClickSignal == null)
        {
            itsMouseClickSignal = DummyAction;
        }
        else
        {
            itsMouseClickSignal = theMouseClickSignal;
        }
        //----------------
        if (theMouseStaySignal == null)
        {
            isStayMessageEnable = false;
        }
        else
        {
            itsMouseStaySignal = theMouseStaySignal;
        }
        //----------------
        if (theMouseEnterSignal == null)
        {
            isEnterMessageEnable = false;
        }
        else
        {
            itsMouseEnterSignal = theMouseEnterSignal;
        }
        //----------------
        if (theMouseHoldSignal == null)
        {
            isHoldMessageEnable = false;
        }
        else
        {
            itsMouseHoldSignal = theMouseHoldSignal;
        }
        //----------------
        isUseDelegate = true;
    }

    public void MouseButton(int theButton)
    {
        // Left single (0) and left double (10) always pass; right clicks (1 and 11) pass only when
        // isRightClickEnable is set.
        if(theButton == 0 || theButton == 10 || isRightClickEnable)
        {
            if (isUseDelegate)
            {
                itsMouseClickSignal(theButton);
            }
            else
            {
                // Any component on this GameObject with a matching method gets the button, and
                // having no such component is allowed.
                SendMessage("MouseClick", theButton, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    public int MouseOver()
    {
        if (isStayMessageEnable)
        {
            if (isUseDelegate)
            {
                itsMouseStaySignal();
            }
            else
            {
                SendMessage("MouseStay", SendMessageOptions.DontRequireReceiver);
            }
        }
        // The type is returned even when stay calls are off; the dispatcher ignores this return
        // value.
        return itsTargetType;
    }

    /// <summary>
    /// Enter and exit share isEnterMessageEnable and one delegate, which gets true on enter and
    /// false on exit.
    /// </summary>
    public int MouseIn()
    {
        if (isEnterMessageEnable)
        {
            if (isUseDelegate)
            {
                itsMouseEnterSignal(true);
            }
            else
            {
                SendMessage("MouseEnter", SendMessageOptions.DontRequireReceiver);
            }
        }
        return itsTargetType;
    }

    public void MouseOut()
    {
        if (isEnterMessageEnable)
        {
            if (isUseDelegate)
            {
                itsMouseEnterSignal(false);
            }
            else
            {
                SendMessage("MouseExit", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void MouseHold(int theButton)
    {
        if (isHoldMessageEnable)
        {
            if (isUseDelegate)
            {
                itsMouseHoldSignal(theButton);
            }
            else
            {
                SendMessage("MouseHold", theButton, SendMessageOptions.DontRequireReceiver);
            }

        }
    }

    public int RefTargetType()
    {
        return itsTargetType;
    }
    //-------------
    private void DummyAction(int theValue)
    {
    }
}
