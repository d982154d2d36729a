using UnityEngine;

/// <summary>
/// Reads and sets a RectTransform's height through its sizeDelta, keeping the width.
/// </summary>
public static class RectTransformExtensions
{
    public static float GetHeight(this RectTransform rectTransform)
    {
        return rectTransform.sizeDelta.y;
    }

    public static void SetHeight(this RectTransform rectTransform, float height)
    {
        rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);
    }
}
