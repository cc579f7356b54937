/*
 * Turns an alpha texture into a white texture and cuts it into four 480x400 sprites. The sprites
 * sit in a static array that other scripts read through GetHelpContents.
 */
using UnityEngine;
//---------------------------
public class HelpSpriteProvider : MonoBehaviour
{
    public Texture2D itsAlphaTexture;
    static private Sprite[] itsHelpContents  = new Sprite[4];

    private Texture2D itsBaseTexture;

    void Awake()
    {
        //---------------------
        Vector2 pivot  = new Vector2(0.5f,0.5f);
        float pixelsPerUnit  = 100.0f;
        SpriteMeshType meshType  = SpriteMeshType.FullRect;
        //---------------------
        itsBaseTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);
        //---------------------
        for (int x=0; x<2; x++)
        {
            for (int y=0; y<2; y++)
            {
                // x is the column and y the row, so index 0 is top-left, 1 is top-right, and 2 and
                // 3 form the lower row.
                int index  = (y*2)+x;
                // Texture rows count up from the bottom, so row 0 starts at y 624 and row 1 at y
                // 224. The texture must therefore be at least 960 wide and 1024 tall.
                Rect rect  = new Rect( x*480, 624-y*400, 480, 400);
                itsHelpContents[index] = Sprite.Create( itsBaseTexture, rect, pivot, pixelsPerUnit, 0, meshType);
            }
        }
        //---------------------
    }
    static public Sprite[] GetHelpContents()
    {
        return itsHelpContents;
    }



}
