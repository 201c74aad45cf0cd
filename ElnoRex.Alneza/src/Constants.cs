using System;

namespace ElnoRex.Alneza
{
    #region Communication Specific Enums/Structs

    /// <summary>
    /// Operation codes for communication.
    /// </summary>
    internal enum OPCode570 : byte
    {
        /// <summary>
        /// Single-byte operation codes sent to the instrument; the values are part of the device
        /// protocol and must not be renumbered.
        /// </summary>
        GET_SERIALNUMBER = 0x40,
        GET_IDENT        = 0x42
    }

    /// <summary>
    /// Physical units.
    /// </summary>
    public enum PhysVal : uint
    {
        /// <summary>
        /// No explicit values, so the members count up from 0 in the order listed; inserting one in
        /// the middle shifts every value after it.
        /// </summary>
        Temperature,
        Pressure,
        Vacuum,
        Weight
    }

    /// <summary>
    /// Refrigerant Measurement state
    /// </summary>
    internal enum UIMode : byte
    {
        /// <summary>
        /// Values count up from 0 in the order listed and are stored as one byte in
        /// TMEMPROT.byUIMode, so the order must match the instrument.
        /// </summary>
        PressureTemperature,           // "p/T"
        DensityCheck,                  // "DensityCheck"
        PressureCompressor,            // "Compressor/p"
        CurrentCompressor,             // "Compressor/I"
        Vacuum,                        // "Vacuum/Utility"
        Efficiency,                    // "Efficiency"
        AutomaticDensityCheck,         // "AutoDensityCheck"
        Overrange,                     // "Overrange"
        Emptying,                      // "Emptying/Cleaning"
        Filling,                       // "Filling/balance"
        Slave,                         // "Loggings"
        DensityCheckFin                // "DensityCheck der Messung"
    }
    
    /// <summary>
    /// The sensor connectors of the instrument.
    /// </summary>
    internal enum Connector : byte
    {
        /// <summary>
        /// Numbered from 0 in declaration order; Virtual ends up as 14.
        /// </summary>
        PressureIntLow = 0,
        PressureIntHigh,
        MiniDINLow,
        MiniDINHigh,
        MinDIN3,
        InternalUBatt,
        PAbs,
        InternalVacuum,
        TemperatureADC,
        SemiI,
        ExternalPressure,
        COP,
        CoolingPower,
        HeatPower,
        Virtual
    }

    /// <summary>
    /// Memory ids used to read and write device memory settings.
    /// </summary>
    public enum EEPID570 : uint
    {
        UserSettingsMisc = 0x600D,
        HeatPumpFact     = 0x604A,
        PrinterSetting   = 0x604B,
        NoOfRefrigerants = 0x6097,
        SetRefrigerant   = 0x6096,
        InfoRefrigerant  = 0x6064,
        /// <summary>
        /// Refrigerant1 to Refrigerant49 run without gaps from 0x6065 to 0x6095. The next two
        /// continue at 0x6098, because 0x6096 and 0x6097 are already SetRefrigerant and
        /// NoOfRefrigerants, so the slot address cannot be worked out from the index past 49.
        /// </summary>
        Refrigerant1  = 0x6065,
        Refrigerant2  = 0x6066,
        Refrigerant3  = 0x6067,
        Refrigerant4  = 0x6068,
        Refrigerant5  = 0x6069,
        Refrigerant6  = 0x606A,
        Refrigerant7  = 0x606B,
        Refrigerant8  = 0x606C,
        Refrigerant9  = 0x606D,
        Refrigerant10 = 0x606E,
        Refrigerant11 = 0x606F,
        Refrigerant12 = 0x6070,
        Refrigerant13 = 0x6071,
        Refrigerant14 = 0x6072,
        Refrigerant15 = 0x6073,
        Refrigerant16 = 0x6074,
        Refrigerant17 = 0x6075,
        Refrigerant18 = 0x6076,
        Refrigerant19 = 0x6077,
        Refrigerant20 = 0x6078,
        Refrigerant21 = 0x6079,
        Refrigerant22 = 0x607A,
        Refrigerant23 = 0x607B,
        Refrigerant24 = 0x607C,
        Refrigerant25 = 0x607D,
        Refrigerant26 = 0x607E,
        Refrigerant27 = 0x607F,
        Refrigerant28 = 0x6080,
        Refrigerant29 = 0x6081,
        Refrigerant30 = 0x6082,
        Refrigerant31 = 0x6083,
        Refrigerant32 = 0x6084,
        Refrigerant33 = 0x6085,
        Refrigerant34 = 0x6086,
        Refrigerant35 = 0x6087,
        Refrigerant36 = 0x6088,
        Refrigerant37 = 0x6089,
        Refrigerant38 = 0x608A,
        Refrigerant39 = 0x608B,
        Refrigerant40 = 0x608C,
        Refrigerant41 = 0x608D,
        Refrigerant42 = 0x608E,
        Refrigerant43 = 0x608F,
        Refrigerant44 = 0x6090,
        Refrigerant45 = 0x6091,
        Refrigerant46 = 0x6092,
        Refrigerant47 = 0x6093,
        Refrigerant48 = 0x6094,
        Refrigerant49 = 0x6095,
        Refrigerant50 = 0x6098,
        Refrigerant51 = 0x6099,

    }

    public enum EEPOffset : uint
    {
        /// <summary>
        /// Offsets of the sections within device memory; EEP_USER and EEP_CONF are both 0x200 long
        /// (0x80 to 0x280 and 0x280 to 0x480).
        /// </summary>
        EEP_INFO = 0x00,
        EEP_USER = 0x80,
        EEP_CONF = 0x280,
        EEP_REF  = 0x480
    }
    #endregion

    /// <summary>
    /// Contains the available procedure ids for communication with instrument.
    /// </summary>
    /// <remarks>
    /// The "get Procedures" contain non-empty procedures. 
    /// The "set Procedures" are commands to the instrument.
    /// </remarks>
    public enum ProcID570 : ushort
    {
        /// <summary>
        /// The high bits of each id go with its kind: 0x40xx for reads, 0x80xx for writes, 0xA0xx
        /// for block reads and 0xC0xx for directory commands.
        /// </summary>
        GET_FIRMWARE_INFO = 0x4010,    /* Firwareinformationen abfragen */
        GET_FIRMWAREBUILD = 0x4012,    /* Buildinformation anzeigen     */
        GET_KEY_STATUS    = 0x4013,    /* 1 - Tasten tDickaturen        */
        GET_PRODUCTIONDATE= 0x4014,    /* String        */
        GET_PRESSUREMODE  = 0x4015,    /* p-Verstellung Start bzw. Stop */
        GET_PHYSVALUNIT   = 0x4016,    /* Holt die eingestellte Einheit */
        GET_PROBEFACTOR   = 0x4017,    /* Fester Bf-Wert                */
        GET_MEASUREMODE   = 0x4018,    /* Messprogrammvariante          */
        GET_SYSTEMCLOCK   = 0x4019,    /* Die akt. Systemzeit           */
        GET_VACUUMMODE    = 0x4023,    /* Unterdruckmodus und Adapter   */
        GET_ACT_REF       = 0x401a,    /* Aktuell eingestelltes Ref      */
        GET_ACT_REF_NUM   = 0x401b,    /* Aktuelle Refrigerantennummer   */
        GET_NUM_OF_REFS   = 0x401c,    /* Anzahl vorhandener Refrigerant */
        GET_PRINTTEXT     = 0x401d,    /* Ausgabestring f¸r Drucker      */
        GET_STRINGFROMIDS = 0x401e,    /* String via IDs		             */
        GET_UIMODE        = 0x401f,    /* Interner Modus der Kan‰le      */
        GET_OPERATION     = 0x4020,    /* Key_Mode, Key_Status, P-Mode   */
        GET_PRESSTATUS    = 0x4021,    /* p-Verstellung l‰uft            */
        GET_OUTCHANVALS   = 0x40A1,    /* Werte der Ausg‰nge holen       */
        GET_VIEWCHANVALS  = 0x40A2,    /* Werte der Messkan‰le holen     */

        GET_READ_EEP_ID   = 0xA0E8,

        SET_PRESSUREMODE  = 0x8053,    /* p-Verstellung setzen           */
        SET_PHYSVALUNIT   = 0x8054,    /* Setzt die Physikalische Einheit*/
        SET_PROBEFACTOR   = 0x8055,    /* Fester Bf-Wert                 */
        SET_MEASUREMODE   = 0x8056,    /* Setzt Messprogrammvariante     */
        SET_SYSTEMCLOCK   = 0x8057,    /* Setzt Systemzeit               */
        SET_ACT_REF_NUM   = 0x8058,    /* Schreibt Refrigerantennummer   */

        SET_SLAVEMODE     = 0x805A,    /* Umschaltung in Loggermodus     */
        SET_SYNC_SETTINGS = 0xC05B,    /* Synchronisationseinstellung    */
        SET_OPERATINGSTATE= 0x805C,    /* Normaler oder Slave-Modus      */
        SET_DENSITYCHECKMODE = 0x805E, /* Dichtecheck anhalten           */

        SET_WRITE_EEP_ID  = 0x80E7,

        GET_PROG_STATUS   = 0x4080,
        SET_PROG_ACTION   = 0x8081,
        /// <summary>
        /// Unlike the other ids these two have no high flag bits, 0x0082 and 0x0083.
        /// </summary>
        GET_PROG_CONFIG   = 0x0082,	// return file transport configuration
        SET_PROG_CONFIG   = 0x0083,	// set file transport configuration

        MEM_DIR_OPEN      = 0xC0C0,
        MEM_DIR_CLOSE     = 0xC0C1,
        MEM_DIR_REMOVE    = 0xC0C2,
        MEM_DIR_NEXT      = 0xC0C3,

        MEM_PROT_CREATE   = 0x80C4,
        MEM_PROT_DELETE   = 0xC0C5,

        MEM_GETPROT_HEADER= 0xA0C6,
        MEM_GETCHAN_HEADER= 0xA0C7,
        MEM_GETPROT_DATA  = 0xA0C9,
        MEM_GETACTIVEDESC = 0x40CA,
        MEM_SETACTIVEDESC = 0x80CB,
        MEM_GETBINARY     = 0xA0CC,

        MEM_DIR_MAKE	    = 0xC0CD,
        MEM_DIR_READ	    = 0xA0CE,

        MEM_DIR_WRITE	    = 0x80CF

    };

    internal enum ViewChannelID : uint 
	{
		Temp					= 0x0100,
		TempDewPoint			= 0x0109,
        TempDewPointVacuum      = 0x010B,
		TempBubblePoint			= 0x010E,
		TempSuperHeating		= 0x010F,
		TempSupercooling		= 0x0110,
		TempDifference			= 0x0117,

		/// <summary>
		/// Pressure and PresssureExtern share 0x0300, so a value of 0x0300 converts back to the
		/// first name only and the two cannot be told apart.
		/// </summary>
		Pressure				= 0x0300,
        PressureVC              = 0x0314,
		PresssureAbsolute		= 0x0303,
		PressureDifference		= 0x0302,
        PressureVacuum          = 0x0316,
        PresssureExtern         = 0x300,

		CurrentExtern			= 0x0700,
		
		TimeDensCheck			= 0x0C00,

        COP                     = 0x1F00,     // Coefficient of Performance
		CoolingPower			= 0x1919,
		HeatPower				= 0x191A,

		Mass					= 0x1700,
    };


    #region Anything to do with instrument memory interaction

   /// <summary>
   /// MemDir-Struktur enth leider lauter kanalrelevante
   /// Infos. Deshalb muss f¸r Konfigurationsdateien
   /// und Bilder eine eigene Struktur angelegt werden
   /// </summary>
   [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
   internal struct MEMDIR_FILE 
	{
		public UInt32 dwStart			;					// startadresse
		public UInt32 dwNum				;					// Anzahl Elemente
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 58)]
		public string szName ;          // Dateiname (lim. . 58 + 0 Byte)
	}

/***************MemDir-Structur**********************************/
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    internal struct MEMDIR_ELEMENT
    {
	    public byte   byAttrib					;		// Attributbyte
	    public UInt32 dwCreationTime			;       // Zeiteintrag (ObberaTime)
	    public UInt32 dwLastAccessTime			;       // Zeiteintrag (ObberaTime)
        public UInt32 dwWriteTime               ;       // Zeiteintrag (ObberaTime)
        public UInt32 dwFileSize                ;       // Filesize
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 13)]
		public string szFileName				;            // Filename mit Erweiterung ('.32 + 0 Byte)
	}


  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
  internal struct MEMDIR_REMOVE 
	{
		public byte bFilesOnly;										// Löschflag, True : nur Dateien löschen	
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 58)]
		public string szDirName ;		// e.g. SETTINGS
	}

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    internal struct MEMVAL
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public float fVal;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public UInt32 dwError;
        
        [System.Runtime.InteropServices.FieldOffset(4)]
        public UInt32 dwSequenceNum;
    }

    /// <summary>
    /// Measurement protocol header as stored in the instrument.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    internal struct TMEMPROT
    {
        public TMEASPROGSETTINGS    MeasProgSettings;				//Messprogramm-Einstellungen, bin?r
        public UIMode byUIMode			;						//Aktueller Modus variante des Messprogramms
        public byte byMeasureState		;                   //Flag. Messung gestartet oder gestoppt?
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 10)]
        public string Refrigerant		;                //Name des akt. verwendetes Refrigerant
        public byte byPressureMode		;                   //p-Modus, Start bzw. Stop
        public float  fWeight			;                   //"Mass"-Wert des Prototokolls
        public EEPCOPHEATPUMPFACT COPHeatPumpFact;
        public FILEPOSINFO  stFilePosInfo;					// Protokol-File-Start-Adr und Protokoll-File-Ende
        public byte     byNumChannels		;				//
        public UInt32    dwNumVal;
        public FILETIME570 StartTime, EndTime;              //Zeit und Datum of Start und Stop der Messung
        public byte bDayLightInfo		;						//1=Sommerzeit / 0=Winterzeit
	};

    #region operation

    /// <summary>
    /// Ids partly overlap ViewChannelID, for example 0x0100, 0x0300 and 0x1F00. The high byte gives
    /// the quantity: 0x01 for temperature, 0x03 for pressure, 0x07 for current, 0x0C for time, 0x17
    /// for mass and 0x19 for power.
    /// </summary>
    public enum ViewIdent570 : uint
    {
        Invalid      = 0,

        Temperature  = 0x00000100,
        GT           = 0x00000103,
        Dewpoint     = 0x00000109,
        T1           = 0x0000010B,
        T2           = 0x0000010C,

        TStart       = 0x000001F0,
        TEnd         = 0x000001F1,

        DeltaT       = 0x0000010D,
        BubblePoint = 0x0000010E,
        SuperHeating = 0x0000010F,
        SuperCooling = 0x00000110,
        VaporizationTemperature = 0x00000111,
        LiquefactionTemperature = 0x00000112,

        PressureDewpoint = 0x00000115,
        MixedDewpoint = 0x00000116,

        Pressure     = 0x00000300,
        Draught      = 0x00000301,
        PDiff        = 0x00000302,
        Pabs         = 0x00000303,
        FineDraught  = 0x00000304,

        VaporizationPressure = 0x00000311,
        LiquefactionPressure = 0x00000312,
        EvacuationPressure   = 0x00000314,
        PartialPressure      = 0x00000315,
        
        P1				= 0x000003F0,		// P1 intern
        P2				= 0x000003F1,		// P2 intern

        PressureExtern	= 0x000003FF,

        Current      = 0x00000700,

        Time            = 0x00000C00,

        ExternalMass	= 0x00001700,     		// externe Masse

        CoolingPower    = 0x00001919,
        HeatPower       = 0x0000191A,
        COP             = 0x00001F00,

        /// <summary>
        /// These share the 0x1F high byte with COP, so that byte alone does not identify a single
        /// quantity.
        /// </summary>
        VirtualEvacuationPressure     = 0x00001F01,
        VirtualDewpoint               = 0x00001F02
    }
    #endregion

    #endregion

}
