using System;
using System.Text;

namespace Obbera.Base
{
    /// <summary>
    /// Provides functionality to get shown filenames.
    /// </summary>
    public class LocalizedFilename
    {
        /// <summary>
        /// Gets a single part of a filename. The name will be detected using Windows information.
        /// It is not allowed to call this function directly only to Get()
        /// </summary>
        /// <param name="strFilename"></param>
        /// <returns>Already localised name of that part</returns>
        public static string GetOnePart(string strFilename)
        {
            string strRet = strFilename;
            int iBack = strFilename.LastIndexOf('\\');
            if (iBack > 0)
            {
                strRet = strFilename.Substring(iBack + 1);
            }
            if (strRet.EndsWith(":"))
            {
                return strRet;//ignore root volumes
            }
            try
            {
                Shell.IMalloc malloc = Shell.ShellFunctions.GetMalloc();
                IntPtr pPidl;
                uint flags;
                Shell.ShellApi.SHParseDisplayName(strFilename, IntPtr.Zero, out pPidl, 0, out flags);
                IntPtr pPidlChild;
                IntPtr pDummy = IntPtr.Zero;
                Shell.ShellApi.SHBindToParent(pPidl, Shell.ShellGUIDs.IID_IShellFolder, out pPidlChild, ref pDummy);
                var oType = Shell.ShellFunctions.GetShellFolderType();
                var oShell = System.Runtime.InteropServices.Marshal.GetTypedObjectForIUnknown(pPidlChild, oType);
                System.Runtime.InteropServices.Marshal.Release(pPidlChild);
                Shell.IShellFolder ifold = (Shell.IShellFolder)oShell;
                Shell.ShellApi.STRRET strr;
                ifold.GetDisplayNameOf(pDummy, 0, out strr);
                StringBuilder strName = new StringBuilder(256);
                Shell.ShellApi.StrRetToBuf(ref strr, pPidl, strName, (uint)strName.Capacity);
                strRet = strName.ToString();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(ifold);
                malloc.Free(pPidl);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(malloc);
            }
            catch
            {
            }
            return strRet;
        }
        /// <summary>
        /// Gets the visible filename as standard windows applications do.
        /// </summary>
        /// <param name="strFilename">any path and filename</param>
        /// <returns>Already localised name of that path</returns>
        /// <exception cref="ArgumentException">Filename not detectable</exception>
        public static string Get(string strFilename)
        {
            OSInfo osinfo = new OSInfo();
            if (int.Parse(osinfo.MajorVersion) < 6)
            {
                return strFilename; //probably localized already
            }
            int iPos = 0;
            string strVisible = string.Empty;
            bool bEnd = false;
            while (!bEnd)
            {
                string strPart;
                int iBack = strFilename.IndexOf('\\', iPos);
                if (iBack < 0)
                {
                    strPart = strFilename;
                    bEnd = true;
                }
                else
                {
                    strPart = strFilename.Substring(0, iBack);
                }
                string strNew = GetOnePart(strPart);
                if (strVisible.Length > 0)
                {
                    strVisible += "\\";
                }
                strVisible += strNew;
                iPos = iBack + 1;
            }
            return strVisible;
        }
    }
}
