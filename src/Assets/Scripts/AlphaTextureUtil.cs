/*
 * Builds a new white RGBA texture that takes its alpha from the inverted red channel of the source
 * texture, one pixel at a time; the source must be readable for GetPixel to work.
 */
using UnityEngine;
public class AlphaTextureUtil
{
    static public Texture2D MakeWhiteTexture(Texture2D theAlphaTexture)
    {
        //------------
        int width = theAlphaTexture.width;
        int height = theAlphaTexture.height;

        //------------
        Texture2D workTexture = new Texture2D(width, height, TextureFormat.RGBA32, false);
        Color theAlpha;
        Color theWhite = new Color(1, 1, 1, 1);

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                theAlpha = theAlphaTexture.GetPixel(x, y);
                // Red 0 gives opaque white and red 1 gives full transparency; for example, red
                // 0.25 gives alpha 0.75.
                theWhite.a = 1.0f - theAlpha.r;
                workTexture.SetPixel(x, y, theWhite);
            }
        }
        // SetPixel writes reach the GPU only after Apply, so the texture must not be shown before
        // this call.
        workTexture.Apply();

        return workTexture;
    }


}
