/*
 * Sets the hardware cursor by index. On first use it picks one of two cursor texture sets: the W
 * set on the Windows player, the M set elsewhere. Calls that repeat the current index are skipped.
 * The dispatcher calls it with a receiver's target type.
 */
using UnityEngine;
public class MouseCursorManager : MonoBehaviour
{
    public Texture2D[] itsCursorM;
    public Texture2D[] itsCursorW;
    public Vector2[] itsHotspot;

    private Texture2D[] itsCursor;
    private int itsCursorCount;
    private int itsCurrentCursor = -1;
    private readonly CursorMode itsCursorMode = CursorMode.Auto;

    public void SetCursor(int theCursorIndex)
    {
        //---------------
        if (itsCursorCount == 0)
        {
            itsCursorCount = itsCursorM.Length;
            itsCursor = new Texture2D[itsCursorCount];
            for (int i = 0; i < itsCursorCount; i++)
            {
                if (Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    itsCursor[i] = itsCursorW[i];
                }
                else
                {
                    itsCursor[i] = itsCursorM[i];
                }
            }
        }
        //---------------
        if (theCursorIndex != itsCurrentCursor)
        {
            itsCurrentCursor = theCursorIndex;
            Cursor.SetCursor(
                    itsCursor[itsCurrentCursor],
                    itsHotspot[itsCurrentCursor],
                    itsCursorMode);
        }
    }

}
