/*
 * Pressing Space saves a screenshot, each press writing to the same file path under Assets.
 */
using UnityEngine;

public class ScreenShotCapturer : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            CaptureScreenShot("Assets/ScreenShot/ScreenShot.png");
        }
    }

    void CaptureScreenShot(string filePath)
    {
        ScreenCapture.CaptureScreenshot(filePath);
    }
}
