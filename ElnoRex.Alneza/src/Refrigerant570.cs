using System;
using Obbera.BusinessObjects.Instrument.Interfaces;

using System.Resources;
using ElnoRex.Interfaces;
using NValidate;

namespace ElnoRex.Alneza
{
    public class Refrigerant570 : Alneza
    {
        /// <summary>
        /// Read number of refrigerants from byte array.
        /// </summary>
        /// <param name="byLastRefId">Byte array with ID of last refrigerant read.</param>
        /// <returns>Count of refrigerants on this instrument. If error = -1</returns>
        public int ReadNumberOfValuesFromByteArray570(byte[] byLastRefId)
        {
            //if one parameter is null
            if (byLastRefId == null)
            {
                ThrowError(DeviceError.InternalDataNull);
            }

            //check length
            if (byLastRefId.Length != 6)
            {
                ThrowError(DeviceError.InternalDataNull);
            }

            // Bytes 4 and 5 hold the last refrigerant id, read in machine byte order
            // (little-endian on common .NET hosts).
            EEPID570 eeprefid570 = (EEPID570)BitConverter.ToUInt16(byLastRefId, 4);

            // The result is a 1-based count: a match at index i means i + 1 refrigerants. It stays
            // -1 when the id is not in the table.
            int pos = -1;
            for (int i = 0; i < _refrigerantsIDs570.Length; i++)
            {
                if (_refrigerantsIDs570[i] == eeprefid570)
                {
                    pos = i + 1;
                    break;
                }
            }

            return pos;           
        }

        /// <summary>
        /// Liefert die ActuallRefigerantID, aus den geladenen Kдltemittelliste.
        /// </summary>
        /// <param name="numberOfRefrigerants">Number of Refrigerants.</param>
        /// <returns>Id of actual refrigerant.</returns>
        public ushort GetCurrentRefrigerant570(int numberOfRefrigerants)
        {
            // The argument is not used. The current refrigerant is always the first id in the
            // table.
            return (ushort)((uint)_refrigerantsIDs570[0]); 
        }
                      
        /// <summary>
        /// Infos zum Schreiben in die Display - Reihenfolge der Kдltemittel vorbereiten.
        /// </summary>
        /// <param name="value">Byte - Array, der alle Informationen der Kдltemittel enthдlt).</param>
        /// <param name="numberOfRefrigerants">Aktuelle Anzahl der Kдltemittel, die auf dem Instrument gespeichert sind.</param>
        /// <param name="byInfo">Byte - Array mit Informationen, zum Schreiben ins Instrument</param>
        public void WriteRefrigerantsDisplayOrderToByteArray570(byte[] value,int numberOfRefrigerants, byte[] byInfo)
        {
            //elements
            //0,1 : Count of refrigerants
            //erster Kaeltemittelname
            //2,3 : Kaeltemittelid
            //4 - 13 : 2Byte Id+8Byte Name
            
            //*************************

            int i;

            // The whole buffer is cleared, so unused slots up to the allowed maximum stay zero.
            for (i = 0; i < byInfo.Length; i++)
            {
                byInfo[i] = 0;
            }

            //count of refrigerants
            byInfo[0] = (byte)numberOfRefrigerants;

            //all devicebound refrigerant must be sent. not only the visible ones but the non visible too.
            for (i = 0; i < numberOfRefrigerants - 1; i++)
            {
                // FIRST ID
                ushort us1 = (ushort)_refrigerantsIDs570[i];
                byInfo[2 + 10 * i] = (byte)(us1 & 0x00ff);
                byInfo[2 + 10 * i + 1] = (byte)((us1 & 0xff00) >> 8);

                // FIRST NAME
                for (int j = 0; j < 8; j++)
                {
                    // Entry k in value starts at 4 + 129 * k and its name is at the start of the
                    // entry. So entry i + 1 supplies slot i, and entry 0 is placed last.
                    byInfo[2 + 10 * i + 2 + j] = value[14 + j + 129 * (i + 1)];
                }
            }

            //correct the ? in 570 AND change the last Refnamechar inside
            //refnameposition in array
            for (int iref = 0; iref < 20; iref++)
            {
                // This changes the caller's array in place, before the name of entry 0 is copied
                // into the last slot below.
                if (value[4 + iref] == '?')
                {
                    value[4 + iref] = (byte)'-';
                }
            }

            // last ID
            ushort us2 = (ushort)_refrigerantsIDs570[numberOfRefrigerants - 1];
            // numberOfRefrigerants must be at least 1, otherwise the index is -1 and an exception
            // is thrown.
            byInfo[2 + 10 * (numberOfRefrigerants - 1)] = (byte)(us2 & 0x00ff);
            byInfo[2 + 10 * (numberOfRefrigerants - 1) + 1] = (byte)((us2 & 0xff00) >> 8);
            // last NAME
            for (int j = 0; j < 8; j++)
            {
                // (10 * (numberOfRefrigerants - 1) -> position of first refrigerant name
                byInfo[2 + 10 * (numberOfRefrigerants - 1) + 2 + j] = value[4 + j];
            }
        }

        /// <summary>
        /// Infos mit der Anzahl der Vorhandenen Kдltemitteln vorbereiten, zum Schreiben in der Datenbankfile.
        /// </summary>
        /// <param name="numberOfRefrigerants"> Aktuelle Anzahl der Kдltemittel, die auf dem Instrument gespeichert sind.</param>
        /// <param name="byNew">Byte - Array mit Informationen, zum Schreiben ins Instrument</param>
        public void WriteNumberOfValuesToByteArray(int numberOfRefrigerants, byte[] byNew)
        {
            ushort num;

            // Stores the id at position numberOfRefrigerants - 1 as two little-endian bytes. This
            // is the id of the last refrigerant, not the count.
            num = (ushort)((uint)_refrigerantsIDs570[numberOfRefrigerants - 1]);

            byNew[0] = (byte)(num & 0x00ff);
            byNew[1] = (byte)((num & 0xff00) >> 8);
        }

        /// <summary>
        /// Number of refrigerant
        /// </summary>
        public virtual int NumberOfRefrigerantsMemory
        {
            get
            {
                Device.Log.Info(m => m("Alneza::get_NumberOfRefrigerantsMemory " + Const570.MaxNumberRefrigerentsInstrument.ToString()));
                return Const570.MaxNumberRefrigerentsInstrument;
            }
        }

        /// <summary>
        /// Checks the list read from the device and returns how many refrigerants to use. It throws
        /// on a bad length or a zero count. Layout: a count (Int16), a record size (Int16), then
        /// count records of 129 bytes each.
        /// </summary>
        public int CheckRefrigerants(byte[] value)
        {
            // get number of entries 
            // and then calculate size of byte array
            // This is now very hardcoded, but otherwise we anyway would not know how many bytes to read
            if (value.Length < 4)
            {
                ThrowError(DeviceError.RefrigerantsIllegalLength);
            }

            int num = BitConverter.ToInt16(value, 0);
            int size = BitConverter.ToInt16(value, 2);

            if (size != Const570.SizeOneRefrigerantWithChecksum) //127 + 2
            {
                ThrowError(DeviceError.RefrigerantsIllegalLength);
            }

            // The length is checked against the count before that count is capped. For example, 42
            // records need 4 + 42 * 129 = 5422 bytes.
            if (value.Length != 4 + num * size)
            {
                ThrowError(DeviceError.RefrigerantsIllegalLength);
            }

            // The count is capped at NumberOfAllowedRefrigerants (42) even when the device sent
            // more records.
            if (num > NumberOfAllowedRefrigerants)
            {
                num = NumberOfAllowedRefrigerants;
            }

            if (num == 0)
            {
                ThrowError(DeviceError.RefrigerantsIllegalLength);
            }
            return num;
        }

        /// <summary>
        /// Write one refrigerant ID manager header.
        /// </summary>
        public byte[] WriteOneRefrigerantIdManagerHeader(byte[] value, int idIndex)
        {
            byte[] refrigerant = new byte[Const570.SizeOneRefrigerant];
            WriteOneRefrigerantToByteArray570(value, idIndex, refrigerant);

            for (int i = 0; i < Const570.MaxLengthLongname; i++)
            {
                // 0xFF in the name area means an unset byte, and it is written as 0.
                if (refrigerant[i] == 255)
                {
                    refrigerant[i] = 0;
                }
            }

            return IdManager.WriteIdManagerCRCHeader((ushort)(_refrigerantsIDs570[idIndex]), refrigerant);
        }

        /// <summary>
        /// Write display order manager header.
        /// </summary>
        public byte[] WriteDisplayOrderIdManagerHeader(byte[] value, int numberOfRefrigerants, int numberOfAllowedRefrigerant)
        {
            // Each slot is 10 bytes, plus 2 bytes for the count. With 51 slots that is 512 bytes.
            byte[] byDisplayOrder = new byte[2 + 10 * numberOfAllowedRefrigerant];
            WriteRefrigerantsDisplayOrderToByteArray570(value, numberOfRefrigerants, byDisplayOrder);

            // The count bytes (0 and 1) are skipped so that a count of 255 is not cleared.
            for (int i = 2; i < byDisplayOrder.Length; i++)
            {
                if (byDisplayOrder[i] == 255)
                {
                    byDisplayOrder[i] = 0;
                }
            }

            return IdManager.WriteIdManagerCRCHeader(0x6064, byDisplayOrder);
        }

        /// <summary>
        /// Write number of values manager header.
        /// </summary>
        public byte[] WriteNumberOfValuesIdManagerHeader(int numberOfRefrigerants)
        {
            byte[] NumberOfRef = new byte[2];
            WriteNumberOfValuesToByteArray(numberOfRefrigerants, NumberOfRef);

            return IdManager.WriteIdManagerCRCHeader(0x6097, NumberOfRef);
        }

        /// <summary>
        /// Write no refrigerant with manager header
        /// </summary>
        public byte[] WriteNoRefrigerantWithIdManagerHeader(byte[] value, int numberOfRefrigerants, float pressure)
        {
            byte[] no_refrigerant = new byte[Const570.SizeOneRefrigerant];

            // The pressure float takes bytes 20 to 23 of the 127-byte record. The rest of the
            // record is copied from entry 0 of value, with 0xFF bytes replaced by 0.
            byte[] press = IdManager.StructureToByteArray(pressure);

            for (int i = 0; i < Const570.SizeOneRefrigerant; i++)
            {

                //position of pressure in refrigerant structure
                if (i >= 20 && i < 24)
                    no_refrigerant[i] = press[i - 20];
                else
                {
                    if (value[4 + i] == 255)
                        no_refrigerant[i] = 0;
                    else
                        no_refrigerant[i] = value[4 + i];
                }
            }

            // The id is taken at index numberOfRefrigerants, so the id table needs at least one
            // more entry than the highest index passed in.
            return IdManager.WriteIdManagerCRCHeader((ushort)(_refrigerantsIDs570[numberOfRefrigerants]), no_refrigerant);
        }

        /// <summary>
        /// Write no refrigerant with manager header
        /// </summary>
        public byte[] WriteNoRefrigerantIdWithIdManagerHeader(int numberOfRefrigerants)
        {
            byte[] NumberOfRef = new byte[2];
            WriteNumberOfValuesToByteArray(numberOfRefrigerants, NumberOfRef);

            return IdManager.WriteIdManagerCRCHeader(0x6097, NumberOfRef);
        }

        /// <summary>
        /// Write current refrigerant with manager header
        /// </summary>
        public byte[] WriteCurrentRefrigerantIdWithIdManagerHeader(int numberOfRefrigerants)
        {
            ushort usRefrigerant = GetCurrentRefrigerant570(numberOfRefrigerants);
            // The first two bytes are always zero. Only the current id is filled in, in
            // little-endian order.
            byte [] array = new byte[4] { 0x00  // NumberOfRef low
                        , 0x00  // NumberOfRef high
                        , (byte)(usRefrigerant  & 0x00ff)
                        , (byte)((usRefrigerant & 0xff00) >> 8) };
            return IdManager.WriteIdManagerCRCHeader(0x6096, array);
        }

        /// <summary>
        /// Is ammonia allowed?
        /// </summary>
        public bool IsAmmoniakEnabled()
        {
            return IsAmmoniakAllowed();
        }

        /// <summary>
        /// Is H2O used?
        /// </summary>
        public bool IsH2OEnabled()
        {
            return IsH2OUsed();
        }

        /// <summary>
        /// NumberOfEnabledRefrigerants
        /// </summary>
        public int NoOfEnabledRefrigerants
        {
            get
            {
                Device.Log.Info(m => m("Alneza::NoOfEnabledRefrigerants " + Const570.MaxNumberRefrigerentsInstrument.ToString()));
                return Const570.MaxNumberRefrigerentsInstrument;
            }
        }

        /// <summary>
        /// Get/Set RefrigerantList
        /// </summary>
        public byte[] RefrigerantList
        {
            get
            {
                return Refrigerants;
            }
            set
            {
                Refrigerants = value;
            }
        }

    }
}
