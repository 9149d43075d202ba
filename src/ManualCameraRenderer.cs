using UnityEngine;
 
/// <summary>
/// Renders this camera by hand at roughly fps frames per second instead of every frame.
/// </summary>
[RequireComponent(typeof(Camera))]
public class ManualCameraRenderer : MonoBehaviour
{
    public int fps = 10;
 
    float elapsed;
    Camera cam;
 
    void Start()
    {
        cam = GetComponent<Camera>();
        // Disabling the camera stops automatic rendering; only the explicit Render call draws it.
        cam.enabled = false;
    }
 
    void Update()
    {
        // Unscaled time, so it goes on drawing while time is paused.
        elapsed += Time.unscaledDeltaTime;
 
        // At fps 10 a frame is drawn once more than 0.1 s has accumulated.
        if( elapsed > 1f / fps )
        {
            elapsed = 0;
            cam.Render();
        }
    }
}
