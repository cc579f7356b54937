/*
 * Drives a dial whose pointer angle follows a value from 0 to itsRange while its up or down button
 * is held. Each hold handler moves a continuous value, rotates the pointer, and records the frame
 * it ran in. The first step of a hold moves by exactly 1 and fires the start signal. For the next
 * second the dial moves at a tenth of itsSpeed, then at full speed. LateUpdate ends the move on
 * the first frame with no hold call: it snaps to the integer value and fires the stop signal.
 * SetDelegate must be called before any hold, because all three signals are invoked without null
 * checks.
 */
using UnityEngine;
using UnityEngine.UI;


public class UiDialControll : MonoBehaviour
{
    public int          itsRange;
    public float        itsSpeed;           // units per seconds
    public GameObject   itsUpButton;
    public GameObject   itsDownButton;

    public Transform    itsPointer;


    // ------------------------------------------------

    private System.Action           itsStartSignal;
    private System.Action           itsStopSignal;
    private System.Action<int>      itsValueSignal;

    private Image                   itsImageU;
    private Image                   itsImageD;

    private MouseClickReceiver      itsMouseReceiverU;
    private MouseClickReceiver      itsMouseReceiverD;

    /// <summary>
    /// itsValueD is the integer value that is reported; itsValueA is the continuous value the
    /// pointer follows.
    /// </summary>
    private int                     itsValueD;
    private float                   itsValueA;
    /// <summary>
    /// This is never assigned, so the lower limit is 0.
    /// </summary>
    private float                   itsValueMin;
    private float                   itsValueMax;

    private Vector3                 itsPointerEuler;

    private float                   itsStartTime;
    private float                   itsWaitTime;

    private int                     itsButtonFrame;
    private bool                    itsMovingFlag;


    // ------------------------------------------------

    private void Awake()
    {
        // The maximum equals itsRange, which must be nonzero because SetValue and SetPointer
        // divide by it.
        itsValueMax = itsRange;
    }


    private void Start()
    {
        itsImageU         = itsUpButton.GetComponent<Image>();
        itsImageD         = itsDownButton.GetComponent<Image>();

        itsMouseReceiverU = itsUpButton.GetComponent<MouseClickReceiver>();
        itsMouseReceiverD = itsDownButton.GetComponent<MouseClickReceiver>();

        itsMouseReceiverU.SetDelegate( null, null, UpButtonInOut, UpButtonHold );
        itsMouseReceiverD.SetDelegate( null, null, DownButtonInOut, DownButtonHold );
    }


    private void LateUpdate()
    {
        // A frame number older than the current frame means no hold handler ran this frame. Any
        // fractional progress is then dropped back to the last reported integer.
        if( itsMovingFlag && itsButtonFrame < Time.frameCount )
        {
            itsValueA     = itsValueD;
            itsMovingFlag = false;
            itsStopSignal();
        }
    }


    // ------------------------------------------------

    public void SetDelegate( System.Action theStartSignal, System.Action theStopSignal, System.Action<int> theValueSignal )
    {
        itsStartSignal = theStartSignal;
        itsStopSignal  = theStopSignal;
        itsValueSignal = theValueSignal;
    }


    // ------------------------------------------------

    public void SetValue( int theValue )
    {
        itsValueD           = theValue;
        itsValueA           = itsValueD;

        // Maps 0..max onto 150°..-150°. For example, with a range of 10, a value of 5 gives 0° and
        // a value of 10 gives -150°.
        itsPointerEuler.z   = 150.0f - itsValueA * 300.0f / itsValueMax;
        itsPointer.localEulerAngles = itsPointerEuler;
    }


    public int GetValue()
    {
        return itsValueD;
    }


    // ------------------------------------------------

    private void UpButtonHold( int theButton )
    {
        if( itsValueA < itsValueMax )
        {
            // The value is clamped so it never passes the maximum.
            itsValueA = Mathf.Min( itsValueA + MakeMoveDelta(), itsValueMax );
            SetPointer();
        }

        // The frame is recorded even at the limit, so the move does not end while the button is
        // still held.
        itsButtonFrame = Time.frameCount;
    }


    private void DownButtonHold( int theButton )
    {
        if( itsValueMin < itsValueA )
        {
            itsValueA = Mathf.Max( itsValueA - MakeMoveDelta(), itsValueMin );
            SetPointer();
        }

        itsButtonFrame = Time.frameCount;
    }


    // ------------------------------------------------

    private float MakeMoveDelta()
    {
        float theDelta;

        float theTime = Time.time;

        if( itsMovingFlag )
        {
            if( theTime < itsWaitTime )
            {
                // During the first second the dial moves at a tenth of the speed. For example,
                // speed 10 at 60 fps gives about 0.017 per frame, then about 0.17.
                theDelta = itsSpeed * Time.deltaTime * 0.1f;
            }
            else
            {
                theDelta = itsSpeed * Time.deltaTime;
            }
        }
        else
        {
            // The first step is exactly 1, so a single tap changes the value by one.
            theDelta            = 1.0f;
            itsMovingFlag       = true;
            itsStartTime        = theTime;
            itsWaitTime         = itsStartTime + 1.0f;

            itsStartSignal();
        }

        return theDelta;
    }


    private void SetPointer()
    {
        itsPointerEuler.z   = 150.0f - itsValueA * 300.0f / itsValueMax;
        itsPointer.localEulerAngles = itsPointerEuler;

        // The value signal fires only when the rounded value actually changes.
        var theInt = Mathf.RoundToInt( itsValueA );

        if( theInt != itsValueD )
        {
            itsValueD = theInt;
            itsValueSignal( itsValueD );
        }
    }


    // ------------------------------------------------

    private void UpButtonInOut( bool theDirection )
    {
        // The button image is shown when theDirection is true and hidden when it is false.
        itsImageU.enabled = theDirection;
    }


    private void DownButtonInOut( bool theDirection )
    {
        itsImageD.enabled = theDirection;
    }
}
