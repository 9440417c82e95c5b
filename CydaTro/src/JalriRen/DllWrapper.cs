/*
 * Declares static P/Invoke bindings to a native library. Every call passes integers by value and
 * byte arrays as raw pointers, and returns a UInt32. Most methods also write into a
 * caller-supplied returnData buffer. No state is kept on the managed side, and no call order is
 * enforced here.
 */
using System;
using System.Runtime.InteropServices;

namespace JalriRen
{
    /// <summary>
    /// Managed entry points into the native module library; each method binds to the export of the
    /// same name, so renaming a C# method is safe but changing EntryPoint is not.
    /// </summary>
    public static class DllWrapper
    {
        /// <summary>
        /// The library is found by the normal DLL search at the first call, so a missing file shows
        /// up as DllNotFoundException at that call, not when the class loads.
        /// </summary>
        private const string DllName = "MatrixComm.dll";

        /// <summary>
        /// No CallingConvention is given, so the default Winapi applies, which is stdcall on 32-bit
        /// Windows.
        /// </summary>
        [DllImport(DllName, EntryPoint = "DeviceOpen")]
        public static extern UInt32 DeviceOpen();

        [DllImport(DllName, EntryPoint = "DeviceClose")]
        public static extern void DeviceClose();

        /// <summary>
        /// LPArray passes a pointer to the array's first element. A byte array is blittable, so it
        /// is pinned for the call and native writes land directly in returnData. No length goes
        /// with the pointer, so the caller alone decides the buffer size.
        /// </summary>
        [DllImport(DllName, EntryPoint = "CheckOnlineDevice")]
        public static extern UInt32 CheckOnlineDevice([MarshalAs(UnmanagedType.LPArray)] Byte[] returnData);

        [DllImport(DllName, EntryPoint = "SetDisplayRestart")]
        public static extern UInt32 SetDisplayRestart(UInt32 channels, [MarshalAs(UnmanagedType.LPArray)] Byte[] returnData);

        [DllImport(DllName, EntryPoint = "SetFanSpeed")]
        public static extern UInt32 SetFanSpeed(UInt32 channels, UInt32 percent0_100, [MarshalAs(UnmanagedType.LPArray)] Byte[] returnData);

        /// <summary>
        /// ledModes and returnData go across as two separate pointers, and neither length is
        /// passed.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetLedMode")]
        public static extern UInt32 SetLedMode(UInt32 channels, [MarshalAs(UnmanagedType.LPArray)] Byte[] ledModes, [MarshalAs(UnmanagedType.LPArray)] Byte[] returnData);

        /// <summary>
        /// uint is the same type as UInt32, so this signature matches the others.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetChannelInfo")]
        public static extern UInt32 GetChannelInfo(uint channelNumber, [MarshalAs(UnmanagedType.LPArray)] Byte[] returnData);

        [DllImport(DllName, EntryPoint = "SetFlowMode")]
        public static extern UInt32 SetFlowMode(uint mode, [MarshalAs(UnmanagedType.LPArray)] Byte[] returnData);

        /// <summary>
        /// pResource's length is not sent; byteSize is the only count the native code receives.
        /// </summary>
        [DllImport(DllName, EntryPoint = "DownloadResources")]
        public static extern UInt32 DownloadResources(UInt32 channels, UInt32 width, UInt32 high, [MarshalAs(UnmanagedType.LPArray)] Byte[] pResource, UInt32 byteSize);

        /// <summary>
        /// SetLastError is not set on any import, so Marshal.GetLastWin32Error carries nothing from
        /// these calls.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetErrorCode")]
        public static extern UInt32 GetErrorCode();

        [DllImport(DllName, EntryPoint = "SelectDevice")]
        public static extern UInt32 SelectDevice(UInt32 channels, [MarshalAs(UnmanagedType.LPArray)] Byte[] returnData);

        [DllImport(DllName, EntryPoint = "SetFanMode")]
        public static extern UInt32 SetFanMode(UInt32 mode, [MarshalAs(UnmanagedType.LPArray)] Byte[] returnData);

        [DllImport(DllName, EntryPoint = "SetDisplayInfo")]
        public static extern UInt32 SetDisplayInfo(uint channels, [MarshalAs(UnmanagedType.LPArray)] Byte[] info, [MarshalAs(UnmanagedType.LPArray)] Byte[] returnData);

        [DllImport(DllName, EntryPoint = "SetTimeTempInfo")]
        public static extern UInt32 SetTimeTempInfo([MarshalAs(UnmanagedType.LPArray)] Byte[] timeTempInfo, [MarshalAs(UnmanagedType.LPArray)] Byte[] returnData);

        [DllImport(DllName, EntryPoint = "GetDevices")]
        public static extern UInt32 GetDevices([MarshalAs(UnmanagedType.LPArray)] Byte[] returnData);

        /// <summary>
        /// As with DownloadResources, the buffer length reaches the native side only through
        /// byteSize.
        /// </summary>
        [DllImport(DllName, EntryPoint = "DirPlayOneFrame")]
        public static extern UInt32 DirPlayOneFrame(UInt32 index, [MarshalAs(UnmanagedType.LPArray)] Byte[] pBuff, UInt32 byteSize);
    }
}
