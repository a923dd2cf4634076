// Stand-in for the XR controllers: holds the button states that the host presses and releases.
using System.Collections.Generic;

namespace Meldator
{
    public enum RGXR_Device
    {
        LeftTouch,
        RightTouch
    }

    public enum RGXR_Bool
    {
        PrimaryButton
    }

    public static class MeldatorXR
    {
        private static readonly HashSet<(RGXR_Device, RGXR_Bool)> pressed = new HashSet<(RGXR_Device, RGXR_Bool)>();

        public static bool GetDeviceBool(RGXR_Device device, RGXR_Bool button)
        {
            return pressed.Contains((device, button));
        }

        public static void SetDeviceBool(RGXR_Device device, RGXR_Bool button, bool isPressed)
        {
            if (isPressed)
            {
                pressed.Add((device, button));
            }
            else
            {
                pressed.Remove((device, button));
            }
        }

        public static void ReleaseAll()
        {
            pressed.Clear();
        }
    }
}
