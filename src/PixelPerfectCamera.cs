using UnityEngine;

/// <summary>
/// The game's zoom on the main camera. Zoom times orthographic size is 12, so gameplay's zoom 3 is
/// the size 4 that __mainGame gives it. While disabled, a zoom change leaves the size alone.
/// </summary>
public class PixelPerfectCamera : MonoBehaviour
{
    private int zoom;

    public int cameraZoom
    {
        get { return zoom; }
        set
        {
            zoom = value;
            if (enabled)
            {
                GetComponent<Camera>().orthographicSize = 12f / zoom;
            }
        }
    }
}
