using UnityEngine;

public class TextureToAlphaArray : MonoBehaviour {

	public Texture2D tex;


	public float[] ConvertTextureArray(int texRes){
		// Scales a copy so the assigned texture keeps its size.
		Texture2D tempTex = Instantiate(tex);
		TextureScale.Bilinear (tempTex, texRes, texRes);

		// Yields texRes*texRes alphas, row by row from the bottom-left; 64 gives 4096.
		Color[] colors = tempTex.GetPixels(0, 0, tempTex.width, tempTex.height);
		float[] alpha = new float[colors.Length];
		for (int i = 0; i < alpha.Length ; i++) {
			alpha[i]=colors[i].a;
		}
		// The editor bakes with this too, where Destroy cannot be used.
		DestroyImmediate(tempTex);
		return alpha;
	}
}
