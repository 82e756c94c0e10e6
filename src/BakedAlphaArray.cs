using UnityEngine;

public class BakedAlphaArray:MonoBehaviour
{
  public TextureToAlphaArray arraySetup;
  public int texRes = 10;
  public float[] alphaShapeFlat;
  public bool convertToArray = false;

  public int GetSize()
  {
    return texRes;
  }

  /// <summary>
  /// Flat data is column-major by ty: index = tx + texRes*ty, so texRes 10 puts (2,3) at 32.
  /// </summary>
  public float[,] GetAlphaShape2D()
  {
    //alpha shape container
    float[,] alphaSahpe = new float[texRes, texRes];

    //fill out shape container
    //fix for single diminesion padding doesnt serialize well
    for (int tx = 0; tx < texRes; tx++)
    {
      for (int ty = 0; ty < texRes; ty++)
      {
        // alphaShapeFlat needs at least texRes*texRes values, or this throws.
        alphaSahpe[tx, ty] = alphaShapeFlat[tx + (texRes * ty)];
      }
    }

    //return 2d array
    return alphaSahpe;
  }

}
