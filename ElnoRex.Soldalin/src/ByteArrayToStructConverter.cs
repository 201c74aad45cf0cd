/*
 * Copies a marshalable structure to and from raw bytes through a temporary unmanaged buffer, which
 * is freed in a finally block. The emissivity table entry calls both methods around its device
 * transfers.
 */
using System;
using System.Runtime.InteropServices;

namespace ElnoRex.Soldalin
{
    public class ByteArrayToStructConverter
    {
        public static byte[] StructureToByteArray(object obj)
        {
            int len = Marshal.SizeOf(obj);
            byte[] arr = new byte[len];
            IntPtr ptr = Marshal.AllocHGlobal(len);
            try
            {
                Marshal.StructureToPtr(obj, ptr, true);
                Marshal.Copy(ptr, arr, 0, len);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return arr;
        }

        /// <summary>
        /// obj supplies the size and the type, so it must be non-null. bytearray needs at least len
        /// bytes, and a new boxed struct replaces obj.
        /// </summary>
        public static void ByteArrayToStructure(byte[] bytearray, ref object obj)
        {
            int len = Marshal.SizeOf(obj);
            IntPtr ptr = Marshal.AllocHGlobal(len);
            try
            {
                Marshal.Copy(bytearray, 0, ptr, len);
                obj = Marshal.PtrToStructure(ptr, obj.GetType());
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }
    }
}
