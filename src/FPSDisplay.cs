/*
 * Displays a smoothed frame time and frame rate as a label across the top of the screen. Awake
 * sets the target frame rate to 300.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

    void Awake()
    {
        Application.targetFrameRate = 300;
    }
    
    void Update()
    {
        // Exponential moving average: each frame moves the average 10 percent toward the latest
        // frame time, damping jitter in the label.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperCenter;
        // Integer math: a 1080-pixel-high screen gives a 21-pixel font and label height.
        style.fontSize = h * 2 / 100 ;
        style.normal.textColor = new Color(0f, 0f, 0.5f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
