// The wrapper's own types for the AlienFX device library (LightFX.dll), laid out as its native calls take them.
using System.Runtime.InteropServices;

namespace AlienFXManagedWrapper
{
    /// <summary>LFX_RESULT: returned by every native call (an int).</summary>
    public enum LFX_Result
    {
        LFX_Success = 0,
        LFX_Failure = 1
    }

    /// <summary>Light location bit mask (an unsigned int); LFX_All covers every location.</summary>
    public enum LFX_Position : uint
    {
        LFX_All = 0x07FFFFFF
    }

    /// <summary>Device type, written by the native side as one unsigned char.</summary>
    public enum LFX_DeviceType : byte
    {
        LFX_DevType_Unknown = 0
    }

    /// <summary>LFX_COLOR: four bytes, red, green, blue, brightness.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LFX_ColorStruct
    {
        public byte red;
        public byte green;
        public byte blue;
        public byte brightness;
    }
}
