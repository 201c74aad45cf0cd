/*
 * Copies a struct's marshaled layout to and from a byte array through a temporary unmanaged buffer
 * that is freed even when marshaling throws.
 */
using System;
using System.Runtime.InteropServices;
namespace Obbera.Base
{
    /// <summary>
    /// Summary description for CommonConvertion.
    /// </summary>
    public class CommonConvertion
    {
        public static byte[] StructureToByteArray(object obj)
        {
            int len = Marshal.SizeOf(obj);

            byte[] arr = new byte[len];

            IntPtr ptr = Marshal.AllocHGlobal(len);

            try
            {
                Marshal.StructureToPtr(obj, ptr, false);

                Marshal.Copy(ptr, arr, 0, len);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }

            return arr;
        }

        /// <summary>
        /// obj supplies the type and size and is replaced with a new boxed instance read from
        /// Marshal.SizeOf(obj) bytes at startIndex; too few bytes makes Marshal.Copy throw.
        /// </summary>
        public static void  ByteArrayToStructure(byte[] bytearray, int startIndex, ref object obj)
        {
            int len = Marshal.SizeOf(obj);

            IntPtr i = Marshal.AllocHGlobal(len);

            try
            {
                Marshal.Copy (bytearray, startIndex, i, len);

                obj = Marshal.PtrToStructure(i, obj.GetType());
            }
            finally
            {
                Marshal.FreeHGlobal(i);
            }
        }
    }
}
