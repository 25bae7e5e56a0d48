/*
 * Fits the attached camera's orthographic size to the screen aspect ratio at startup.
 */
using UnityEngine;


public class CameraHelper : MonoBehaviour {

    private const float STANDARD_SIZE = 9.6f;

    private const int DESIGN_PIXEL_WIDTH = 1080;
    private const int DESIGN_PIXEL_HEIGHT = 1920;

    Camera _camera;

    void Awake()
	{
        _camera = GetComponent<Camera>();

        // Keeps half-width at 5.4 units: 1080x1920 gives 5.4 / 0.5625 = 9.6.
        _camera.orthographicSize = 5.4f / (Screen.width * 1f / Screen.height);
    }

}
