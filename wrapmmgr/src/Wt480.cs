/*
 * Represents a device rooted at a file-system path and exposes fixed length and count limits for
 * its data. The constructor stores the path once. The device property derives a sub-path from it
 * and hands that to a new Wt480dev on every read.
 */
namespace wrapmmgr
{
    public class Wt480
    {
        protected string m_sPath;

        public Wt480(string sPath)
        {
            this.m_sPath = sPath;
        }

        /// <summary>
        /// Appends "\system\device" with no separator check. "E:" gives "E:\system\device", while a
        /// path already ending in a backslash yields a doubled one. Each get returns a new
        /// Wt480dev, which is IDisposable, so the caller owns and disposes each instance.
        /// </summary>
        public Wt480dev device
        {
            get
            {
                string str = this.m_sPath;
                str = str + "\\system\\device";
                return new Wt480dev(str);
            }
        }

        /// <summary>
        /// The limits from here on are constants exposed as static properties.
        /// FileLongNameMaxLength (16) matches the cut WMmgr applies to long names.
        /// </summary>
        public static int MeasurePlaceMaxLength
        {
            get
            {
                return 20;
            }
        }

        public static int MeasurePlaceMinLength
        {
            get
            {
                return 1;
            }
        }

        public static int ContactMaxLength
        {
            get
            {
                return 20;
            }
        }

        public static int StreetMaxLength
        {
            get
            {
                return 20;
            }
        }

        public static int ZipCodeMaxLength
        {
            get
            {
                return 10;
            }
        }

        public static int CityMaxLength
        {
            get
            {
                return 20;
            }
        }

        public static int SmokePumpNrMaxLength
        {
            get
            {
                return 11;
            }
        }

        public static int ProgramNameMaxLength
        {
            get
            {
                return 13;
            }
        }

        public static int FileLongNameMaxLength
        {
            get
            {
                return 16;
            }
        }

        public static int FileLongNameMinLength
        {
            get
            {
                return 1;
            }
        }

        public static int MeasureProtocolMaxRows
        {
            get
            {
                return 25;
            }
        }

        public static int AliasNameMaxLength
        {
            get
            {
                return 8;
            }
        }

        public static int FolderStructureMaxDepth
        {
            get
            {
                return 10;
            }
        }

        public static int MinPasswordLength
        {
            get
            {
                return 4;
            }
        }
    }
}
