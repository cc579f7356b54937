/*
 * Tracks the window size against a standard game size and shares the results through static
 * fields. Awake reduces the standard size to its smallest integer ratio. A Start coroutine then
 * polls the screen size, and on each change it recomputes the aspect scale (current aspect over
 * standard aspect) and passes it to ScreenManagerCamera. The camera on this object is enabled only
 * when the aspects differ, and it is kept below the main camera's depth. Static methods switch to
 * full screen, resize the window, and snap it to whole multiples of the ratio unit.
 */
using System.Collections;
using UnityEngine;
public class ScreenManager : MonoBehaviour
{
    public Vector2Int itsStandardSize;
    //--------------------------
    static private float itsAspectScale;
    static private int itsBaseWidth;
    static private int itsBaseHeight;
    /// <summary>
    /// The standard size divided by its greatest common divisor; for example, 1280x720 gives a 16x9
    /// unit.
    /// </summary>
    static private int itsUnitWidth;
    static private int itsUnitHeight;
    static private int itsCurrentWidth;
    static private int itsCurrentHeight;
    /// <summary>
    /// Counts settled resizes, increasing once a size change has held still for about half a
    /// second.
    /// </summary>
    static private int itsCheckCount;
    //---------------
    private Camera itsCamera;
    private float itsCurrentAspect;
    private float itsBaseAspect;

    // ----------------
    private void Awake()
    {
        itsCamera = GetComponent<Camera>();
        itsBaseWidth = itsStandardSize.x;
        itsBaseHeight = itsStandardSize.y;
        // The factor 90 scales both aspects equally, so it cancels out in the ratio.
        itsBaseAspect = 90.0f*itsBaseWidth/itsBaseHeight;
        // --------
        int theGCM = GCM(itsBaseHeight,itsBaseWidth);
        itsUnitWidth = itsBaseWidth/theGCM;
        itsUnitHeight = itsBaseHeight/theGCM;
        // --------
        itsCurrentWidth = itsStandardSize.x;
        itsCurrentHeight = itsStandardSize.y;
        SetupAspect();
    }
    // Start is called before the first frame update
    IEnumerator Start()
    {

        float theCheckInterval = 0.1f;
        // Infinity means no settle check is pending.
        float theCheckTime = float.PositiveInfinity;
        //---------------
        if (Camera.main.depth <= itsCamera.depth)
        {
            itsCamera.depth = Camera.main.depth-1;
            if (Application.isEditor)
            {
                print("ScreenManager: Depth adjusted.");
            }
        }
        //---------------
        if (Screen.width < itsBaseWidth/2 || Screen.height < itsBaseHeight/2)
        {
            ResetWindow();//画面サイズが遊技画面サイズの半分より小さかったら
        }

        while (true)
        {
            if (itsCurrentWidth != Screen.width || itsCurrentHeight != Screen.height)
            {
                itsCurrentWidth = Screen.width;
                itsCurrentHeight = Screen.height;
                SetupAspect();
                ScreenManagerCamera.ChangeAllAspect(itsAspectScale);
                // After a change, polling speeds up to every 0.05 s and a settle check is set 0.5
                // s ahead; each further change pushes the check back.
                theCheckInterval = 0.05f;
                theCheckTime = Time.time + 0.5f;
            }
            else if (theCheckTime < Time.time)
            {
                // No change for 0.5 s: count the settle and go back to 0.1 s polling.
                itsCheckCount++;
                theCheckInterval = 0.1f;
                theCheckTime = float.PositiveInfinity;
            }
            yield return new WaitForSeconds(theCheckInterval);
        }
    }

    private void SetupAspect()
    {
        itsCurrentAspect = 90.0f*itsCurrentWidth / itsCurrentHeight;
        itsAspectScale = itsCurrentAspect / itsBaseAspect;
        // Only an exact match disables the camera; for example, 1920x1080 against a 1280x720
        // standard gives 160/160, exactly 1.
        if(itsAspectScale == 1.0f)
        {
            if (itsCamera)
            {
                itsCamera.enabled = false;
            }
        }
        else
        {
            if (itsCamera)
            {
                itsCamera.enabled = true;
            }
        }
    }

    static public int RefCheckCount()
    {
        return itsCheckCount;
    }

    static public float GetAspectScale()
    {
        return itsAspectScale;
    }
    static public Vector2Int GetCurrentSize()
    {
        return new Vector2Int(itsCurrentWidth,itsCurrentHeight);
    }

    static public bool RefFullScreen()
    {
        return Screen.fullScreen;
    }

    /// <summary>
    /// A theFitScale of -1 fills the monitor, 0 uses the standard size, and a positive value picks
    /// the largest size whose scale is a multiple of it.
    /// </summary>
    static public void FullScreenWindow( int theFitScale=0)
    {
        //----------------
        switch (theFitScale)
        {
            case -1://物理画面一杯(非全画面時サイズは一つ前を踏襲)
                {
                    //-----MONITOROR SIZE
                    int W   = Screen.currentResolution.width;
                    int H   = Screen.currentResolution.height;
                    //------WINDOW CHANGE
                    Screen.SetResolution(W, H, true);
                    break;
                }
            case 0://画面サイズを遊技画面サイズに(アスペクトが異なる場合あり)
                {
                    Screen.SetResolution(itsBaseWidth, itsBaseHeight, true);
                    break;
                }
            default://物理画面に収まる最大FitScale整数倍で動作
                {
                    //-----MONITOROR SIZE
                    int W   = Screen.currentResolution.width;
                    int H   = Screen.currentResolution.height;
                    int Scale;
                    // On a monitor wider than the standard aspect, height limits the scale;
                    // otherwise width does.
                    if (1 < ( (float)W / H) / ((float)itsBaseWidth / (float)itsBaseHeight))
                    {
                        Scale = H / itsUnitHeight / theFitScale * theFitScale;
                    }
                    else
                    {
                        // Example: a 1920x1200 monitor with unit 16x9 and fit scale 16 gives
                        // 1920/16 = 120, rounded down to 112, so the window is 1792x1008.
                        Scale = W / itsUnitWidth / theFitScale * theFitScale;
                    }
                    //------WINDOW CHANGE
                    Screen.SetResolution(itsUnitWidth * Scale, itsUnitHeight * Scale, true);
                    break;
                }
        }
    }

    /// <summary>
    /// Always windowed, at exactly the given size.
    /// </summary>
    static public void ResizeWindow( Vector2Int theValue)
    {
        Screen.SetResolution(theValue.x, theValue.y, false);
    }


    static public void ResetWindow()
    {
        Screen.SetResolution(itsBaseWidth, itsBaseHeight, false);
    }

    // --------------------
    static public void FitWindow(int theFitScale=1)
    {
        // Does nothing when the aspect already matches and no multiple above 1 is asked for.
        if(itsAspectScale != 1.0f || 1<theFitScale)
        {
            int theScale;
            // Wider than standard: height sets the scale and the width is trimmed to the ratio.
            // For example, 1000x500 with unit 16x9 gives 500/9 = 55, so 880x495.
            if (1.0f < itsAspectScale)
            {
                theScale = itsCurrentHeight / itsUnitHeight;
            }
            else
            {
                theScale = itsCurrentWidth / itsUnitWidth;
            }
            // Integer division rounds the scale down to a multiple of theFitScale.
            theScale = theScale / theFitScale * theFitScale;
            Screen.SetResolution(itsUnitWidth * theScale, itsUnitHeight * theScale, Screen.fullScreen);
        }
    }
    /// <summary>
    /// True when the aspect matches exactly and, for a fit scale above 1, both current sides divide
    /// evenly by it.
    /// </summary>
    static public bool GetFitState(int theFitScale)
    {
        bool theFitState = true;
        if (itsAspectScale != 1.0f)
        {
            theFitState = false;
        }
        else if (1 < theFitScale)
        {
            if (0 < itsCurrentWidth % theFitScale || 0 < itsCurrentHeight % theFitScale)
            {
                theFitState = false;
            }
        }
        return theFitState;
    }
    // --------------------
    static private int GCM(int theValue1, int theValue2)
    {
        int Result=0;
        int WorkValue;

        if(theValue2<theValue1)
        {
            //---サイズ順に並び替え（値の大きい方をtheValue2に）
            WorkValue=theValue1;
            theValue1=theValue2;
            theValue2=WorkValue; 
        }
        //-------------------
        WorkValue=theValue2 % theValue1;//theValue2を、theValue1で割った余り
        if(0<WorkValue)//余りが０より大きいなら
        {
            Result=GCM(WorkValue, theValue1);//余りと除数の組で、再帰計算
        }
        else
        {
            Result=theValue1;//余りが０ならば、除数が答
        }
        
        return Result;
    }




}
