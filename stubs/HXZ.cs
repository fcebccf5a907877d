// Stand-in for the HXZ toast helper: prints each toast as a device line.
using UnityEngine;

public static class HXZ
{
    public static void MakeToast(string text, int duration)
    {
        PlayerLoop.Device("Toast: " + text + " (duration " + duration + ")");
    }
}
