using UnityEngine;

public static class UIUtil
{
    /// <summary>
    /// A world point as a position in the given UI rectangle, through the camera's screen.
    /// </summary>
    public static Vector2 WorldToUGUIPosition(RectTransform rect, Camera camera, Vector3 worldPos)
    {
        Vector2 screenPos = camera.WorldToScreenPoint(worldPos);
        Vector2 localPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, screenPos, camera, out localPos);
        return localPos;
    }
}
