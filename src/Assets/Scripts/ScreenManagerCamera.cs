/*
 * Fits each camera's viewport to an aspect scale, letterboxing or pillarboxing it inside its own
 * base rect. Every instance registers in a shared static array on Awake and leaves it on
 * OnDestroy, so ChangeAllAspect reaches every live camera. Start takes the current scale from
 * ScreenManager, and ChangeRect reapplies the stored scale to a new base rect.
 */
using UnityEngine;
public class ScreenManagerCamera : MonoBehaviour
{

    static private ScreenManagerCamera[] itsInstances = new ScreenManagerCamera[10];
    static private int itsInstanceCount = 0;
    //--------
    private Camera itsCamera;
    private Rect itsCameraRect;
    private Rect itsBaseRect;
    private float itsAspectScale;

    private void Awake()
    {
        itsInstances[itsInstanceCount] = this;
        itsInstanceCount++;
        itsCamera = GetComponent<Camera>();
        itsCameraRect = itsCamera.rect;
        itsBaseRect = itsCameraRect;
    }
    private void OnDestroy()
    {
        int theIndex = System.Array.IndexOf(itsInstances, this);
        itsInstanceCount--;
        // Swap-remove: the last entry fills the gap, so slots below itsInstanceCount stay filled
        // but their order changes.
        itsInstances[theIndex] = itsInstances[itsInstanceCount];
        itsInstances[itsInstanceCount] = null;
    }


    // Start is called before the first frame update
    void Start()
    {
        itsAspectScale = ScreenManager.GetAspectScale();
        ChangeAspect(itsAspectScale);
    }
    public void ChangeRect(Rect theValue)
    {
        // The base rect is kept apart from the applied rect, so each later aspect change starts
        // again from it.
        itsBaseRect = theValue;
        ChangeAspect(itsAspectScale);
    }


    // ---------------------------
    static public void ChangeAllAspect(float theScale)
    {
        if (0 < itsInstanceCount)
        {
            for(int i = 0; i < itsInstanceCount; i++)
            {
                itsInstances[i].ChangeAspect(theScale);
            }
        }
    }
    private void ChangeAspect(float theScale)
    {
        itsAspectScale = theScale;
        if (itsAspectScale == 1.0f)
        {
            itsCameraRect = itsBaseRect;
        }
        else
        {

            if (1.0f < itsAspectScale)
            {
                // Scale 1.25 gives width 0.8 and x 0.1, a centred pillarbox.
                itsCameraRect.y = 0.0f;
                itsCameraRect.height = 1.0f;
                itsCameraRect.width = 1.0f/itsAspectScale;
                itsCameraRect.x = (1.0f - itsCameraRect.width) / 2.0f;
            }
            else
            {
                // Scale 0.8 gives height 0.8 and y 0.1, a centred letterbox.
                itsCameraRect.x = 0.0f;
                itsCameraRect.width = 1.0f;
                itsCameraRect.height = itsAspectScale;
                itsCameraRect.y = (1.0f - itsCameraRect.height)/2.0f;
            }
            if (itsBaseRect != new Rect(0, 0, 1, 1))//ベースRectがフルスクリーンと異なる場合の補正
            {
                // Maps the base rect into the boxed area: base x 0.5, width 0.5 inside box x 0.1,
                // width 0.8 gives x 0.5, width 0.4.
                itsCameraRect.x = itsCameraRect.x + itsBaseRect.x * itsCameraRect.width;
                itsCameraRect.y = itsCameraRect.y + itsBaseRect.y * itsCameraRect.height;
                itsCameraRect.width = itsCameraRect.width * itsBaseRect.width;
                itsCameraRect.height = itsCameraRect.height * itsBaseRect.height;
            }
        }
        itsCamera.rect = itsCameraRect;
    }
}
