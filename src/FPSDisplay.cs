/*
 * Draws a smoothed frame time and frame rate in the top-right corner using IMGUI.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0F;
    public int fontSize = 2;

    void Update()
    {
        // A moving average that moves 10% toward each new frame time: a value of 0.020 s followed
        // by a 0.030 s frame gives 0.021 s.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperRight;
        // Integer maths: fontSize 2 on a screen 1080 pixels high gives 2*1080*2/100 = 43.
        style.fontSize =  fontSize * h * 2 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0F);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
