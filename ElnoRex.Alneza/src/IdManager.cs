// IdManager was missing. Its records are those of the refrigerant .bin file, in the shape that
// RefrigerantsBinFile.WriteFileSizeBytes writes by hand: [CRC lo, hi][id lo, hi][length lo, hi][data],
// the CRC being CRC-16/XMODEM (polynomial 0x1021, start 0) over id, length and data (its fixed bytes
// 8E 1E and 7B 27 are that CRC). The type record's id and data are not given by the code: it takes the
// instrument's manager id (Const570.InstrumentAlneza_2010_ManagerId) with the type as two bytes.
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
            byte[] record = new byte[6 + data.Length];
            record[2] = (byte)(id & 0x00ff);
            record[3] = (byte)((id & 0xff00) >> 8);
            record[4] = (byte)(data.Length & 0x00ff);
            record[5] = (byte)((data.Length & 0xff00) >> 8);
            Array.Copy(data, 0, record, 6, data.Length);

            ushort crc = 0;
            for (int i = 2; i < record.Length; i++)
            {
                crc ^= (ushort)(record[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            record[0] = (byte)(crc & 0x00ff);
            record[1] = (byte)((crc & 0xff00) >> 8);
            return record;
        }

        public static byte[] WriteIdManagerHeader(int type)
        {
            return WriteIdManagerCRCHeader(Const570.InstrumentAlneza_2010_ManagerId, new byte[] { (byte)(type & 0x00ff), (byte)((type & 0xff00) >> 8) });
        }
    }
}
