/*
 * Declares the COM interfaces and the shell32/shlwapi entry points needed to work with shell item
 * ID lists. SHParseDisplayName turns a path into an ID list, SHBindToParent gives its parent
 * IShellFolder and last item, GetDisplayNameOf fills a STRRET, and StrRetToBuf turns that into
 * text. ID lists handed out by the shell are released with the IMalloc from GetMalloc.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Obbera.Base.Shell
{
    /// <summary>
    /// The methods are declared in the native vtable order after IUnknown, so reordering or
    /// removing one would send calls to the wrong slot. PreserveSig returns the raw values instead
    /// of translating an HRESULT.
    /// </summary>
    [ComImport, Guid("00000002-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMalloc
    {
        [PreserveSig] IntPtr Alloc(uint cb);
        [PreserveSig] IntPtr Realloc(IntPtr pv, uint cb);
        [PreserveSig] void Free(IntPtr pv);
        [PreserveSig] uint GetSize(IntPtr pv);
        [PreserveSig] short DidAlloc(IntPtr pv);
        [PreserveSig] void HeapMinimize();
    }

    /// <summary>
    /// The same vtable order rule applies here. The methods without PreserveSig throw a
    /// COMException when the call returns a failing HRESULT.
    /// </summary>
    [ComImport, Guid("000214E6-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShellFolder
    {
        void ParseDisplayName(IntPtr hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName, ref uint pchEaten, out IntPtr ppidl, ref uint pdwAttributes);
        void EnumObjects(IntPtr hwnd, uint grfFlags, out IntPtr ppenumIDList);
        void BindToObject(IntPtr pidl, IntPtr pbc, ref Guid riid, out IntPtr ppv);
        void BindToStorage(IntPtr pidl, IntPtr pbc, ref Guid riid, out IntPtr ppv);
        /// <summary>
        /// Kept as a raw int because the comparison result is carried in the returned HRESULT
        /// rather than reported as an error.
        /// </summary>
        [PreserveSig] int CompareIDs(IntPtr lParam, IntPtr pidl1, IntPtr pidl2);
        void CreateViewObject(IntPtr hwndOwner, ref Guid riid, out IntPtr ppv);
        void GetAttributesOf(uint cidl, IntPtr apidl, ref uint rgfInOut);
        void GetUIObjectOf(IntPtr hwndOwner, uint cidl, IntPtr apidl, ref Guid riid, IntPtr rgfReserved, out IntPtr ppv);
        void GetDisplayNameOf(IntPtr pidl, uint uFlags, out ShellApi.STRRET pName);
        void SetNameOf(IntPtr hwnd, IntPtr pidl, [MarshalAs(UnmanagedType.LPWStr)] string pszName, uint uFlags, out IntPtr ppidlOut);
    }

    public static class ShellGUIDs
    {
        /// <summary>
        /// Same GUID as the IShellFolder ComImport attribute, for calls that take the interface ID
        /// as a value, such as SHBindToParent.
        /// </summary>
        public static readonly Guid IID_IShellFolder = new Guid("000214E6-0000-0000-C000-000000000046");
    }

    public static class ShellApi
    {
        /// <summary>
        /// STRRET: a type and a union of a string pointer, an offset or a 260-byte buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct STRRET
        {
            public uint uType;
            public IntPtr pOleStr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] cStr;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern int SHParseDisplayName(string pszName, IntPtr pbc, out IntPtr ppidl, uint sfgaoIn, out uint psfgaoOut);

        /// <summary>
        /// LPStruct passes the Guid by pointer as the native riid. ppidlLast receives a pointer
        /// into pidl, not a separately allocated list.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern int SHBindToParent(IntPtr pidl, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv, ref IntPtr ppidlLast);

        [DllImport("shell32.dll")]
        public static extern int SHGetMalloc(out IMalloc ppMalloc);

        /// <summary>
        /// cchBuf is the buffer size in characters, so the StringBuilder must have at least that
        /// capacity.
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        public static extern int StrRetToBuf(ref STRRET pstr, IntPtr pidl, StringBuilder pszBuf, uint cchBuf);
    }

    public static class ShellFunctions
    {
        /// <summary>
        /// Returns the shell task allocator, the one used to free ID lists returned by
        /// SHParseDisplayName or SetNameOf.
        /// </summary>
        public static IMalloc GetMalloc()
        {
            IMalloc malloc;
            ShellApi.SHGetMalloc(out malloc);
            return malloc;
        }

        public static Type GetShellFolderType()
        {
            return typeof(IShellFolder);
        }
    }
}
