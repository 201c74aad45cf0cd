/*
 * Collects the instruments attached to the machine into Analyzer entries. USBAnalyzers waits one
 * second and walks the present USB device interfaces through SetupAPI. It keeps interfaces whose
 * device path contains the vendor string and reads the product ID and serial number out of that
 * path. It then checks removable drives and disk interfaces, which only logs, and adds FTDI
 * devices from FTDIUSB and an optional demo entry from the configuration. The class also declares
 * Win32 file, serial-port, volume and storage calls, and AddSegger asks a vendor USB library for
 * device counts and serial numbers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Common.Logging;
using Obbera.Base;
using Obbera.Base.Communication;
using Obbera.DB;

namespace ElnoRex
{
    /// <summary>
    /// Provides methods to detect obbera instruments, that are connected via USB.
    /// </summary>
    public class USBDetector
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The device interface GUID for USB devices.
        /// </summary>
        private readonly Guid guidUSB = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");

        /// <summary>
        /// The GUID for the Disk class
        /// </summary>
        private readonly Guid guidDisk = new Guid("53f56307-b6bf-11d0-94f2-00a0c91efb8b");

        /// <summary>
        /// The configuration
        /// </summary>
        private readonly Config _config;

        /// <summary>
        /// Combined in SetupDiGetClassDevsA so that only devices present now are returned, listed
        /// by device interface class rather than by setup class.
        /// </summary>
        const int DIGCF_PRESENT = 0x0002;
        const int DIGCF_DEVICEINTERFACE = 0x0010;
        const int DICS_FLAG_GLOBAL = 0x00000001;
        const int DIREG_DEV = 0x00000001;
        const int KEY_READ = 0x20019; // KEY_NOTIFY + KEY_QUERY_VALUE + KEY_ENUMERATE_SUB_KEYS + READ_CONTROL
        const int MAX_DEV_LEN = 1000;
        const int SPDRP_FRIENDLYNAME = 12;
        const int SPDRP_DEVICEDESC = 0;

        /// <summary>
        /// This should be a sufficient buffer size to handle an (256 chars + 1) long string.
        /// </summary>
        private const int BUFFER_SIZE = 512;

        internal const UInt32 FILE_FLAG_OVERLAPPED = 0x40000000;
        private const UInt32 GENERIC_READ = 0x80000000;
        private const UInt32 GENERIC_WRITE = 0x40000000;
        internal const UInt32 MAXDWORD = 0xffffffff;

        /// <summary>
        /// Control code sent through DeviceIoControl in GetDeviceNumber; the driver's answer fills
        /// a STORAGE_DEVICE_NUMBER.
        /// </summary>
        private const Int32 IOCTL_STORAGE_GET_DEVICE_NUMBER = 0x002D1080;

        /// <summary>
        /// These values mirror what GetDriveType returns; DetectVolumeArrival acts only on
        /// Removable.
        /// </summary>
        internal enum DriveType : uint
        {
            Unknown = 0,
            Error = 1,
            Removable = 2,
            Fixed = 3,
            Remote = 4,
            CDROM = 5,
            RAMDisk = 6
        }

        [Flags]
        internal enum FileSystemFeature : uint
        {
            /// <summary>
            /// The file system supports case-sensitive file names.
            /// </summary>
            CaseSensitiveSearch = 0x00000001,
            /// <summary>
            /// The file system preserves the case of file names when it places a name on disk.
            /// </summary>
            CasePreservedNames = 0x00000002,
            /// <summary>
            /// The file system supports Unicode in file names as they appear on disk.
            /// </summary>
            UnicodeOnDisk = 0x00000004,
            /// <summary>
            /// The file system preserves and enforces access control lists (ACL).
            /// </summary>
            PersistentACLS = 0x00000008,
            /// <summary>
            /// The file system supports file-based compression.
            /// </summary>
            FileCompression = 0x00000010,
            /// <summary>
            /// The file system supports disk quotas.
            /// </summary>
            VolumeQuotas = 0x00000020,
            /// <summary>
            /// The file system supports sparse files.
            /// </summary>
            SupportsSparseFiles = 0x00000040,
            /// <summary>
            /// The file system supports re-parse points.
            /// </summary>
            SupportsReparsePoints = 0x00000080,
            /// <summary>
            /// The volume is compressed.
            /// </summary>
            /// <remarks>
            /// A file system driver mounts a compressed volume
            /// only if the volume supports compression and the driver recognizes the compression format.
            /// </remarks>
            VolumeIsCompressed = 0x00008000,
            /// <summary>
            /// The file system supports object identifiers.
            /// </summary>
            SupportsObjectIDs = 0x00010000,
            /// <summary>
            /// The file system supports the Encrypted File System (EFS).
            /// </summary>
            SupportsEncryption = 0x00020000,
            /// <summary>
            /// The file system supports named streams.
            /// </summary>
            NamedStreams = 0x00040000,
            /// <summary>
            /// The specified volume is a read-only volume.
            /// Not supported on Windows NT: Windows 2000, Windows NT 4.0, and Windows NT 3.5.
            /// </summary>
            ReadOnlyVolume = 0x00080000,
            /// <summary>
            /// The file system supports a single sequential write.
            /// </summary>
            SequentialWriteOnce = 0x00100000,
            /// <summary>
            /// The file system supports transactions.
            /// </summary>
            SupportsTransactions = 0x00200000
        }

        #region structures
        /// <summary>
        /// cbSize must hold Marshal.SizeOf of this layout before the structure is handed to
        /// SetupAPI, as GetObberaDevices does right after creating one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class SP_DEVINFO_DATA
        {
            public int cbSize;
            public Guid ClassGuid;
            public int DevInst;
            public ulong Reserved;
        }

        /// <summary>
        /// cbSize must equal the marshalled size of this structure before each enumeration call,
        /// which is why the loop builds a fresh instance every iteration.
        /// </summary>
        private struct SP_DEVICE_INTERFACE_DATA
        {
            public uint cbSize;
            public Guid InterfaceClassGuid;
            public uint Flags;
            public IntPtr Reserved;
        }

        /// <summary>
        /// Receives the device path inline, as a fixed buffer of BUFFER_SIZE characters. cbSize
        /// here describes only the fixed header, while the buffer size passed to the call
        /// separately covers the whole string.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SP_DEVICE_INTERFACE_DETAIL_DATA
        {
            public int cbSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUFFER_SIZE)]
            public string DevicePath;
        }

        /// <summary>
        /// Mirrors the Win32 overlapped structure field for field, so the order and widths must not
        /// change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct OVERLAPPED
        {
            internal UIntPtr Internal;
            internal UIntPtr InternalHigh;
            internal UInt32 Offset;
            internal UInt32 OffsetHigh;
            internal IntPtr hEvent;
        }

        /// <summary>
        /// Filled by the storage query. GetDeviceNumber packs DeviceType and DeviceNumber into one
        /// value and only logs PartitionNumber.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct STORAGE_DEVICE_NUMBER
        {
            public int DeviceType;
            public int DeviceNumber;
            public int PartitionNumber;
        }

        #endregion

        #region DLLImports
        /// <summary>
        /// Returns false once memberIndex passes the last interface of the class, and that false is
        /// what ends the enumeration loop in GetObberaDevices.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool SetupDiEnumDeviceInterfaces(
            IntPtr hDevInfo,
            IntPtr ptr,
            ref Guid interfaceClassGuid,
            uint memberIndex,
            ref SP_DEVICE_INTERFACE_DATA deviceInterfaceData
        );

        /// <summary>
        /// Called with a fixed-size detail buffer and no device info data, so only DevicePath is
        /// used from the result.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool SetupDiGetDeviceInterfaceDetail(
            IntPtr hDevInfo,
            ref SP_DEVICE_INTERFACE_DATA deviceInterfaceData,
            ref SP_DEVICE_INTERFACE_DETAIL_DATA deviceInterfaceDetailData,
            uint deviceInterfaceDetailDataSize,
            out uint requiredSize,
            IntPtr deviceInfoData
        );

        [DllImport("setupapi.dll")] private static extern Boolean SetupDiClassGuidsFromNameA([MarshalAs(UnmanagedType.LPStr)] String ClassN, ref Guid guids, UInt32 ClassNameSize, ref UInt32 ReqSize);
        [DllImport("setupapi.dll")] private static extern IntPtr SetupDiGetClassDevsA(ref Guid ClassGuid, UInt32 Enumerator, IntPtr hwndParent, UInt32 Flags);
        [DllImport("setupapi.dll")] private static extern IntPtr SetupDiOpenDevRegKey(IntPtr DeviceInfoSet, SP_DEVINFO_DATA DeviceInfoData, UInt32 Scope, UInt32 HwProfile, UInt32 KeyType, UInt32 samDesired);
        [DllImport("setupapi.dll")] private static extern Boolean SetupDiEnumDeviceInfo(IntPtr DeviceInfoSet, UInt32 MemberIndex, SP_DEVINFO_DATA DeviceInfoData);
        [DllImport("setupapi.dll")] private static extern Boolean SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);
        [DllImport("setupapi.dll")] private static extern Boolean SetupDiGetDeviceRegistryPropertyA(IntPtr DeviceInfoSet, SP_DEVINFO_DATA DeviceInfoData, UInt32 Property, UInt32 PropertyRegDataType, StringBuilder PropertyBuffer, UInt32 PropertyBufferSize, IntPtr RequiredSize);
        [DllImport("advapi32.dll", SetLastError = true)] private static extern Int32 RegQueryValueEx(IntPtr hKey, string lpValueName, Int32 lpReserved, out UInt32 lpType, StringBuilder RegBuffer, out UInt32 lpcbData);
        [DllImport("advapi32.dll", SetLastError = true)] private static extern Int32 RegCloseKey(IntPtr hKey);
        /// <summary>
        /// The handle comes back as an int; GetDeviceNumber treats any value at or below zero as
        /// failure.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern int CreateFile(string filename, UInt32 access, UInt32 sharemode, UInt32 security_attributes, UInt32 creation, UInt32 flags, UInt32 template);
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern bool CloseHandle(int handle);
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool WriteFile(int handle, Byte[] lpBuffer, UInt32 nNumberOfBytesToWrite, out UInt32 lpNumberOfBytesWritten, IntPtr lpOverlapped);
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool ReadFile(int handle, [Out] Byte[] lpBuffer, UInt32 nNumberOfBytesToRead, out UInt32 nNumberOfBytesRead, IntPtr lpOverlapped);
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern int GetLastError();
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern void OutputDebugString(string strOut);
        /// <summary>
        /// The five timeout fields in the order the native call expects them, since they are read
        /// by position.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)] internal struct CommTimeouts { public UInt32 ReadIntervalTimeout; public UInt32 ReadTotalTimeoutMultiplier; public UInt32 ReadTotalTimeoutConstant; public UInt32 WriteTotalTimeoutMultiplier; public UInt32 WriteTotalTimeoutConstant; }

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern Boolean SetCommTimeouts(Int32 handle, [In] ref CommTimeouts timeouts);

        /// <summary>
        /// Field order and widths follow the native DCB layout, and the individual flag bits are
        /// packed into PackedValues by init.
        /// </summary>
        internal struct DCB
        {
            internal int DCBlength;
            internal int BaudRate;
            internal int PackedValues;
            internal Int16 wReserved;
            internal Int16 XonLim;
            internal Int16 XoffLim;
            internal Byte ByteSize;
            internal Byte Parity;
            internal Byte StopBits;
            internal Byte XonChar;
            internal Byte XoffChar;
            internal Byte ErrorChar;
            internal Byte EofChar;
            internal Byte EvtChar;
            internal Int16 wReserved1;

            internal void init(Boolean parity, Boolean outCTS, Boolean outDSR, Int32 dtr, Boolean inDSR, Boolean txc, Boolean xOut, Boolean xIn, Int32 rts)
            {
                // 28 is the sum of the field sizes: three ints make 12, three shorts 6, eight
                // bytes 8 and the final short 2.
                this.DCBlength = 28; //sizeof(DCB)
                this.PackedValues = 0x00008001;
                // Each flag is a separate bit of PackedValues, so the flags can be combined:
                // parity and outCTS together add 0x0006 to the base value.
                if (parity) this.PackedValues |= 0x0002;
                if (outCTS) this.PackedValues |= 0x0004;
                if (outDSR) this.PackedValues |= 0x0008;
                // dtr and rts are masked to two bits and shifted into their fields: dtr 1 adds
                // 0x0010 and rts 2 adds 0x2000. Higher bits are dropped, so dtr 5 acts like 1.
                this.PackedValues |= ((dtr & 0x03) << 4);
                if (inDSR) this.PackedValues |= 0x0040;
                if (txc) this.PackedValues |= 0x0080;
                if (xOut) this.PackedValues |= 0x0100;
                if (xIn) this.PackedValues |= 0x0200;
                this.PackedValues |= ((rts & 0x03) << 12);
            }
        }

        [DllImport("kernel32.dll")]
        internal static extern Boolean GetCommState(Int32 handle, ref DCB lpDCB);

        [DllImport("kernel32.dll")]
        internal static extern Boolean SetCommState(Int32 handle, [In] ref DCB lpDCB);

        [DllImport("kernel32.dll")]
        internal static extern Boolean SetCommMask(Int32 handle, UInt32 dwEvtMask);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern Boolean WaitCommEvent(Int32 handle, IntPtr lpEvtMask, IntPtr lpOverlapped);

        [DllImport("kernel32.dll")]
        internal static extern DriveType GetDriveType([MarshalAs(UnmanagedType.LPStr)]string lpRootPathName);

        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern Boolean GetVolumeInformation(string RootPathName, StringBuilder VolumeNameBuffer, int VolumeNameSize, out UInt32 VolumeSerialNumber, out UInt32 MaximumComponentLength, out FileSystemFeature FileSystemFlags, StringBuilder FileSystemNameBuffer, int nFileSystemNameSize);

        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern Boolean DeviceIoControl(
            Int32 hDevice,           // handle to device of interest
            UInt32 dwIoControlCode,  // control code of operation to perform
            IntPtr InBuffer,         // pointer to buffer to supply input data
            Int32 nInBufferSize,     // size of input buffer
            IntPtr OutBuffer,        // pointer to buffer to receive output data
            Int32 nOutBufferSize,    // size of output buffer
            out Int32 pBytesReturned, // pointer to variable to receive output byte count
            IntPtr lpOverlapped //pointer to overlapped structure for asynchronous operation
            );

        /// <summary>
        /// Entry points of the vendor USB library; the library is loaded only when one of them is
        /// first called, and AddSegger absorbs any failure with its catch-all.
        /// </summary>
        [DllImport(@"obberaEmUSB.dll", CharSet = CharSet.Unicode)]
        private static extern Int32 TESTOEMUSB_GetNumberOfDevices(UInt16 usVendorID, ref UInt32 puDevices);

        [DllImport(@"obberaEmUSB.dll", CharSet = CharSet.Unicode)]
        private static extern Int32 TESTOEMUSB_GetSerialNumber(UInt32 uDeviceNumber, StringBuilder szSerialNumber, UInt32 dwMaxLength);

        #endregion
        #region public methods

        /// <summary>
        /// The configuration is only read for HasDemoInstrument.
        /// </summary>
        public USBDetector(Config config)
        {
            _config = config;
        }

        /// <summary>
        /// Because this is an iterator, nothing here runs until the caller starts enumerating.
        /// Every new enumeration repeats the wait and all scans, and the whole list is built before
        /// the first item is yielded.
        /// </summary>
        public IEnumerable<Analyzer> USBAnalyzers()
        {
            // The one-second wait blocks the enumerating thread every time the sequence is
            // enumerated.
            System.Threading.Thread.Sleep(1000);
            Log.Info("USBDetector::USBAnalyzers (search for all connected obbera analyzers)");
            var analyzers = new Analyzers();
            // With false, product IDs named in the exclusion switch are skipped in this pass; only
            // the remaining vendor devices found through the USB interface class are added here.
            // SetupAPI and the Win32 volume calls exist on Windows only.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                GetObberaDevices(guidUSB, analyzers, false);
                // Adds nothing to the list; it only logs drive and disk details, but a failed volume
                // query throws out of the whole enumeration.
                DetectVolumeArrival();
            }

            FTDIUSB ftdiUsB = new FTDIUSB();
            var lDevices = ftdiUsB.GetDevices();
            for (int i = 0; i < lDevices.Count; i++)
            {
                Log.Info("Obbera FTDI device, ProductID: " + lDevices[i].ProductID.ToString("X04") + " SN: " + lDevices[i].SerialNumber);
                // The FTDI product ID is cast straight to ProductID, so an ID with no matching
                // enum member still produces an entry.
                analyzers.Add(new Analyzer((ProductID)lDevices[i].ProductID, lDevices[i].SerialNumber));
            }

            // The demo entry is appended last, with a fixed serial number.
            if (_config.HasDemoInstrument)
                analyzers.Add(new Analyzer(ProductID.obsator, "12345678"));

            // The count is taken once, after every scan has finished filling the list.
            int numAnalyzers = analyzers.Count;
            for (int i = 0; i < numAnalyzers; i++)
            {
                yield return analyzers[i];
            }
        }

        #endregion

        #region private methods
        /// <summary>
        /// Returns 0 on any failure, which cannot be told apart from a device whose type and number
        /// are both 0. On success the type is shifted left by eight bits and ORed with the number:
        /// type 7 and number 2 give 0x0702.
        /// </summary>
        private uint GetDeviceNumber(string pszPath)
        {
            uint deviceNumber = 0;
            int DeviceHandle = CreateFile(pszPath, 0, 0, 0, 3, 0, 0);

            // Handles at or below zero count as failure, so the method logs and returns 0 without
            // calling DeviceIoControl.
            if (DeviceHandle > 0)
            {
                STORAGE_DEVICE_NUMBER devNumber;
                int hr = 0;
                int deviceNumberSize = Marshal.SizeOf(typeof(STORAGE_DEVICE_NUMBER));
                IntPtr deviceNumberPtr = Marshal.AllocHGlobal(deviceNumberSize);
                // The native buffer is freed and the handle closed on both the success and the
                // failure branch.
                if (DeviceIoControl(DeviceHandle, IOCTL_STORAGE_GET_DEVICE_NUMBER, IntPtr.Zero, 0, deviceNumberPtr, deviceNumberSize, out hr, IntPtr.Zero))
                {
                    // Marshal the native structure.
                    devNumber = (STORAGE_DEVICE_NUMBER)Marshal.PtrToStructure(deviceNumberPtr, typeof(STORAGE_DEVICE_NUMBER));
                    Marshal.FreeHGlobal(deviceNumberPtr);
                    Log.Info("SDN " + devNumber.PartitionNumber + " " + devNumber.DeviceNumber + " " + devNumber.DeviceType + " " + pszPath);
                    deviceNumber = (uint)((devNumber.DeviceType << 8) | devNumber.DeviceNumber);
                }
                else
                {
                    Log.Info("GetLastError " + GetLastError());
                    Marshal.FreeHGlobal(deviceNumberPtr);
                    CloseHandle(DeviceHandle);
                    return 0;
                }
                CloseHandle(DeviceHandle);
            }
            else
            {
                Log.Info("CreateFile failed");
                return 0;
            }
            return deviceNumber;
        }

        private void DetectVolumeArrival()
        {
            // Drive roots look like "E:\"; Substring(0, 2) below turns that into "E:", and
            // prefixing "\\.\" gives the device path.
            string[] logicalDrives = Directory.GetLogicalDrives();
            for (int i = 0; i < logicalDrives.Length; i++)
            {
                DriveType dt = GetDriveType(logicalDrives[i]);
                if (dt == DriveType.Removable)
                {
                    // intDriveType = 2 = Removable

                    StringBuilder VolumeNameBuffer = new StringBuilder(261);
                    StringBuilder FileSystemNameBuffer = new StringBuilder(261);
                    uint VolumeSerialNumber;
                    uint maximumComponentLength;
                    FileSystemFeature flags;
                    // A failed volume query throws a plain Exception, which propagates out of
                    // USBAnalyzers and ends the caller's enumeration.
                    if (GetVolumeInformation("c:\\", VolumeNameBuffer, VolumeNameBuffer.Capacity, out VolumeSerialNumber, out maximumComponentLength, out flags, FileSystemNameBuffer, FileSystemNameBuffer.Capacity) == false)
                    {
                        throw new Exception("GetVolumeInformation failed");
                    }
                    string VolumeName = VolumeNameBuffer.ToString();
                    string FileSystem = FileSystemNameBuffer.ToString();

                    // GetDeviceNumber logs the storage numbers it finds for this drive.
                    var dev = GetDeviceNumber("\\\\.\\" + logicalDrives[i].Substring(0, 2));
                }
            }

            // Passing null analyzers makes the disk-interface pass log only; the disk branch in
            // GetObberaDevices never adds entries.
            GetObberaDevices(guidDisk, null, false);
        }

        /// <summary>
        /// Every exception is swallowed, so a missing or failing library simply adds nothing.
        /// Device indices run from 0 to the reported count minus one, and a device whose serial
        /// query returns non-zero is skipped.
        /// </summary>
        private static void AddSegger(Analyzers analyzers, ProductID productID)
        {
            try
            {
                uint devices = 0;
                var err = TESTOEMUSB_GetNumberOfDevices((ushort)productID, ref devices);

                if (err == 0)
                {
                    for (uint i = 0; i < devices; i++)
                    {
                        var sernumber = new StringBuilder(256);
                        err = TESTOEMUSB_GetSerialNumber(i, sernumber, 256);
                        if (err == 0)
                        {
                            analyzers.Add(new Analyzer(productID, sernumber.ToString()));
                        }
                    }
                }
            }
            catch { }

        }

        private void GetObberaDevices(Guid guid, Analyzers analyzers, bool includeFTDIDevices)
        {
            string sPath = string.Empty;
            string vendor = "vid_128d";

            IntPtr hDevInfo = SetupDiGetClassDevsA(ref guid, 0, IntPtr.Zero, DIGCF_DEVICEINTERFACE | DIGCF_PRESENT);
            // An invalid handle comes back as -1, and then no interfaces are enumerated.
            if (hDevInfo.ToInt32() != -1)
            {
                bool success = true;
                uint i = 0;
                while (success)
                {
                    SP_DEVICE_INTERFACE_DATA deviceInterfaceData;
                    deviceInterfaceData = new SP_DEVICE_INTERFACE_DATA();
                    deviceInterfaceData.cbSize = (uint)Marshal.SizeOf(deviceInterfaceData);

                    success = SetupDiEnumDeviceInterfaces(hDevInfo, IntPtr.Zero, ref guid, i, ref deviceInterfaceData);
                    if (success)
                    {
                        SP_DEVINFO_DATA deviceInfoData = new SP_DEVINFO_DATA();
                        deviceInfoData.cbSize = Marshal.SizeOf(deviceInfoData);

                        SP_DEVICE_INTERFACE_DETAIL_DATA deviceInterfaceDetailData;
                        deviceInterfaceDetailData = new SP_DEVICE_INTERFACE_DETAIL_DATA();
                        // SetupAPI checks cbSize against the fixed part of the structure, a 4-byte
                        // size field plus one character, not against the buffer: that is 6 when
                        // characters are two bytes wide.
                        deviceInterfaceDetailData.cbSize = (4 + Marshal.SystemDefaultCharSize);

                        uint requiredSize = 0;
                        uint interfaceDetailDataSize = BUFFER_SIZE;
                        bool result = SetupDiGetDeviceInterfaceDetail(hDevInfo,
                                                                    ref deviceInterfaceData,
                                                                    ref deviceInterfaceDetailData,
                                                                    interfaceDetailDataSize,
                                                                    out requiredSize,
                                                                    IntPtr.Zero);
                        // Both sides are upper-cased, so the vendor match ignores case in the
                        // device path.
                        if (result && (deviceInterfaceDetailData.DevicePath.ToUpperInvariant().Contains(vendor.ToUpper())))
                        {
                            sPath = deviceInterfaceDetailData.DevicePath;
                            // Class GUIDs are compared by their string form; only the disk pass
                            // takes this branch.
                            if (guid.ToString() == guidDisk.ToString())
                            {
                                uint DeviceNumber = 0;
                                try
                                {
                                    DeviceNumber = GetDeviceNumber(sPath);
                                }
                                catch (Exception) { }

                                Log.Info("DevicePath: " + sPath);
                                Log.Info("DeviceNumber: " + DeviceNumber.ToString("X08"));
                            }
                            else
                            {
                                string[] strSplit = sPath.Split(new[] { '#' });
                                // Get serial number and DeviceDescription
                                if (strSplit.Length == 4)
                                {
                                    // test 175 and 177 are not selectable in DeviceOverview and should be ignored
                                    // also exclude all other ftdi devices (configurable)
                                    string strID = strSplit[1].Substring(strSplit[1].Length - 4);
                                    // A part 1 shorter than four characters, or a suffix that is
                                    // not hexadecimal, throws out of the scan.
                                    int iID = int.Parse(strID, NumberStyles.HexNumber);
                                    bool productIDExcluded = false;
                                    var productID = (ProductID)iID;
                                    // Listed IDs are marked excluded; any other value, including
                                    // one with no enum member, falls to default and is kept.
                                    switch (productID)
                                    {
                                        case ProductID.obbera175_177:
                                        case ProductID.obbera330_335:
                                        case ProductID.obbera435_635_735:
                                        case ProductID.obberaService:
                                        case ProductID.obbera580:
                                        case ProductID.obbera174:
                                        case ProductID.obbera556_560:
                                        case ProductID.obberaMUFUSBAdapter:
                                        case ProductID.obberaUSBSerialAdapter:
                                        case ProductID.obbera340:
                                        case ProductID.obbera174_2010:
                                        case ProductID.alneza:
                                        // not selectable in obbera view
                                        productIDExcluded = true;
                                            break;
                                        default:
                                            break;
                                    }
                                    if (includeFTDIDevices || !productIDExcluded) // no FTDI devices, they were already found using FTDIUSB.dll
                                    {
                                        string strSN = strSplit[2];
                                        if (strSN.Contains("&")) // hum obbera 335 legacy, serial number does not exist
                                            strSN = "0";
                                        Log.Info("USB found " + iID + " " + strSN);
                                        // With null analyzers the device is only logged.
                                        if (analyzers != null)
                                            analyzers.Add(new Analyzer((ProductID)iID, strSN));
                                    }
                                }
                            }
                        }
                    }
                    i++;
                }
            }
            // Runs after every pass, so the device information list is released once the loop
            // ends.
            SetupDiDestroyDeviceInfoList(hDevInfo);
        }

        #endregion
    }
}
