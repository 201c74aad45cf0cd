/*
 * Backs a dialog for editing the time of day of a DateTime while keeping its date. The constructor
 * creates the view, binds itself as its DataContext and splits the given value into hour, minute,
 * date and, in 12-hour cultures, an AM/PM designator. The view edits these through the notifying
 * properties, and GetNewDateTime joins them back into one value with seconds set to zero. The
 * 12-hour mode is chosen once, from the current culture at construction.
 */
using System;
using System.Globalization;
using System.Windows;

namespace Obbera.Modules.EasyClimateSpecialParameterLists 
{
    internal class ChangeTimeDlgViewModel : ObberaDialogBase
    {
        /// <summary>
        /// Hour as shown in the dialog: 0–23 in 24-hour mode, 1–12 in 12-hour mode.
        /// </summary>
        int _hour;
        /// <summary>
        /// Bounds the view reads through HourMin and HourMax; InitializeAmPm narrows them to 1–12.
        /// </summary>
        int _hourMin;
        int _hourMax; 

        string _amPm;
        int _minute;

        DateTime _date;

        bool _useAMPM;

        /// <summary>
        /// ChangetimeDlg ViewModel Constructor.
        /// </summary>
        public ChangeTimeDlgViewModel(DateTime dateTime, string title) : base(ResourceHandler.GetResourceManager())
        {            
            _view = new ChangeTimeDlg();
            _view.Title = title;
            _view.DataContext = this;

            _hour = dateTime.Hour;
            _hourMin = 0;
            _hourMax = 23;
            
            _minute = dateTime.Minute;
            _amPm = "";
            _date = dateTime.Date;
            _useAMPM = false;

            // A lowercase "h" in the short time pattern marks a 12-hour clock, and the culture
            // also needs an AM designator; otherwise the 0–23 defaults stay.
            if (CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator.Length > 0 &&
                CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("h"))
            {
                InitializeAmPm(dateTime.Hour);
            }
        }

        /// <summary>
        /// Returns the combined new DateTime.
        /// </summary>
        /// <returns></returns>
        public DateTime GetNewDateTime()
        {
            // Converts the shown 12-hour value back to 0–23, e.g. 3 with PM gives 15 and 12 with
            // AM gives 0; 12 with PM stays 12.
            int newHour = _hour;

            if(_useAMPM && _hour < 12 && _amPm.Contains(CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator))
            {
                newHour = _hour + 12;
            }

            if (_useAMPM && _hour == 12 && _amPm.Contains(CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator))
            {
                newHour = 0;
            }

            // Use 0 if value are not in range
            if (newHour < 0 || newHour > 23 || _minute < 0 || _minute > 59)
            {
                newHour = 0;
                _minute = 0;
            }

            // Only the date part of _date is used.
            return new DateTime(_date.Year, _date.Month, _date.Day, newHour, _minute, 0);            
        }

        /// <summary>
        /// Maps a 0–23 hour to the 12-hour display: 13 becomes 1 PM, 12 stays 12 PM, 0 becomes 12
        /// AM, 9 stays 9 AM.
        /// </summary>
        void InitializeAmPm(int hour)
        {
            _useAMPM = true;
            _hourMax = 12;
            _hourMin = 1;

            if (hour >= 12)
            {
                _hour = hour > 12 ? hour - 12 : hour;
                _amPm = CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator;
                return;
            }

            if (hour == 0)
                _hour = 12;
            
            _amPm = CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator;            
        }

        public int Hour
        {
            get { return _hour; }
            set
            {
                _hour = value;
                OnPropertyChanged("Hour");
            }
        }

        public int Minute
        {
            get { return _minute; }
            set
            {
                _minute = value;
                OnPropertyChanged("Minute");
            }
        }

        public int HourMin
        {
            get { return _hourMin; }
        }

        public int HourMax
        {
            get { return _hourMax; }
        }

        public string AmPm
        {
            get { return _amPm; }
            set
            {
                _amPm = value;
                OnPropertyChanged("AmPm");
            }
        }

        /// <summary>
        /// Only Year, Month and Day of this value reach GetNewDateTime.
        /// </summary>
        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                OnPropertyChanged("Date");
            }
        }
    }
}
