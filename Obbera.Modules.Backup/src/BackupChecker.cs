/*
 * Decides whether a scheduled full database backup is due and, if so, offers and runs it.
 * DialogCompleted calls CheckBackupType, which reads the machine's backup period and the last full
 * backup date from the database config and passes them to the daily, weekly or monthly check. When
 * a backup is due, the dialog is shown, and a cancelled dialog returns false. In full mode,
 * IDatabase.FullBackup runs under a wait cursor, and its success or failure is reported with
 * resource messages.
 */
using System;
using System.Resources;
using System.Windows.Input;
using System.Globalization;
using Obbera.DataAccess.Interfaces;

namespace Obbera.Modules.Backup
{
    public class BackupChecker
    {
        private IDatabase _database;
        private ResourceManager _rm;

        public BackupChecker(IDatabase db)
        {
            _database = db;
            _rm = new ResourceManager("Obbera.Modules.Backup.Obbera.Modules.Backup", GetType().Assembly);
        }

        /// <summary>
        /// Shows the backup dialog.
        /// </summary>
        /// <returns>True, if program can continue, false if program end should be requested.</returns>
        public bool DialogCompleted()
        {
            BackupType type = CheckBackupType();
            if (type == BackupType.None)
                return true;

            BackupDlgViewModel dlgVM = new BackupDlgViewModel();
            // During a smoke test the dialog is skipped, and because IsFullMode starts true, the
            // full backup runs without a prompt.
            if (!Obbera.Base.UglyGlobals.IsSmokeTestRunning)
            {
                dlgVM.ShowDialog();
                if (!dlgVM.DialogResult)
                    return false;
            }
            if (dlgVM.IsFullMode)
            {
                bool res = false;
                using (new OverrideCursor(Cursors.Wait))
                {
                    res = _database.FullBackup();
                }
                if (res)
                    ErrorBox.ShowInformation(_rm, 3010);
                else
                    ErrorBox.ShowError(_rm, 3020);
            }
            return true;
        }

        private BackupType CheckBackupType()
        {
            Obbera.DB.Config dbconfig = new Obbera.DB.Config(_database);
            int period = 0;
            // A non-numeric setting falls back to 0. Like any value other than 1 to 3, 0 means no
            // backup is due.
            if (!int.TryParse(dbconfig.getValueMachine("FullBackupPeriod", "0"), out period))
                period = 0;
            DateTime dateLast = dbconfig.LastFullBackup;
            DateTime dateToday = DateTime.Today;

            switch (period)
            {
                case 1:     // daily
                    if (CheckDaily(dateLast, dateToday))
                        return BackupType.Full;
                    break;
                case 2:     // weekly
                    if (CheckWeekly(dateLast, dateToday))
                        return BackupType.Full;
                    break;
                case 3:     // monthly
                    if (CheckMonthly(dateLast, dateToday))
                        return BackupType.Full;
                    break;
            }
            return BackupType.None;
        }

        private bool CheckDaily(DateTime dateLast, DateTime today)
        {
            // Any difference in calendar day counts as due, including a last date in the future.
            // For example, last backup Dec 31 and today Jan 1 give different DayOfYear values, so
            // the result is true.
            if (dateLast.DayOfYear != today.DayOfYear || dateLast.Year != today.Year)
                return true;
            return false;
        }

        private bool CheckWeekly(DateTime dateLast, DateTime today)
        {
            bool res = false;

            // Week numbers from different years cannot be compared. Instead, a gap of 7 or more
            // days, or a different culture week start, makes the backup due.
            if (dateLast.Year != today.Year)
                return (today - dateLast).TotalDays >= 7 || StartOfWeek(dateLast) != StartOfWeek(today);

            // Within one year, week numbers use the current culture's week rule and first day of
            // week.
            Calendar cl = CultureInfo.CurrentCulture.Calendar;
            int weekLast = cl.GetWeekOfYear(dateLast, CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule,
                                                    CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
            int weekToday = cl.GetWeekOfYear(today, CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule,
                                                    CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
            if (weekLast != weekToday)
                res = true;
            return res;
        }

        private static DateTime StartOfWeek(DateTime date)
        {
            DayOfWeek first = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            // Steps back to the week's first day. With Monday first, a Wednesday gives (3-1+7)%7=2
            // days back, and a Sunday gives (0-1+7)%7=6 days back.
            return date.Date.AddDays(-(((int)date.DayOfWeek - (int)first + 7) % 7));
        }

        private bool CheckMonthly(DateTime dateLast, DateTime today)
        {
            // A backup is due once the month or year differs from the last one.
            if (dateLast.Month != today.Month || dateLast.Year != today.Year)
                return true;
            return false;
        }
    }
}
