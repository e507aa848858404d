/*
 * Two static helpers: one quits the application, the other swaps two RectTransforms' positions in
 * world or local space.
 */
using UnityEngine;

public static class ExtensionMethod
{
    public static void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Only the positions move; the ref parameters themselves are never reassigned.
    /// </summary>
    public static void SwapPosition(ref RectTransform a, ref RectTransform b, bool worldSpace)
    {
        if (worldSpace)
        {
            Vector3 position = a.position;
            a.position = b.position;
            b.position = position;
        }
        else
        {
            Vector3 position = a.localPosition;
            a.localPosition = b.localPosition;
            b.localPosition = position;
        }
    }
}
