using UnityEngine;

/// <summary>
/// On the main camera: the camera renders into the shared RenderTexture, which TextureRenderer copies to
/// the screen.
/// </summary>
public class Antialiasing : MonoBehaviour
{
    public static RenderTexture RenderTexture;

    private void Awake()
    {
        Camera camera = GetComponent<Camera>();
        RenderTexture = new RenderTexture(camera.pixelWidth, camera.pixelHeight, 24);
        camera.targetTexture = RenderTexture;
    }
}
