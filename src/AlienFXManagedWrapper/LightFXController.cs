/*
 * Exposes the native LightFX lighting library to managed code in two layers: one class declares
 * P/Invoke entry points into LightFX.dll, and a controller implementing ILightFXController
 * forwards most calls to them. The controller catches any exception thrown during a native call,
 * such as one for a missing DLL or entry point, and returns LFX_Failure instead, so failures reach
 * callers as LFX_Result values rather than exceptions. Methods with out parameters assign a
 * default first, so a failed call still leaves a defined value. No state is kept on the managed
 * side; indices pass straight through.
 */
#define UNITY
#define ALIENFX_1

using System.Text;
using System;
using System.Runtime.InteropServices;

namespace AlienFXManagedWrapper
{
    // maps the native LightFX functions
    public class AlienFXWrapperMap
    {
        /// <summary>
        /// Library name shared by every DllImport below; the runtime loads it lazily on the first
        /// call to an imported method, so a missing file only shows up then.
        /// </summary>
        public const string DLL_NAME = "LightFX.dll";

        public AlienFXWrapperMap()
        {
        }

        [DllImport(DLL_NAME, EntryPoint = "LFX_Initialize")]
        public static extern LFX_Result LFX_Initialize();

        [DllImport(DLL_NAME, EntryPoint = "LFX_Release")]
        public static extern LFX_Result LFX_Release();

        [DllImport(DLL_NAME, EntryPoint = "LFX_Reset")]
        public static extern LFX_Result LFX_Reset();

        [DllImport(DLL_NAME, EntryPoint = "LFX_Update")]
        public static extern LFX_Result LFX_Update();

        [DllImport(DLL_NAME, EntryPoint = "LFX_Light")]
        public static extern LFX_Result LFX_Light(LFX_Position locationMask, UInt32 lightCol);

        [DllImport(DLL_NAME, EntryPoint = "LFX_UpdateDefault")]
        public static extern LFX_Result LFX_UpdateDefault();

        /// <summary>
        /// The count comes back through the out parameter; the LFX_Result return only reports
        /// whether the call worked.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "LFX_GetNumDevices")]
        public static extern LFX_Result LFX_GetNumDevices(out UInt32 numDevices);

        /// <summary>
        /// devDesc is a caller-allocated buffer the native side writes the name into; devDescSize
        /// should not exceed the StringBuilder's capacity, or the native code may write past what
        /// the marshaller allocated.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "LFX_GetDeviceDescription")]
        public static extern LFX_Result LFX_GetDeviceDescription(UInt32 devIndex, StringBuilder devDesc, int devDescSize, out LFX_DeviceType devType);

        [DllImport(DLL_NAME, EntryPoint = "LFX_GetNumLights")]
        public static extern LFX_Result LFX_GetNumLights(UInt32 devIndex, out UInt32 numLights);

        [DllImport(DLL_NAME, EntryPoint = "LFX_GetLightDescription")]
        public static extern LFX_Result LFX_GetLightDescription(UInt32 devIndex, UInt32 lightIndex, StringBuilder lightDesc, int devDescSize);

        [DllImport(DLL_NAME, EntryPoint = "LFX_GetLightLocation")]
        public static extern LFX_Result LFX_GetLightLocation(UInt32 devIndex, UInt32 lightIndex, out LFX_Position lightLoc);

        /// <summary>
        /// The color struct goes by reference so the native side can fill it in; setting a color
        /// below uses the same marshalling.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "LFX_GetLightColor")]
        public static extern LFX_Result LFX_GetLightColor(UInt32 devIndex, UInt32 lightIndex, ref LFX_ColorStruct lightCol);

        [DllImport(DLL_NAME, EntryPoint = "LFX_SetLightColor")]
        public static extern LFX_Result LFX_SetLightColor(UInt32 devIndex, UInt32 lightIndex, ref LFX_ColorStruct lightCol);
    }

    // interacts with the wrapper map above to operate the lights based on parameters
    public class LightFXController: ILightFXController
    {
        public LightFXController()
        {
        }

        public LFX_Result LFX_Initialize()
        {
            try
            {
                // A DllNotFoundException or EntryPointNotFoundException raised here when
                // LightFX.dll is absent is caught below, so initializing on a machine without the
                // library just reports failure.
                return AlienFXWrapperMap.LFX_Initialize();
            }
            catch (Exception)
            {
                return LFX_Result.LFX_Failure;
            }
        }

        public LFX_Result LFX_Release()
        {
            try
            {
                return AlienFXWrapperMap.LFX_Release();
            }
            catch (Exception)
            {
                return LFX_Result.LFX_Failure;
            }
        }

        public LFX_Result LFX_Reset()
        {
            try
            {
                return AlienFXWrapperMap.LFX_Reset();
            }
            catch (Exception)
            {
                return LFX_Result.LFX_Failure;
            }
        }
      
        public LFX_Result LFX_Update()
        {
            try
            {
                return AlienFXWrapperMap.LFX_Update();
            }
            catch (Exception)
            {
                return LFX_Result.LFX_Failure;
            }
        }
      
        public LFX_Result LFX_Light(LFX_Position locationMask, UInt32 lightCol)
        {
            try
            {
                // lightCol is passed as one 32-bit value; how its channels are packed is left to
                // the native library.
                return AlienFXWrapperMap.LFX_Light(locationMask, lightCol);
            }
            catch (Exception)
            {
                return LFX_Result.LFX_Failure;
            }
        }
        
        public LFX_Result LFX_UpdateDefault()
        {
            try
            {
                return AlienFXWrapperMap.LFX_UpdateDefault();
            }
            catch (Exception)
            {
                return LFX_Result.LFX_Failure;
            }
        }
      
        public LFX_Result LFX_GetNumDevices(out UInt32 numDevices)
        {
            // An out parameter must be assigned on every path, including the catch; presetting 0
            // means a failed call reports no devices rather than an unassigned count.
            numDevices = 0;
            try
            {
                return AlienFXWrapperMap.LFX_GetNumDevices(out numDevices);
            }
            catch (Exception)
            {
                return LFX_Result.LFX_Failure;
            }
        }
      
        public LFX_Result LFX_GetDeviceDescription(UInt32 devIndex, StringBuilder devDesc, int devDescSize, out LFX_DeviceType devType)
        {
            // Preset so that if the native call throws, callers see an unknown device type along
            // with LFX_Failure.
            devType = LFX_DeviceType.LFX_DevType_Unknown;
            try
            {
                    return AlienFXWrapperMap.LFX_GetDeviceDescription(devIndex, devDesc, devDescSize, out devType);
            }
            catch (Exception)
            {
                return LFX_Result.LFX_Failure;
            }
        }
      
        public LFX_Result LFX_GetNumLights(UInt32 devIndex, out UInt32 numLights)
        {
            // As with the device count, a failure leaves numLights at 0, so a loop over the lights
            // runs zero times.
            numLights = 0;
            try
            {
                return AlienFXWrapperMap.LFX_GetNumLights(devIndex, out numLights);
            }
            catch (Exception)
            {
                return LFX_Result.LFX_Failure;
            }
        }
      
        /// <summary>
        /// lightDesc follows the same buffer rule as devDesc; the size argument, named devDescSize
        /// here too, gives this buffer's capacity.
        /// </summary>
        public LFX_Result LFX_GetLightDescription(UInt32 devIndex, UInt32 lightIndex, StringBuilder lightDesc, int devDescSize)
        {
            try
            {
                return AlienFXWrapperMap.LFX_GetLightDescription(devIndex, lightIndex, lightDesc, devDescSize);
            }
            catch (Exception)
            {
                return LFX_Result.LFX_Failure;
            }
        }
      
        public LFX_Result LFX_GetLightLocation(UInt32 devIndex, UInt32 lightIndex, out LFX_Position lightLoc)
        {
            lightLoc = LFX_Position.LFX_All;
            return LFX_Result.LFX_Failure;
        }
      
        /// <summary>
        /// lightCol is both input and output; if the call throws before reaching native code, it
        /// keeps the value the caller passed in.
        /// </summary>
        public LFX_Result LFX_GetLightColor(UInt32 devIndex, UInt32 lightIndex, ref LFX_ColorStruct lightCol)
        {
            try
            {
                return AlienFXWrapperMap.LFX_GetLightColor(devIndex, lightIndex, ref lightCol);
            }
            catch (Exception)
            {
                return LFX_Result.LFX_Failure;
            }
        }
      
        /// <summary>
        /// Indices are forwarded without range checks, so an out-of-range device or light index is
        /// reported only through the native result.
        /// </summary>
        public LFX_Result LFX_SetLightColor(UInt32 devIndex, UInt32 lightIndex, ref LFX_ColorStruct lightCol)
        {
            try
            {
                return AlienFXWrapperMap.LFX_SetLightColor(devIndex, lightIndex, ref lightCol);
            }
            catch (Exception)
            {
                return LFX_Result.LFX_Failure;
            }
        }
    }
}
