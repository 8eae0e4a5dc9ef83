/*
 * Shows frames per second as the inverse of the frame time. For example, 0.016 s gives 62.5, shown
 * as 62.
 */
using UnityEngine;
using TMPro;

public class FPS : MonoBehaviour
{
    public TextMeshProUGUI FpsMenu;
    public static float fps;

    void OnGUI()
    {
        fps = 1.0F / Time.deltaTime;
        // While paused, deltaTime is 0 and the quotient becomes infinity, so the text keeps its
        // last value.
        if (Time.timeScale != 0.0f) FpsMenu.text = string.Format("FPS: {0}", (int)fps);
    }
}
