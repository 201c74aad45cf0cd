// IdManager was missing. Only StructureToByteArray is known (the common conversion); the layout of
// the "id manager" headers of the refrigerant .bin file is nowhere in the code, so those refuse.
using System;
using Obbera.Base;

namespace ElnoRex.Alneza
{
    internal static class IdManager
    {
        public static byte[] StructureToByteArray(object obj)
        {
            return CommonConvertion.StructureToByteArray(obj);
        }

        public static byte[] WriteIdManagerCRCHeader(ushort id, byte[] data)
        {
            throw new NotSupportedException("IdManager header format is not available");
        }

        public static byte[] WriteIdManagerHeader(int type)
        {
            throw new NotSupportedException("IdManager header format is not available");
        }
    }
}
