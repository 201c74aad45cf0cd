/*
 * Extension methods that move calibration data between the driver record _WTCALINFO and
 * IT480AdjustmentData, and compare driver settings records member by member. Dates are split into
 * separate day, month and year fields on write and rebuilt on read. SetData writes adjustment
 * points converted from data.Unit into wIsoUnit and records data.Unit as wCalUnit. Each IsEqual
 * returns false at the first differing member.
 */
using System;
using wrapmmgr;

namespace ElnoRex.Vellevia
{
	public static class T480DriverExtensions
    {

        #region _WTCALINFO_EXTENSION

        public static void SetExpiryDate(this _WTCALINFO calInfo, DateTime expDate)
        {
            calInfo.byExpiryDay = (byte)expDate.Day;
            calInfo.byExpiryMonth = (byte)expDate.Month;
            calInfo.wExpiryYear = (UInt16)expDate.Year;
        }

        /// <summary>
        /// Returns DateTime.MinValue when the stored fields do not form a valid date, such as month
        /// 0, because the constructor's exception is swallowed. GetCalDate works the same way.
        /// </summary>
        public static DateTime GetExpiryDate(this _WTCALINFO calInfo)
        {
            var date = DateTime.MinValue;

            try
            {
                date = new DateTime(calInfo.wExpiryYear, calInfo.byExpiryMonth, calInfo.byExpiryDay);
            }
            catch
            { 
            }
            return date;
        }

        public static void SetCalDate(this _WTCALINFO calInfo, DateTime calDate)
        {
            calInfo.byCalDay = (byte)calDate.Day;
            calInfo.byCalMonth = (byte)calDate.Month;
            calInfo.wCalYear = (UInt16)calDate.Year;
        }

        public static DateTime GetCalDate(this _WTCALINFO calInfo)
        {
            var date = DateTime.MinValue;

            try
            {
                date = new DateTime(calInfo.wCalYear, calInfo.byCalMonth, calInfo.byCalDay);
            }
            catch
            {
            }
            return date;
        }

        /// <summary>
        /// When UseAdjustmentData is false, data.UsedPoints is also reset to 0, so the caller's
        /// object changes and the loop writes no points. Otherwise the first UsedPoints entries are
        /// written, and AdjustmentValues must hold at least that many. In an unchecked context the
        /// byte cast keeps only the low 8 bits, so 256 is stored as 0.
        /// </summary>
        public static void SetData(this _WTCALINFO calInfo, ElnoRex.Interfaces.IT480AdjustmentData data)
        {
            calInfo.szCalNumber = data.CertificateNumber;
            calInfo.SetExpiryDate(data.ValidUntil);
            calInfo.SetCalDate(data.IssueDate);

            if (data.UseAdjustmentData)
            {
                calInfo.byUsedPoints = (byte)data.UsedPoints;
            }
            else
            {
                calInfo.byUsedPoints = 0;
                data.UsedPoints = 0;
            }

            calInfo.dwPhysVal = data.PhysVal;
            calInfo.wCalUnit = (ushort)data.Unit;

            var soll = 0f;
            var ist = 0f;

            for (int i = 0; i < data.UsedPoints; i++)
            {
                soll = System.Convert.ToSingle(data.AdjustmentValues[i].Soll);
                // soll is both the input and the ref output, so the converted value replaces the
                // raw one before it is stored.
                wrapmmgr.WMmgr.ConvertValue((ushort)data.Unit, calInfo.wIsoUnit, soll, ref soll);

                ist = System.Convert.ToSingle(data.AdjustmentValues[i].Ist);
                wrapmmgr.WMmgr.ConvertValue((ushort)data.Unit, calInfo.wIsoUnit, ist, ref ist);

                calInfo.set_fTargetValues(i, soll);
                calInfo.set_fMeteredValues(i, ist);
            }
        }

        /// <summary>
        /// Two records are equal only when all eight compared members match.
        /// </summary>
        public static bool IsEqual(this _WPRINTSETTINGS s1, _WPRINTSETTINGS s2)
        {
            if (s1.bPrintAdjData != s2.bPrintAdjData ||
                s1.bPrintGraphics != s2.bPrintGraphics ||
                s1.bPrintMeasPlace != s2.bPrintMeasPlace ||
                s1.bPrintMeasPoint != s2.bPrintMeasPoint ||
                s1.bPrintParam != s2.bPrintParam ||
                s1.bPrintProbeCnfg != s2.bPrintProbeCnfg ||
                s1.bPrintScaling != s2.bPrintScaling ||
                s1.eszFreeText != s2.eszFreeText)
            {
                return false;
            }

            return true;
        }

        public static bool IsEqual(this _WEEPENERGYMANGER s1, _WEEPENERGYMANGER s2)
        {
            if (s1.bAutoOffFlag != s2.bAutoOffFlag ||
                s1.bBacklightFlag != s2.bBacklightFlag ||
                s1.byBrightness != s2.byBrightness ||
                s1.wAutoOff != s2.wAutoOff ||
                s1.wBacklightTime != s2.wBacklightTime )
            {
                return false;
            }

            return true;
        }

        public static bool IsEqual(this _WEEPDEVICEOWNER s1, _WEEPDEVICEOWNER s2)
        {
            if (s1.ucszCity != s2.ucszCity ||
                s1.ucszCompanyName != s2.ucszCompanyName ||
                s1.ucszContact != s2.ucszContact ||
                s1.ucszEmailAdr != s2.ucszEmailAdr ||
                s1.ucszFaxNumber != s2.ucszFaxNumber ||
                s1.ucszHomepage != s2.ucszHomepage ||
                s1.ucszMobileNumber != s2.ucszMobileNumber ||
                s1.ucszPostalCode != s2.ucszPostalCode ||
                s1.ucszStreet != s2.ucszStreet ||
                s1.ucszTelNumber != s2.ucszTelNumber)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Compares the header members and wAproval, but not the point count or the point values.
        /// Dates go through the getters, so two records with invalid dates both read as
        /// DateTime.MinValue and count as equal.
        /// </summary>
        public static bool IsEqual(this _WTCALINFO s1, _WTCALINFO s2)
        {
            if (s1.dwPhysVal    != s2.dwPhysVal    ||
                s1.GetCalDate() != s2.GetCalDate() ||
                s1.GetExpiryDate() != s2.GetExpiryDate() ||
                s1.szCalNumber  != s2.szCalNumber  ||
                s1.wCalUnit     != s2.wCalUnit     ||
                s1.wAproval     != s2.wAproval)
            {
                return false;
            } 

            return true;
        }

        /// <summary>
        /// Once the header and point count match, every one of the T480Probe.MaxPoints points is
        /// converted from wIsoUnit to wCalUnit and must lie within 0.01 of the data's value. This
        /// means s2.AdjustmentValues needs at least that many entries. Example: 20.004 against 20.0
        /// passes, while 20.02 against 20.0 returns false.
        /// </summary>
        public static bool IsEqual(this wrapmmgr._WTCALINFO s1, ElnoRex.Interfaces.IT480AdjustmentData s2)
        {
            if (s1.dwPhysVal != s2.PhysVal ||
                s1.GetCalDate() != s2.IssueDate ||
                s1.GetExpiryDate() != s2.ValidUntil ||
                s1.szCalNumber != s2.CertificateNumber ||
                s1.wCalUnit != (ushort)s2.Unit ||
                s1.byUsedPoints != s2.UsedPoints)
            {
                return false;
            }

            var soll = 0f;
            var ist = 0f;

            for (int i = 0; i < T480Probe.MaxPoints; i++)
            {
                wrapmmgr.WMmgr.ConvertValue(s1.wIsoUnit, s1.wCalUnit, s1.get_fTargetValues(i), ref soll);
                wrapmmgr.WMmgr.ConvertValue(s1.wIsoUnit, s1.wCalUnit, s1.get_fMeteredValues(i), ref ist);

                if(Math.Abs(soll - s2.AdjustmentValues[i].Soll) >= 0.01)
                    return false;
                if (Math.Abs(ist - s2.AdjustmentValues[i].Ist) >= 0.01)
                    return false;
            }

            return true;
        }
        #endregion
    }
}
