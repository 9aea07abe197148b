/*
 * Camera component that replaces its rendered image each frame with Antialiasing.RenderTexture and
 * then discards that texture's contents.
 */
using UnityEngine;

public class TextureRenderer : MonoBehaviour
{
    private Camera m_Camera;
    void Awake()
    {
        m_Camera = gameObject.GetComponent<Camera>();
        if (m_Camera == null)
        {
            Debug.LogError("TextureRenderer init fail! (no Camera)");
            // Disabling the component keeps OnRenderImage from running on an object without a
            // Camera.
            enabled = false;
            return;
        }
    }

    public bool stereoFirstPass = true;
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(Antialiasing.RenderTexture, destination);
        Antialiasing.RenderTexture.DiscardContents();
    }
}
