// Stand-in for the TextureScale utility (global namespace): resizes a texture in place with bilinear filtering.
using UnityEngine;

public static class TextureScale
{
    public static void Bilinear(Texture2D texture, int newWidth, int newHeight)
    {
        int width = texture.width;
        int height = texture.height;
        Color[] source = texture.GetPixels();
        var result = new Color[newWidth * newHeight];
        float xRatio = newWidth > 1 ? (width - 1) / (float)(newWidth - 1) : 0f;
        float yRatio = newHeight > 1 ? (height - 1) / (float)(newHeight - 1) : 0f;
        for (int y = 0; y < newHeight; y++)
        {
            float sy = y * yRatio;
            int y0 = (int)sy;
            int y1 = Mathf.Min(y0 + 1, height - 1);
            float ty = sy - y0;
            for (int x = 0; x < newWidth; x++)
            {
                float sx = x * xRatio;
                int x0 = (int)sx;
                int x1 = Mathf.Min(x0 + 1, width - 1);
                float tx = sx - x0;
                Color bottom = Color.LerpUnclamped(source[y0 * width + x0], source[y0 * width + x1], tx);
                Color top = Color.LerpUnclamped(source[y1 * width + x0], source[y1 * width + x1], tx);
                result[y * newWidth + x] = Color.LerpUnclamped(bottom, top, ty);
            }
        }
        texture.Resize(newWidth, newHeight);
        texture.SetPixels(result);
        texture.Apply();
    }
}
