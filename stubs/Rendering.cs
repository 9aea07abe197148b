// Stand-in for the engine's cameras and render textures (not the engine itself): nothing is drawn; a camera
// projects world points plainly, and each frame its behaviours get OnRenderImage(source, destination).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public float fieldOfView = 60;
        public int pixelWidth = 1920;
        public int pixelHeight = 1080;
        [NonSerialized] internal RenderTexture m_Frame;

        /// <summary>A perspective projection along the world z axis from the camera's position.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float scale = pixelHeight / 2f / Mathf.Tan(fieldOfView * Mathf.PI / 360f) / d.z;
            return new Vector3(pixelWidth / 2f + d.x * scale, pixelHeight / 2f + d.y * scale, d.z);
        }
    }

    public class RenderTexture : Object
    {
        public int width;
        public int height;
        public int depth;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public void DiscardContents()
        {
        }
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest)
        {
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>The rectangle is taken as the camera's whole screen with its pivot in the middle.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - new Vector2(cam.pixelWidth / 2f, cam.pixelHeight / 2f);
            return true;
        }
    }
}
