/*
 * Builds a table that maps serial port names to display names, then looks up friendly names by
 * port number. On systems whose major version is below 5, the constructor fills m_fieldsPorts by
 * test-opening COM1 to COM32 through RS232.IsPortAvailable. Otherwise it calls EnumerateDevices
 * with rising indexes for two device classes, until a call returns false. Each EnumerateDevices
 * call builds a fresh SetupAPI device set, reads one device's name and its "PortName" registry
 * value, adds them to the table and frees the set again. GetFriendlyName only reads the table, so
 * it knows only the ports present when the object was built.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Obbera.Base.Communication
{
    public class SerialDeviceInfo
    {
#region Constants
        private const int DIGCF_PRESENT         = 0x00000002;
        private const int DIGCF_DEVICEINTERFACE = 0x00000010;
        private const int DICS_FLAG_GLOBAL = 0x00000001;
        private const int DIREG_DEV = 0x00000001;
        private const int KEY_READ = 0x20019;
        private const int MAX_DEV_LEN = 1000;
        private const int SPDRP_FRIENDLYNAME = 12;
        private const int SPDRP_DEVICEDESC = 0;
#endregion Constants

        /// <summary>
        /// Keyed by port name such as "COM3"; the value is the name shown for that port.
        /// </summary>
        private FieldList m_fieldsPorts;

        public SerialDeviceInfo()
	    {
            m_fieldsPorts = new FieldList();
            OSInfo osinfo = new OSInfo();
            if (Convert.ToInt32(osinfo.MajorVersion) < 5)
            {
                //before win2000
                for (int iFoundPort=1;iFoundPort<=32;iFoundPort++)
                {
                    if (RS232.IsPortAvailable(iFoundPort) == true)
                    {
                        // Probed ports get a spaced copy of the key as their name, so
                        // GetFriendlyName(4) returns "COM 4" here, because the "(COM4)" it strips
                        // is not present.
                        m_fieldsPorts.AddField("COM" + iFoundPort.ToString(), "COM " + iFoundPort.ToString());
                    }
                }
            }
            else
            {
                //for serial and modem port
                uint iIndex = 0;

                // Each pass adds the device at iIndex. The first false result ends this class,
                // whether it came from running past the last device or from a failed read.
                while (EnumerateDevices(iIndex, 0))
                {
                    iIndex++;
                }
                iIndex = 0;
                while (EnumerateDevices(iIndex, 1))
                {
                    iIndex++;
                }
            }
	    }
        /// <summary>
        /// Returns true only after adding one entry for the device at DeviceIndex. An iType other
        /// than 0 or 1 leaves the empty Guid in place.
        /// </summary>
        public bool EnumerateDevices( uint DeviceIndex ,int iType)
        {
            //search structure
            IntPtr result;
            SP_DEVINFO_DATA DeviceInfoData = new SP_DEVINFO_DATA();
            bool bRes;
            StringBuilder buffer = new StringBuilder(MAX_DEV_LEN);
            Guid InterfaceClassGuid = new Guid();
            switch (iType)
            {
                case 0:
                    //Get GUID with Com ports
                    InterfaceClassGuid = new Guid("86e0d1e0-8089-11d0-9ce4-08003e301f73");
                    break;
                case 1:
                    //Modems
                    InterfaceClassGuid = new Guid("4D36E978-E325-11CE-BFC1-08002BE10318");
                    break;
                default:
                    break;
            }
             result = SetupDiGetClassDevsA(ref InterfaceClassGuid, 0, IntPtr.Zero, (DIGCF_DEVICEINTERFACE | DIGCF_PRESENT));

            // Step 2 :
            // build a device information set for this GUID, handle err;
            if (result.ToInt64() == -1)
            {
                return false;
            }
            //Fill in structure size.
                DeviceInfoData.cbSize = (IntPtr.Size == 8) ? 32 : 28;
                DeviceInfoData.DevInst = 0;
                
                DeviceInfoData.ClassGuid = System.Guid.Empty;
                DeviceInfoData.Reserved = 0;

            // Step 3 : call SetupDiEnumDeviceInfo continuing until
            // ERROR_NO_MORE_ITEMS is returned.
                bRes = SetupDiEnumDeviceInfo(
                   result,
                   DeviceIndex,
                   DeviceInfoData);
                // The call fails once DeviceIndex is past the last device of the set, which ends
                // the caller's loop; the set is freed before returning.
                if (!bRes )
                {
                    SetupDiDestroyDeviceInfoList( result);
                    return false ;
                }

                buffer.Capacity = MAX_DEV_LEN;

            // Step 4 :
            // call SetupDiGetDeviceRegistryProperty for friendly name
                bRes = SetupDiGetDeviceRegistryPropertyA(result,
                        DeviceInfoData, SPDRP_FRIENDLYNAME, 0, buffer, MAX_DEV_LEN,(IntPtr) 0);

                // A device without a friendly name falls back to its description. If both reads
                // fail, enumeration of the whole class stops here, even if later devices exist.
                if (!bRes) 
                {
                   
                    //if friendly name read fails, try device description if any
                    bRes = SetupDiGetDeviceRegistryPropertyA(result,
                             DeviceInfoData, SPDRP_DEVICEDESC, 0, buffer, MAX_DEV_LEN,(IntPtr)0);
                    if (!bRes )
                    {
                        //else stop enumeration
                        SetupDiDestroyDeviceInfoList( result);
                        return false;
                    }
                }

            // Step 5 :
            // open registry key for device Parameter section
                IntPtr hKey = SetupDiOpenDevRegKey(result,
                         DeviceInfoData,
                         DICS_FLAG_GLOBAL,
                         0,
                         DIREG_DEV,
                         KEY_READ);

                uint dwType;
                uint dwRealLen = 64;
                
                StringBuilder rBuff = new StringBuilder(256);
                rBuff.Length = 256;
                RegQueryValueEx(hKey, "PortName", 0, out dwType, rBuff, out dwRealLen);
                
                // The key and the device set are released before the entry is added, so no handle
                // outlives this call on the success path.
                RegCloseKey(hKey);
                SetupDiDestroyDeviceInfoList(result);
                // The PortName value, for example "COM3", becomes the key so that
                // GetFriendlyName(3) finds it; the name read in step 4 becomes the value.
                m_fieldsPorts.AddField(rBuff.ToString(), buffer.ToString());
                return true;
        }
            
        public string GetFriendlyName(int uPort)
        {
            string strPort = "COM"+uPort.ToString();
            // Strips the port suffix from the stored name, e.g. "USB Serial Port (COM3)" for port
            // 3 becomes "USB Serial Port".
            return m_fieldsPorts.GetField(strPort).Replace("(" + strPort +")", String.Empty).Trim();
            
        }

        [DllImport("setupapi.dll")]
        static extern bool SetupDiClassGuidsFromNameA(
        string ClassN,
        ref Guid guids,      // address of receiving buffer
        UInt32 ClassNameSize, // size of @guids array
        ref UInt32 ReqSize       // address of receiving required size
        );

         [DllImport("setupapi.dll")] 
         static extern  IntPtr SetupDiGetClassDevsA( 
             ref Guid ClassGuid, 
             uint Enumerator, 
             IntPtr hwndParent, 
             uint Flags); 


         [DllImport("setupapi.dll")] 
         static extern IntPtr SetupDiOpenDevRegKey( 
             IntPtr DeviceInfoSet, 
             SP_DEVINFO_DATA DeviceInfoData, 
             uint Scope, 
             uint HwProfile, 
             uint KeyType, 
             uint samDesired
             ); 

         [DllImport("setupapi.dll")] 
         static extern bool SetupDiEnumDeviceInfo( 
             IntPtr DeviceInfoSet, 
             uint MemberIndex, 
             SP_DEVINFO_DATA DeviceInfoData 
             ); 

         [DllImport("setupapi.dll")] 
         static extern bool SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);


         [DllImport("setupapi.dll")] 
         static extern bool SetupDiGetDeviceRegistryPropertyA(
                                IntPtr DeviceInfoSet, 
                                SP_DEVINFO_DATA DeviceInfoData, 
                                uint Property, 
                                uint PropertyRegDataType, 
                                StringBuilder PropertyBuffer, 
                                uint PropertyBufferSize,
                                IntPtr RequiredSize 
                            ); 

         [DllImport("advapi32.dll", SetLastError = true)]
         static extern int RegQueryValueEx(
            IntPtr hKey,
            string lpValueName,
            int lpReserved,
            out uint lpType,
            System.Text.StringBuilder RegBuffer,
            out uint lpcbData);

            [DllImport("advapi32.dll", SetLastError = true)]
            static extern int RegCloseKey(
            IntPtr hKey);


         /// <summary>
         /// Declared as a class so each P/Invoke call passes it by reference, because the native
         /// functions take a pointer to this struct.
         /// </summary>
         [StructLayout(LayoutKind.Sequential)]
         private class SP_DEVINFO_DATA 
         { 
             public int cbSize;
             public Guid ClassGuid;
             public int DevInst; 
             public ulong Reserved; 
         } 
    }
}
