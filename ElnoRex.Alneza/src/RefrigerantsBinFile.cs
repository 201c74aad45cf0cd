/*
 * Builds a fixed-size binary refrigerant file from a device refrigerant block. Export checks the
 * block through Refrigerant570, then writes header bytes and ID-manager records straight to a
 * FileStream, so the order of the helper calls is the file layout. The header holds a total size
 * chosen from the instrument type. The records are the no-refrigerant ID, the current ID, the
 * display order, the real definitions, placeholder slots and a type record, and the tail is padded
 * up to the size in the header.
 */
using System;
using System.IO;
using System.Resources;

namespace ElnoRex.Alneza
{
    /// <summary>
    /// Class to create bin file for refrigerants
    /// It's not an instrument driver class. Just utils.
    /// </summary>
    public class RefrigerantsBinFile
    {
        // hardcoded file size
        //checksum on SingleRefrigerant was introduced
        protected const short FileSizeWithChecksum = 8512;
        /// <summary>
        /// Used for types below 560; WriteFileSizeBytes compares against this constant to pick its
        /// first two header bytes.
        /// </summary>
        private const short FileSizeWithoutChecksum = 7552;

        public RefrigerantsBinFile()
        {
        }

        /// <summary>
        /// .BIN file save, if export is activated
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <param name="type">file type</param>
        /// <param name="refrigerant">refrigerant to save</param>
        /// <param name="value">actual refrigerant</param>
        /// <returns>success</returns>
        public bool Export(string fileName, int type, Refrigerant570 refrigerant, byte[] value)
        {
            // FileMode.Create empties any existing file before value is checked, so the file
            // exists even when CheckRefrigerants rejects the data.
            using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                // The count of records in value, capped at the allowed maximum; the helpers below
                // treat index count-1 as the boundary between definitions and placeholders.
                int numberOfRefrigerants = refrigerant.CheckRefrigerants(value);

                WriteFirstBytes(fileStream);

                short fileSize = FileSize(type);

                WriteFileSizeBytes(fileStream, fileSize);

                // No refrigerant id
                WriteNoRefrigerantIdWithIdManager(refrigerant, fileStream, numberOfRefrigerants);

                // current refrigerant id
               
                WriteCurrentRefrigerantID(refrigerant, fileStream, numberOfRefrigerants);

                // REFRIGERANT_DISPLAY_ORDER
                WriteDisplayOrder(refrigerant, value, fileStream, numberOfRefrigerants);
                                
                // Definitions cover indexes 0 to count-2 and placeholders start at count-1, so
                // together they fill every slot: with count 42 that is 41 plus 10, giving 51
                // records.
                WriteRefrigerantDefinitons(refrigerant, value, fileStream, numberOfRefrigerants);                       
                
                FillListWithNoRefrigerants(refrigerant, value, fileStream, numberOfRefrigerants);
              
                // Type
                WriteType(type, refrigerant, fileStream);

                // Rest is filled up with 0xFF
                FillListWithFF(fileStream, fileSize);            

                fileStream.Close();
            }
            return true;
        }

        /// <summary>
        /// Total size of the file for this type: the larger size (checksum on each refrigerant) from
        /// the 560 on.
        /// </summary>
        protected virtual short FileSize(int type)
        {
            // Example: type 570 gives 8512 bytes and type 550 gives 7552.
            return type >= 560 ? FileSizeWithChecksum : FileSizeWithoutChecksum;
        }

        private static void WriteType(int type, Alneza refrigerant, FileStream fileStream)
        {
            byte[] modiTypeStructure = IdManager.WriteIdManagerHeader(type);
            fileStream.Write(modiTypeStructure, 0, modiTypeStructure.Length);
        }

        private static void FillListWithNoRefrigerants(Refrigerant570 refrigerant, byte[] value, FileStream fileStream, int numberOfRefrigerants)
        {
            // Each placeholder copies the first refrigerant record from value, with 0xFF bytes set
            // to 0 and the pressure field set to 50, under the ID at index i; the loop runs up to
            // NumberOfRefrigerantsMemory minus one.
            for (int i = numberOfRefrigerants - 1; i < refrigerant.NumberOfRefrigerantsMemory; i++)
            {
                byte[] no_refrigerant = refrigerant.WriteNoRefrigerantWithIdManagerHeader(value, i, 50);
                fileStream.Write(no_refrigerant, 0, no_refrigerant.Length);
            }
        }

        private static void WriteRefrigerantDefinitons(Refrigerant570 refrigerant, byte[] value, FileStream fileStream, int numberOfRefrigerants)
        {
            for (int i = 0; i < numberOfRefrigerants - 1; i++)
            {
                byte[] modiRefrigerantStructure = refrigerant.WriteOneRefrigerantIdManagerHeader(value, i);
                fileStream.Write(modiRefrigerantStructure, 0, modiRefrigerantStructure.Length);
            }
        }

        private static void WriteDisplayOrder(Refrigerant570 refrigerant, byte[] value, FileStream fileStream, int numberOfRefrigerants)
        {
            // Passing NumberOfRefrigerantsMemory sizes the display-order payload to 2 + 10 * 51 =
            // 512 bytes, however many refrigerants are real.
            byte[] easyModiDisplayOrder = refrigerant.WriteDisplayOrderIdManagerHeader(value, numberOfRefrigerants, refrigerant.NumberOfRefrigerantsMemory);
            fileStream.Write(easyModiDisplayOrder, 0, easyModiDisplayOrder.Length);
        }

        /// <summary>
        /// Fillup with FF
        /// </summary>
        private static void FillListWithFF(FileStream fileStream, short absoluteFileSize)
        {
            // hardcoded file size
            int length = absoluteFileSize - (short)fileStream.Length;

            // length is what remains up to the size written in the header, so the finished file
            // ends at exactly that size when the earlier records fit within it.
            byte[] filler = new byte[length];
            for (int i = 0; i < length; i++)
            {
                filler[i] = 0xff;
            }

            // Bytes 0, 1, 4 and 5 of the padding are zero and all the others stay 0xFF.
            filler[0] = 0;
            filler[1] = 0;
            filler[4] = 0;
            filler[5] = 0;

            fileStream.Write(filler, 0, filler.Length);
        }

        private static void WriteCurrentRefrigerantID(Refrigerant570 refrigerant, FileStream fileStream, int numberOfRefrigerants)
        {
            // Tag 0x6096 payload: a zero count in its first two bytes, then the ID at index 0 of
            // the device ID table, little-endian.
            byte[] tmp = refrigerant.WriteCurrentRefrigerantIdWithIdManagerHeader(numberOfRefrigerants);
            fileStream.Write(tmp, 0, tmp.Length);
        }

        /// <summary>
        /// WriteNoRefrigerantIdWithIdManager
        /// </summary>
        private static void WriteNoRefrigerantIdWithIdManager(Refrigerant570 refrigerant, FileStream fileStream, int numberOfRefrigerants)
        {
            // A two-byte payload under tag 0x6097 that holds the ID at index count-1.
            byte[] noref = refrigerant.WriteNoRefrigerantIdWithIdManagerHeader(numberOfRefrigerants);
            fileStream.Write(noref, 0, noref.Length);
        }

        private static void WriteFirstBytes(FileStream fileStream)
        {


            // A fixed six-byte lead-in of five zero bytes followed by 0x38.
            byte[] modiFileStructure = new byte[6];
            for (int i = 0; i < 5; i++)
            {
                modiFileStructure[i] = 0x00;
            }

            modiFileStructure[5] = 0x38;

            fileStream.Write(modiFileStructure, 0, modiFileStructure.Length);
        }

        private static void WriteFileSizeBytes(FileStream fileStream, short fileSize)
        {
            byte[] tmp = new byte[12];
            for (int i = 0; i < 12; i++)
            {
                tmp[i] = 0x00;
            }

            // Any size other than 7552, including a value from an overriding FileSize, takes the
            // second pair of bytes.
            if (fileSize == FileSizeWithoutChecksum)
            {
                tmp[0] = 0x8e;
                tmp[1] = 0x1e;
            }
            else // fileSize with checksum
            {
                tmp[0] = 0x7b;
                tmp[1] = 0x27;
            }

            tmp[2] = 0x01;
            tmp[4] = 0x06;

            // The size is stored little-endian at bytes 6 and 7: 8512 is 0x2140, which gives 0x40
            // and then 0x21.
            byte high = (byte)((fileSize & 0xff00) >> 8);
            byte low = (byte)((fileSize & 0x00ff) >> 0);
            tmp[6] = low;
            tmp[7] = high;

            fileStream.Write(tmp, 0, tmp.Length);
        }
    }
}
