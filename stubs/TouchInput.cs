// Replacement for Unity Standard Assets' CrossPlatformInput and Hedgehog Team's EasyTouch / EasyTouch Controls: values and events the host sets or raises.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();

        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0;
        }

        public static bool GetButton(string name)
        {
            return buttons.Contains(name);
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static void SetButton(string name, bool pressed)
        {
            if (pressed)
                buttons.Add(name);
            else
                buttons.Remove(name);
        }
    }
}

public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string name)
    {
        float value;
        return axes.TryGetValue(name, out value) ? value : 0;
    }

    public static void SetAxis(string name, float value)
    {
        axes[name] = value;
    }
}

public class Gesture
{
    public float deltaPinch;
    public bool isOverGui;
    public GameObject pickedUIElement;
}

public static class EasyTouch
{
    public delegate void PinchHandler(Gesture gesture);

    public static event PinchHandler On_Pinch;

    /// <summary>
    /// Pinch events come only from this call; EasyTouch itself raises On_Pinch from the two-finger
    /// touches it detects, while this stub leaves that to the host.
    /// </summary>
    public static void RaisePinch(Gesture gesture)
    {
        if (On_Pinch != null)
            On_Pinch(gesture);
    }
}
