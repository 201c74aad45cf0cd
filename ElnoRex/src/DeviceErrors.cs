namespace ElnoRex
{
    /// <summary>
    /// Fehlerausprägung bei einer Kommunikation mit einem Gerät.
    /// </summary>
    public enum DeviceError
    {
        /// <summary>
        /// Kein Fehler
        /// </summary>
        None = 0,
        /// <summary>
        /// Nicht implementiert
        /// </summary>
        NotImplemented = 1,
        /// <summary>
        /// COM Port existiert aufgrund von fehlender Hardware nicht
        /// </summary>
        PortNotAvailable = 2,
        /// <summary>
        /// COM Port ist bereits in Gebrauch
        /// </summary>
        PortInUse = 3,
        /// <summary>
        /// Gerät ist ausgeschaltet
        /// </summary>
        PowerOff = 4,
        /// <summary>
        /// Keine Antwort von Gerät
        /// </summary>
        NoConnection = 5,
        /// <summary>
        /// Gerät wird gerade genullt
        /// </summary>
        Zeroing = 6,
        /// <summary>
        /// Unerwartete Antwort von Gerät
        /// </summary>
        InvalidResponse = 7,
        /// <summary>
        /// Letzter Befehl an Gerät gescheitert, Fehler auf dem Gerät
        /// </summary>
        CommandFailed = 8,
        /// <summary>
        /// Konfigurationsversuch mit falschem Gerät
        /// </summary>
        OtherObberaDevice = 9,
        /// <summary>
        /// Gerät muss sich im Standby-Modus befinden
        /// </summary>
        ProgramRunning = 10,
        /// <summary>
        /// mindestens ein Messwert ließ sich nicht auslesen
        /// </summary>
        ValuesNotPlausible = 11,
        /// <summary>
        /// Erstellung eines Datums oder einer Uhrzeit gescheitert: Eingabewerte außerhalb einer gültigen Grenze
        /// </summary>
        InvalidDateTime = 12,
        /// <summary>
        /// Konfigurationsversuch eines Messgerätes mit gegen den Programmdeskriptor verstoßenden Parametern
        /// </summary>
        InvalidValue = 13,
        /// <summary>
        /// Gerät kann diese Fähigkeit nicht ausführen
        /// </summary>
        NotSupportedByDevice = 14,
        /// <summary>
        /// Gerät befindet sich in einem Ungültigen Zustand in Bezug auf die geplante Operation
        /// </summary>
        InvalidDeviceState = 15,
        /// <summary>
        /// Zu viele Ordner auf dem Gerät
        /// </summary>
        TooMuchFolders = 16,
        /// <summary>
        /// Zu viele Messstellen auf dem Gerät
        /// </summary>
        TooMuchLocations = 17,
        /// <summary>
        /// Die aktuelle Messstellennummer kann nicht entfernt werden bevor ein Wechsel erfolgt ist
        /// </summary>
        CannotRemoveActualMeasurePlace = 18,
        /// <summary>
        /// Die übergebene ID ist ungültig
        /// </summary>
        InvalidIdentifier = 19,
        /// <summary>
        /// Der Vorgang verlangt das verbundene 350-Messgerät im Controller-Modus
        /// </summary>
        Obbera350ControllerNotStarted = 20,
        /// <summary>
        /// Kältemittel nicht verfügbar
        /// </summary>
        RefrigerantNotAvailable = 21,
        /// <summary>
        /// Kraftstoff nicht verfügbar
        /// </summary>
        FuelNotAvailable = 22,
        /// <summary>
        /// Angewendeter Vorgang benötigt Darstellungsart, aber IsVirgin() gab true zurück
        /// </summary>
        IsVirgin = 23,
        /// <summary>
        /// Angegebene Identifier enthalten unzulässige Buchstaben für das Schreiben auf ein Messgerät o.Ä.
        /// </summary>
        InvalidCharactersInIdendifier = 24,
        /// <summary>
        /// Ein Transfer wurde durch den Benutzer abgebrochen
        /// </summary>
        TransferCancel = 25
    }

    /// <summary>
    /// Status des Instrumentes, z.B.: Überhitzung, Überdruck etc.
    /// </summary>
    public enum InstrumentErrorState
    {
        /// <summary>
        /// Das Instrument ist fehlerfrei.
        /// </summary>
        OK = 0,
        /// <summary>
        /// Hochdruckwarnung besteht.
        /// </summary>
        PressureWarning = 1,
        /// <summary>
        /// Hochdruckalarm besteht.
        /// </summary>
        PressureOverrange = 2,
        /// <summary>
        /// Warnung hinsichtlich des Kältemittelwechselabstands.
        /// </summary>
        PressureRefrigerantWarning = 3
    }
}
