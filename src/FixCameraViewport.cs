using UnityEngine;

/// <summary>
/// Adjusts a camera's viewport rect by a vertical offset that scales with the
/// screen's aspect ratio relative to 16:9.
/// </summary>
public class FixCameraViewport : MonoBehaviour
{
    /// <summary>
    /// Reference to the camera that should be adjusted.
    /// </summary>
    public Camera myCamera;

    /// <summary>
    /// Called once when the script initializes.  Sets the camera's rect so that
    /// its vertical position is offset in proportion to the screen's aspect
    /// ratio compared with 16:9.
    /// </summary>
    void Start()
    {
        // Float casts avoid integer division, which would truncate 1920/1080 to 1.
        float screenRatio = (float)Screen.width / (float)Screen.height;
        float canvasRatio = 16f / 9f;
        float offsetVertical = 0.16f;
        // A 16:9 screen gives exactly 0.16; a 2560x1080 screen gives about 0.16 * 2.37 / 1.78 ≈
        // 0.21.
        float offsetY = offsetVertical * (screenRatio / canvasRatio);
        // Rect takes (x, y, width, height) in normalized screen coordinates.
        myCamera.rect = new Rect(0f, offsetY, 1f, 1f);
    }
}
