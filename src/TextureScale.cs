/*
 * Resizes a Texture2D in place by bilinear sampling, lining the first and last target pixels up
 * with the first and last source pixels.
 */
using System;
using UnityEngine;

public static class TextureScale
{
    // Resizes the texture's pixels by bilinear sampling.
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        Color[] src = tex.GetPixels();
        int w = tex.width, h = tex.height;
        Color[] dst = new Color[newWidth * newHeight];
        // Widening 4 to 7 gives rx = 3/6 = 0.5, so target x = 3 blends source columns 1 and 2
        // equally; a target size of 1 gives 0 and reads only column 0.
        float rx = newWidth > 1 ? (w - 1f) / (newWidth - 1) : 0;
        float ry = newHeight > 1 ? (h - 1f) / (newHeight - 1) : 0;
        for (int y = 0; y < newHeight; y++)
        {
            int y0 = (int)(y * ry), y1 = Math.Min(y0 + 1, h - 1);
            float ty = y * ry - y0;
            for (int x = 0; x < newWidth; x++)
            {
                int x0 = (int)(x * rx), x1 = Math.Min(x0 + 1, w - 1);
                float tx = x * rx - x0;
                Color top = src[y0 * w + x0] * (1 - tx) + src[y0 * w + x1] * tx;
                Color bottom = src[y1 * w + x0] * (1 - tx) + src[y1 * w + x1] * tx;
                dst[y * newWidth + x] = top * (1 - ty) + bottom * ty;
            }
        }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(dst);
        tex.Apply();
    }
}
