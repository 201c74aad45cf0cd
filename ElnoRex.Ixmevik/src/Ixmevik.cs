/*
 * Drives a measuring instrument over USB or a serial port with a framed request/response protocol.
 * It exposes the device's identity, clock, refrigerant table, stored measurement logs,
 * folder/location tree, printer texts and live readings. Connect picks the transport, checks the
 * device ID and reads the serial number, then switches slave mode on for devices other than ID
 * 523. After that, nearly every operation goes through RPC, which serialises commands with an
 * interlocked flag and keeps them at least 100 ms apart. Stored data is a tree of 8-byte item IDs
 * (folder, location, protocol) that is walked with enumeration handles. Each item's attributes
 * come back as a status word followed by tagged entries.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

using Obbera.Base.Communication;
using Obbera.BusinessObjects.Measurement.Interfaces;
using ElnoRex.Interfaces;
using Obbera.Library.Measurement;
using System.Windows;


namespace ElnoRex.Ixmevik
{
	/// <summary>
	/// Class that implements access to a obbera 556 or obbera 560 instrument.
	/// This class is for internal use only.
	/// </summary>
	public class Ixmevik :
		Device,
        IBasicInfos,
        IPrinterTexts,
        IRefrigerants,
        IOnline
	{
        /// <summary>
        /// Set by Dispose(bool) so that a second call does not run Disconnect again.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Set only at the end of a successful Connect and cleared by Disconnect. Most public
        /// members check it before they talk to the device.
        /// </summary>
        private bool m_bConnected;

		/// <summary>
		/// The low byte selects the transport in Connect: 0 is USB, 1 is rejected, 2 is serial. For
		/// serial, the second byte is the zero-based port index.
		/// </summary>
		private int m_iConnection; // USB or COM
		/// <summary>
		/// Passed to the USB serial-number scan in Connect. The serial path ignores it and sets
		/// 19200 itself.
		/// </summary>
		private uint m_iBaudrate;

		/// <summary>
		/// Frames and transceives bytes. Its Transactor is the USB or serial object chosen in
		/// Connect, and many methods raise that transactor's InitialTimeout for one call and then
		/// restore it.
		/// </summary>
		private ObberaProtokoll m_obberaProtokoll;
		private FTDIUSB m_usb;
		private RS232 m_rs232;

		/// <summary>
		/// Four-byte value read with the '@' command during Connect. The SerialNumber property
		/// formats it.
		/// </summary>
		private uint m_iSerialNumber;
		/// <summary>
		/// Two-byte ID from the 'B' reply. RPC writes it into bytes 1 and 2 of every frame, so RPC
		/// is only meaningful after Connect has set it.
		/// </summary>
		private uint m_iDeviceID;

		/// <summary>
		/// Subtracted from each online channel's precision byte. It is assigned only in the
		/// constructor, where it is set to 0.
		/// </summary>
		private int m_AdditionalOnlineDigits;

		/// <summary>
		/// Cache filled by ReadMeasureInfo while LoadProtocolInfo walks the tree. Disconnect clears
		/// it.
		/// </summary>
		private List<Protocol560> m_protocols;
		/// <summary>
		/// Makes LoadProtocolInfo a no-op after the first full walk. RemoveLocations and Disconnect
		/// reset it so that the next GetAllProtocols walks the tree again.
		/// </summary>
		private bool m_bProtocolsLoaded;
		/// <summary>
		/// Progress bookkeeping used by OnProgressProtokoll: m_cBlocks is the total number of
		/// 16-record blocks in a log transfer and m_iBlock is the block in flight. m_cBlocks is
		/// reset to 1 so that the division there never sees zero.
		/// </summary>
		private int m_cBlocks;
		private int m_iBlock;

		/// <summary>
		/// Display names built from the device refrigerant table by LoadLocations, as "number" or
		/// "number (alias)". Connect and the Refrigerants setter set it back to null so that it is
		/// rebuilt.
		/// </summary>
		private String[] m_strAvailableRefrigerants;

		/// <summary>
		/// Lets OnProgressProtokoll forward transfer progress. It is turned off while ReadProtocol
		/// builds rows and while the Refrigerants setter reports its own per-row progress.
		/// </summary>
		private bool m_bProgress;

		/// <summary>
		/// True when the device ID is 523. Connect then skips slave mode, and GetPrintText refuses
		/// to run.
		/// </summary>
		private bool m_bObbera523;

		/// <summary>
		/// Non-zero while RPC owns the link. RPC sets it with Interlocked.CompareExchange, and
		/// IsAlive returns at once while it is set, so a liveness probe never cuts into a running
		/// command.
		/// </summary>
		private int m_iInCommand;
		/// <summary>
		/// Time of the last completed exchange. RPC and IsAlive sleep until 100 ms have passed
		/// since this time before they send again.
		/// </summary>
		private DateTime m_timeLastCommand;

        #region updated-ObberaLib

        private string _serialNumber;
        /// <summary>
        /// Its Protocol object is the target that GetRefrigerantAmount reads a stored log into
        /// before it picks out the amount value.
        /// </summary>
        private IProtocolManager _protocolManager;

        /// <summary>
        /// Reads one stored log, identified by an 8-byte item ID, into protocol. It runs in four
        /// steps: the log header gives times, channel count, record count and cycle; the attribute
        /// entries give refrigerant and pressure mode; the records are fetched in blocks of 16;
        /// each channel's description is read; then one row per record is built. The header must be
        /// at least 62 bytes long. Every record holds one 4-byte value per channel.
        /// </summary>
        internal void ReadProtocol(byte[] byID, IProtocol protocol)
        {
            // Clears the target before any device call, so a failure part-way leaves it empty or
            // partly filled rather than holding an earlier log.
            protocol.Clear();

            lock (this)
            {
                // Progress stays off while the header and attributes are read, so transport
                // progress during those calls is not reported as block progress.
                m_iBlock = 0;
                m_cBlocks = 1;
                m_bProgress = false;

                int iTmp = byID.Length;
                byte[] byInfo = RPC(ProcID560.GET_MEM_MEASLOGHEAD, byID);
                if (byInfo == null)
                {
                    this.ThrowError(DeviceError.Timeout, "GET_MEM_MEASLOGHEAD");
                }
                if (byInfo.Length < 62)
                {
                    this.ThrowError(DeviceError.Timeout, "GET_MEM_MEASLOGHEAD");
                }
                DateTime startTime;
                DateTime endTime;
                // Header offsets read here: channel count int16 at 13, record count int32 at 15,
                // start and end 64-bit tick counts at 27 and 35, and cycle int32 at 50.
                startTime = FiletimeToDateTime(BitConverter.ToInt64(byInfo, 27));
                endTime = FiletimeToDateTime(BitConverter.ToInt64(byInfo, 35));

                byte[] byInfoEx = RPC(ProcID560.GET_MEM_ITEMATTRDATA, byID);
                if (byInfoEx == null)
                {
                    this.ThrowError(DeviceError.Timeout);
                }
                // The attribute reply starts with a 4-byte status, and any non-zero value is
                // treated as a failure. The tagged entries begin at offset 4.
                if (BitConverter.ToUInt32(byInfoEx, 0) != 0)
                {
                    this.ThrowError(DeviceError.Timeout);
                }

                String strRefrigerant = string.Empty;
                int iPressureMode = -1;
                int iPos = 4;
                // Each entry is a 4-byte tag and then a 2-byte length. The length is added to the
                // entry's start offset, so it counts the whole entry including its 6-byte header.
                // The loop stops when fewer than 6 bytes remain for a header.
                while (iPos + 6 <= byInfoEx.Length)
                {
                    ExtraID560 id = (ExtraID560)BitConverter.ToInt32(byInfoEx, iPos);
                    int iDataLen = BitConverter.ToInt16(byInfoEx, iPos + 4);
                    switch (id)
                    {
                        case ExtraID560.LogCommonXData:
                            Byte bPressureMode = byInfoEx[iPos + 6];
                            byte[] byRefrigerant = new byte[10];
                            // Copies 9 name bytes after the mode byte and leaves a tenth zero
                            // byte, so the code page 437 conversion ends at the first NUL inside
                            // the field.
                            for (int i = 0; i < 9; i++)
                            {
                                byRefrigerant[i] = byInfoEx[iPos + 7 + i];
                            }
                            byRefrigerant[9] = 0;
                            strRefrigerant = Codepage.AsciiToString(byRefrigerant, 437);
                            iPressureMode = byInfoEx[iPos + 6 + 11];
                            break;
                    }
                    iPos += iDataLen;
                }

                int iCycle = BitConverter.ToInt32(byInfo, 50);
                int iChannels = BitConverter.ToInt16(byInfo, 13);
                int iLogCount = BitConverter.ToInt32(byInfo, 15);
                int iValueSize = 4;

                int iExtLen = byID.Length;

                int iLeft = iLogCount; // iLogCount
                uint uStart = 0;
                int iPosition = 0;
                // Destination for all records, packed row by row. For example, 40 records × 3
                // channels × 4 bytes gives 480 bytes.
                byte[] byData = new byte[iLogCount * iChannels * iValueSize];

                int iTimeout = m_obberaProtokoll.Transactor.InitialTimeout;
                // The block reads use a 2000 ms initial timeout. The caller's value is saved and
                // restored in the finally block, even when a block fails.
                m_obberaProtokoll.Transactor.InitialTimeout = 2000;

                m_bProgress = true;
                // Rounds the block count up. For example, 40 records give (40+15)/16 = 3 blocks of
                // 16, 16 and 8 records.
                m_cBlocks = (iLogCount + 15) / 16;
                m_iBlock = 0;

                try
                {
                while (iLeft > 0)
                {
                    int iPercent = (100 * m_iBlock) / m_cBlocks;
                    OnProgress(this, new ProgressEventArgs(iPercent, 0));
                    int iBlockLen = iLeft;
                    if (iBlockLen > 16)
                    {
                        iBlockLen = 16;
                    }

                    byte[] arByRecords = null;
                    // Each block is requested up to 5 times. Only a missing reply is retried; a
                    // reply whose status is non-zero fails at once below.
                    for (int i = 0; i < 5; i++)
                    {
                        // Parameter layout: the item ID, then the first record index as 4
                        // little-endian bytes, then the record count as 4 little-endian bytes. For
                        // the third block of the example above, the start index is 32 and the
                        // count is 8.
                        byte[] byParams = new byte[iExtLen + 8];
                        for (int n = 0; n < byID.Length; n++)
                        {
                            byParams[n] = byID[n];
                        }
                        byParams[iExtLen + 0] = unchecked((byte)(uStart & 0xff));
                        byParams[iExtLen + 1] = unchecked((byte)((uStart >> 8) & 0xff));
                        byParams[iExtLen + 2] = unchecked((byte)((uStart >> 16) & 0xff));
                        byParams[iExtLen + 3] = unchecked((byte)((uStart >> 24) & 0xff));

                        byParams[iExtLen + 4] = unchecked((byte)((iBlockLen) & 0xff));
                        byParams[iExtLen + 5] = unchecked((byte)((iBlockLen >> 8) & 0xff));
                        byParams[iExtLen + 6] = unchecked((byte)((iBlockLen >> 16) & 0xff));
                        byParams[iExtLen + 7] = unchecked((byte)((iBlockLen >> 24) & 0xff));

                        arByRecords = RPC(ProcID560.GET_MEM_MEASLOGDATA, byParams);
                        if (arByRecords != null)
                        {
                            break;
                        }
                        Log.Info("***** GET_MEM_MEASLOGDATA error - retry *****");
                    }
                    if (arByRecords == null)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }
                    int iHResult = BitConverter.ToInt32(arByRecords, 0);
                    if (0 != iHResult)
                    {
                        Log.Info("GET_MEM_MEASLOGDATA hResult: " + iHResult);
                        this.ThrowError(DeviceError.Timeout);
                    }
                    // Skips the 4-byte status and appends the payload at iPosition. This relies on
                    // the device returning exactly iBlockLen × channels × 4 bytes per block.
                    for (int i = 4; i < arByRecords.Length; i++)
                    {
                        byData[iPosition] = arByRecords[i];
                        iPosition++;
                    }
                    iLeft -= iBlockLen;
                    uStart += (uint)iBlockLen;
                    m_iBlock++;
                }
                }
                finally
                {
                m_obberaProtokoll.Transactor.InitialTimeout = iTimeout;
                m_iBlock = 0;
                m_cBlocks = 1;
                }
                m_bProgress = false;

                // Name and SerialNumber are properties, so each of these two lines makes its own
                // device exchange or connection check.
                protocol.Instrument = this.Name;
                protocol.SerialNumber = this.SerialNumber;
                // A cycle outside 1..999999 leaves protocol.Cycle at whatever Clear left it. The
                // row timestamps below still use the raw value.
                if ((iCycle > 0) && (iCycle < 1000000))
                {
                    protocol.Cycle = iCycle;
                }
                protocol.StartTime = startTime;
                protocol.EndTime = endTime;
                if (!string.IsNullOrEmpty(strRefrigerant))
                {
                    protocol.OptionalInformations.Refrigerant = strRefrigerant;
                }
                if (iPressureMode >= 0)
                {
                    protocol.OptionalInformations.PressureMode = iPressureMode;
                }

                int[] iMinus128 = new int[iChannels];

                for (int iChannel = 0; iChannel < iChannels; iChannel++)
                {
                    // Channel request: the channel index as 2 little-endian bytes, followed by the
                    // item ID.
                    byte[] byParams = new byte[iTmp + 2];
                    byParams[0] = unchecked((byte)(iChannel & 0xff));
                    byParams[1] = unchecked((byte)((iChannel >> 8) & 0xff));
                    for (int n = 0; n < iTmp; n++)
                    {
                        byParams[n + 2] = byID[n];
                    }
                    byte[] byData2 = RPC(ProcID560.GET_MEM_MEASLOGCHANNEL, byParams);
                    if (byData2 == null)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }
                    // Reply layout used here: ident int32 at 1, unit int16 at 5, signed precision
                    // byte at 7, and a name of up to 4 UTF-16 characters at 20.
                    String chName = ConvertByteToString(byData2, 20, 4);
                    iMinus128[iChannel] = byData2[7];

                    MeasIdent ident = (MeasIdent)BitConverter.ToInt32(byData2, 1);

                    IChannel chan = protocol.CreateNewChannel();

                    chan.Ident = ident;
                    chan.Unit = (Unit)BitConverter.ToInt16(byData2, 5);
                    int iPrecision = byData2[7];
                    // Turns the unsigned byte into a signed precision. For example, 254 becomes
                    // -2.
                    if (iPrecision > 128)
                    {
                        iPrecision -= 256;
                    }
                    chan.Precision = iPrecision;
                    chan.Name = chName;

                    protocol.AddChannel(chan);
                }
                DateTime dateTimeStart = protocol.StartTime;
                int iDataPosition = 0;

                for (int iRow = 0; iRow < iLogCount; iRow++)
                {
                    IMeasureDataRow row = protocol.CreateNewMeasureDataRow();
                    iDataPosition = iValueSize * iRow * iChannels;
                    // One tick is 100 ns, so iCycle × 10000 treats the cycle as milliseconds. With
                    // iCycle = 1000, row 3 is stamped 3 s after the start.
                    TimeSpan tInterval = new TimeSpan(((long)(iRow)) * iCycle * 10000);
                    DateTime dateTimeRow = dateTimeStart + tInterval;

                    row.DateTime = dateTimeRow;
                    // Rounds to the nearest whole second by adding 0.5 before truncating.
                    row.SecondsSinceStarted = (int)((dateTimeRow - startTime).TotalSeconds + 0.5);

                    for (int iChannel = 0; iChannel < iChannels; iChannel++)
                    {
                        IMeasureValue val = row.CreateNewMeasureValue();
                        int iForDebug = iChannel + 1;
                        string strChannel = "Ch" + iForDebug;
                        int iError = 0;
                        float fValue = 0.0f;
                        try
                        {
                            // The same 4 bytes are read twice, once as an int error code and once
                            // as a float. The device marks a failed reading by storing an error
                            // code in place of the float. If the buffer is short, the empty catch
                            // blocks leave 0 and 0.0f.
                            iError = BitConverter.ToInt32(byData, iValueSize * iChannel + iDataPosition);
                        }
                        catch { }
                        MeasError me = (MeasError)iError;
                        try
                        {
                            fValue = BitConverter.ToSingle(byData, iValueSize * iChannel + iDataPosition);
                        }
                        catch { }
                        // The seven listed codes become the value's error and no number is stored.
                        // Every other bit pattern, including the three named codes in the second
                        // group, is kept as a valid float reading.
                        switch (me)
                        {
                            case MeasError.OutOfSpec:
                            case MeasError.underrange:
                            case MeasError.overrange:
                            case MeasError.ZeroNotValid:
                            case MeasError.CampareCause:
                            case MeasError.AdjustCause:
                            case MeasError.StabilityCause:
                                val.MeasError = me;
                                break;
                            case MeasError.Undefined:
                            case MeasError.CalibInstable:
                            case MeasError.OtherError:
                            default:
                                val.MeasError = MeasError.valid;
                                val.ValueAsFloat = fValue;
                                break;
                        }

                        if (null != protocol.Channels)
                        {
                            val.Channel = protocol.Channels[iChannel];
                        }
                        row.AddMeasureValue(val);
                    }
                    protocol.MeasureDataRows.Add(row);
                }
                m_bProgress = true;
            }
        }

        #endregion

        /// <summary>
        /// Defaults to connection 0 (USB), 57600 baud and an empty serial number.
        /// SerialNumberToConnect can supply the serial number before Connect.
        /// </summary>
        public Ixmevik(IProtocolManager protocolManager)
		{
			this.InternalConstruct(protocolManager, 0, 57600, String.Empty);
		}

        public Ixmevik(IProtocolManager protocolManager, int iConnection, uint uBaudrate, String serialNumber)
		{
			this.InternalConstruct(protocolManager, iConnection, uBaudrate, serialNumber);
		}

        private void InternalConstruct(IProtocolManager protocolManager, int iConnection, uint uBaudrate, String serialNumber)
        {
            Log.Info(m => m("Ixmevik Constructor"));

            _protocolManager = protocolManager;
            _serialNumber = serialNumber;

            m_rs232 = null;
            m_usb = null;
            m_iConnection = iConnection;

            m_iInCommand = 0;

            m_iBaudrate = uBaudrate;

            m_timeLastCommand = DateTime.Now;

            m_bConnected = false;

            m_protocols = new List<Protocol560>();
            m_bProtocolsLoaded = false;
            m_strAvailableRefrigerants = null;

            m_obberaProtokoll = new ObberaProtokoll();
            // Transport progress for each frame is routed through OnProgressProtokoll, which
            // scales it into the overall block progress.
            m_obberaProtokoll.Progress += new ProgressEventHandler(this.OnProgressProtokoll);

            m_iSerialNumber = 0;

            m_AdditionalOnlineDigits = 0;

            m_bProgress = true;

            m_bObbera523 = false;

        }

        /// <summary>
        /// Only stores the value. It is used when Connect next runs a USB connection.
        /// </summary>
        public override void SerialNumberToConnect(String serialNumber)
        {
            _serialNumber = serialNumber;
        }

        /// <summary>
        /// Static, so Connect calls are serialised across all instances and not only on this one.
        /// </summary>
        private static readonly object connectionLock = new object();

        public override void Connect()
		{
            lock (connectionLock)
            {

                // Connect calls Disconnect first. A reconnect therefore drops the protocol cache,
                // leaves slave mode and disposes any open USB handle before it opens a new one.
                this.Disconnect();
                m_iBlock = 0;
                m_cBlocks = 1;
                m_strAvailableRefrigerants = null;
                m_bProgress = true;

                switch (m_iConnection & 0xff)
                {
                    case 0:
                        {
                            Log.Info("Trying to connect to obbera 556/560 via USB with serial number " + _serialNumber);
                            m_usb = new FTDIUSB(false);
                            m_usb.InitialTimeout = 2000;

                            m_usb.ReceiveTimeout = 300;
                            String[] asSerialNumbers = null;
                            // Scans for connected USB devices up to 10 times, 50 ms apart, and
                            // accepts the first non-null list of serial numbers.
                            for (int i = 0; i < 10; i++)
                            {
                                asSerialNumbers = m_usb.GetSerialNumbers(9 /* SerialNumberLength */ , (int)m_iBaudrate);
                                if (asSerialNumbers != null)
                                {
                                    break;
                                }
                                System.Threading.Thread.Sleep(50);
                            }
                            if (asSerialNumbers == null)
                            {
                                Log.Info("no devices found");
                                this.ThrowError(DeviceError.NoConnection);
                            }
                            bool bNumberAmongSn = false;
                            // Every entry is checked, so a duplicate serial number in the list
                            // still counts as one match.
                            for (int i = 0; i < asSerialNumbers.Length; i++)
                            {
                                if (asSerialNumbers[i] == this._serialNumber)
                                {
                                    bNumberAmongSn = true;
                                }
                            }
                            if (!bNumberAmongSn)
                            {
                                Log.Info("no device with required serial number found");
                                this.ThrowError(DeviceError.NoConnection);
                            }

                            int hResult = m_usb.OpenBySerialNumber(this._serialNumber);

                            if (0 != hResult)
                            {
                                this.ThrowError(DeviceError.NoConnection);
                            }
                            m_obberaProtokoll.Transactor = m_usb;
                            // The opened USB link gets a 4000 ms initial timeout and a 300 ms
                            // receive timeout. These differ from the 2000/300 ms values used
                            // during the scan.
                            m_obberaProtokoll.Transactor.InitialTimeout = 4000;
                            m_obberaProtokoll.Transactor.ReceiveTimeout = 300;

                            Log.Info("obbera 556/560 USB connection opened");
                            break;
                        }
                    case 1:
                        {
                            this.ThrowError(DeviceError.NotSupportedByDevice);
                            break;
                        }
                    case 2:
                        {
                            m_rs232 = RS232.Instance;
                            m_rs232.InitialTimeout = 1000;
                            m_rs232.ReceiveTimeout = 200;
                            m_rs232.Baudrate = 19200;
                            // The second byte of the connection value is zero-based. For example,
                            // a connection value of 0x0302 opens port 4 at a fixed 19200 baud.
                            m_rs232.Port = ((m_iConnection >> 8) & 0xff) + 1;
                            if (m_rs232.Open() != 0)
                            {
                                this.ThrowError(DeviceError.PortNotAvailable);
                            }
                            m_obberaProtokoll.Transactor = m_rs232;
                            break;
                        }
                }
                m_iInCommand = 0;
                int iTimeout = m_obberaProtokoll.Transactor.InitialTimeout;
                // The identity probe uses a 300 ms initial timeout so that a silent port fails
                // fast. The previous timeout is restored before the reply is checked.
                m_obberaProtokoll.Transactor.InitialTimeout = 300;

                byte[] byResponse = m_obberaProtokoll.TransceiveData(new byte[] { Convert.ToByte('B') }, 1);
                m_obberaProtokoll.Transactor.InitialTimeout = iTimeout;

                // No reply counts as NoConnection on the serial link and as NoResponse on USB.
                if (byResponse == null)
                {
                    if (m_rs232 != null)
                    {
                        this.ThrowError(DeviceError.NoConnection);
                    }
                    else
                    {
                        this.ThrowError(DeviceError.NoResponse);
                    }
                }
                byte[] dataStore = m_obberaProtokoll.ExtractData(byResponse);
                if (dataStore == null)
                {
                    this.ThrowError(DeviceError.Timeout);
                }
                // The first two bytes of the 'B' reply are the device ID. Only 556, 560 and 523
                // are accepted, and 523 switches to the reduced command set.
                m_iDeviceID = BitConverter.ToUInt16(dataStore, 0);
                if (m_iDeviceID != 556 && m_iDeviceID != 560 && m_iDeviceID != 523)
                {
                    this.ThrowError(DeviceError.OtherObberaDevice);
                }
                m_bObbera523 = (m_iDeviceID == 523);

                byte[] byResponse2 = m_obberaProtokoll.TransceiveData(new byte[] { Convert.ToByte('@') }, 1);
                if (byResponse2 == null)
                {
                    this.ThrowError(DeviceError.Timeout);
                }
                byte[] data2 = m_obberaProtokoll.ExtractData(byResponse2);
                if (data2 == null)
                {
                    this.ThrowError(DeviceError.Timeout);
                }
                // The '@' reply holds the 4-byte serial number, which SerialNumber later pads to 8
                // digits.
                m_iSerialNumber = BitConverter.ToUInt32(data2, 0);
                if (!m_bObbera523)
                {
                    // Devices other than 523 must accept slave mode before the connection is
                    // marked as open.
                    if (!SetSlaveMode(true))
                    {
                        this.ThrowError(DeviceError.OutOfService);
                    }
                }
                m_bConnected = true;
            }
		}

		public override bool IsConnected
		{
			get
			{
				return m_bConnected;
			}
		}

		/// <summary>
		/// Maps the raw type byte from GET_DEVICE_TYPE. 17 and 18, 33 and 34, 49 and 50 are
		/// recognised, and any other byte gives unknown.
		/// </summary>
		public override DeviceType DeviceType
		{
			get
			{
				if (!m_bConnected)
				{
					this.ThrowError(DeviceError.NoConnection);
				}
                lock (this)
                {
                    byte[] data = this.RPC(ProcID560.GET_DEVICE_TYPE, null);
                    if (data == null)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }
                    switch (data[0])
                    {
                        case 17:
                        case 18:
                            {
                                return DeviceType.ixmevik_1;
                            }
                        case 33:
                            {
                                return DeviceType.obbera523;
                            }
                        case 34:
                            {
                                return DeviceType.obbera523;
                            }
                        case 49:
                            {
                                return DeviceType.obbera556_1;
                            }
                        case 50:
                            {
                                return DeviceType.obbera556_2;
                            }
                        default:
                            {
                                return DeviceType.unknown; // unknown
                            }
                    }
                }
			}
		}

		public uint Baudrate
		{
			get
			{
				return m_iBaudrate;
			}
			set
			{
				m_iBaudrate = value;
			}
		}

		/// <summary>
		/// Sends a single 0 or 1 parameter. It succeeds only when the reply holds at least 4 bytes
		/// and the leading status int is zero. It returns false instead of reporting an error, so
		/// Disconnect can call it on a dead link.
		/// </summary>
		private bool SetSlaveMode(bool bSet)
		{
			if (m_obberaProtokoll.Transactor == null)
			{
				return false;
			}
			byte[] param = new byte[1];
			param[0] = unchecked((byte)(bSet ? 1 : 0));
			byte[] data = this.RPC(ProcID560.MTD_SO_SLAVEMODE, param);
			if (data == null)
			{
				return false;
			}
			if (data.Length < 4)
			{
				return false;
			}
			if (0 != BitConverter.ToInt32(data, 0))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Liveness check for both transports. A USB link must report alive. Then up to 4 'B'
		/// probes are sent, 200 ms apart, each with a 1000 ms initial timeout. The reply must carry
		/// one of the three known device IDs, and a final GET_DEVICE_TYPE call goes through RPC.
		/// </summary>
		public override void IsAlive()
		{
			// While a command holds the RPC gate, the check is skipped entirely and counts as
			// success.
			if (m_iInCommand > 0)
			{
				return;
			}
			lock (this)
			{
				if (m_usb != null)
				{
					if (!m_usb.IsAlive())
					{
						this.ThrowError(DeviceError.NoConnection);
					}
				}
				// Keeps the same 100 ms minimum spacing as RPC, because this probe bypasses RPC.
				TimeSpan tdiff = DateTime.Now - m_timeLastCommand;
				if (tdiff.TotalMilliseconds < 100)
				{
					System.Threading.Thread.Sleep((int)(100 - tdiff.TotalMilliseconds));
				}
				byte[] byResponse;
				for (int i = 1; true; i++)
				{
					int iTimeout = m_obberaProtokoll.Transactor.InitialTimeout;
					m_obberaProtokoll.Transactor.InitialTimeout = 1000;
					byResponse = m_obberaProtokoll.TransceiveData(new byte[] { Convert.ToByte('B') }, 1);
					m_obberaProtokoll.Transactor.InitialTimeout = iTimeout;
					if (byResponse != null)
					{
						break;
					}
					if (i >= 4)
					{
						this.ThrowError(DeviceError.NoResponse, "alive 1");
					}
					System.Threading.Thread.Sleep(200);
				}
				m_timeLastCommand = DateTime.Now;

				byte[] dataStore = m_obberaProtokoll.ExtractData(byResponse);
				if (dataStore == null)
				{
					this.ThrowError(DeviceError.Timeout);
				}
				UInt16 iDeviceID = BitConverter.ToUInt16(dataStore, 0);
				switch (iDeviceID)
				{
					case 556:
					case 560:
					case 523:
						{
							break;
						}
					default:
						{
							this.ThrowError(DeviceError.OtherObberaDevice);
							break;
						}
				}

				this.RPC(ProcID560.GET_DEVICE_TYPE, null);
			}
		}

		/// <summary>
		/// Formats the stored number as decimal padded with zeros to 8 digits. For example, 12345
		/// becomes "00012345".
		/// </summary>
		public override String SerialNumber
		{
			get
			{
				if (!m_bConnected)
				{
					this.ThrowError(DeviceError.NoConnection);
				}
                lock (this)
                {
                    int iSerialNumber = (int)m_iSerialNumber;
                    return iSerialNumber.ToString().PadLeft(8, '0');
                }
			}
		}

		/// <summary>
		/// Builds one command frame, sends it and returns the raw reply, or null when nothing came
		/// back. Only one RPC runs at a time across threads: CompareExchange takes the gate when it
		/// is 0, and other callers poll every 10 ms. The gate is released only after the reply has
		/// been received.
		/// </summary>
		private byte[] RPC(ProcID560 procID,
			byte[] byOptParamter)
		{
			while (Interlocked.CompareExchange(ref m_iInCommand, 1, 0) == 1)
			{
				Log.Info("Alneza::RPC waiting ...");
				System.Threading.Thread.Sleep(10);
			}
			// Waits until 100 ms have passed since the last exchange. For example, a command
			// issued 30 ms after the previous one sleeps 70 ms.
			TimeSpan tdiff = DateTime.Now - m_timeLastCommand;
			if (tdiff.TotalMilliseconds < 100)
			{
				System.Threading.Thread.Sleep((int)(100 - tdiff.TotalMilliseconds));
			}
			int iChars = 9;
			if (byOptParamter != null)
			{
				iChars += byOptParamter.Length;
			}
			// Frame layout: 'O', the device ID as 2 little-endian bytes, 4 zero bytes, the
			// procedure ID as 2 little-endian bytes, then the optional parameters. For device 560
			// (0x0230), bytes 1 and 2 are 0x30 and 0x02.
			byte[] byData = new byte[iChars];
			byData[0] = Convert.ToByte('O');
			byData[1] = unchecked((byte)(m_iDeviceID & 0xff));
			byData[2] = unchecked((byte)((m_iDeviceID >> 8) & 0xff));
			byData[3] = unchecked((byte)0);
			byData[4] = unchecked((byte)0);
			byData[5] = unchecked((byte)0);
			byData[6] = unchecked((byte)0);
			byData[7] = unchecked((byte)(((ushort)procID) & 0xff));
			byData[8] = unchecked((byte)((((ushort)procID) >> 8) & 0xff));
			if (byOptParamter != null)
			{
				for (int i = 0; i < byOptParamter.Length; i++)
				{
					byData[9 + i] = byOptParamter[i];
				}
			}
			Log.Info(m => m("Code " + procID));
            this.DumpBuffer(byData);
			byte[] response = m_obberaProtokoll.TransceiveData(byData, iChars);
            this.DumpBuffer(response);
			// The timestamp is taken after the reply, so the 100 ms gap is measured from the end
			// of the previous exchange.
			m_timeLastCommand = DateTime.Now;
			Interlocked.Exchange(ref m_iInCommand, 0);
			return response;
		}

		public override String Name
		{
			get
			{
                lock (this)
                {


                    if (!m_bConnected)
                    {
                        this.ThrowError(DeviceError.NoConnection);
                    }
                    byte[] data = this.RPC(ProcID560.GET_DEVICE_TYPE, null);
                    if (data == null)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }
                    // The type byte is split into nibbles. The high nibble picks the model series
                    // and the low nibble the variant, so 0x32 gives "obbera 560-2". Any other
                    // high nibble yields the generic name.
                    int type = data[0] & 0xf;
                    // The variant digit is printed in decimal, so a low nibble from 10 to 15 gives
                    // two digits.
                    String serie = type.ToString();
                    int index = data[0] >> 4;
                    switch (index)
                    {
                        case 1:
                            {
                                return "obbera 523-" + serie;
                            }
                        case 2:
                            {
                                return "obbera 556-" + serie;
                            }
                        case 3:
                            {
                                return "obbera 560-" + serie;
                            }
                        default:
                            {
                                return "obbera 523/556/560";
                            }
                    }
                }
			}
		}

		/// <summary>
		/// True when the low nibble of the type byte is 2. For example, 0x32 gives true and 0x31
		/// gives false.
		/// </summary>
		public bool IsAmmoniakAllowed()
		{
			if (!m_bConnected)
			{
				this.ThrowError(DeviceError.NoConnection);
			}
            lock (this)
            {
                byte[] data = this.RPC(ProcID560.GET_DEVICE_TYPE, null);
                if (data == null)
                {
                    this.ThrowError(DeviceError.Timeout);
                }
                return (data[0] & 0xf) == 2;
            }
		}

		public  bool IsH2OUsed()
		{
			return true;
		}

		public int NumberOfAllowedRefrigerants
		{
			get
			{
				if (!m_bConnected)
				{
					this.ThrowError(DeviceError.NoConnection);
				}
                lock (this)
                {

                    // The value 129 is sent as a 2-byte little-endian parameter. The reply is read
                    // as a signed 16-bit count from offset 0.
                    ushort num = 129;
                    byte[] param = BitConverter.GetBytes(num);
                    byte[] data = this.RPC(ProcID560.GET_STGS_MAXNUMBERREFRIGERANTS, param);
                    if (data == null)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }
                    return BitConverter.ToInt16(data, 0);
                }
			}
		}

		/// <summary>
		/// Gets or sets the device refrigerant table as raw bytes: row count int16 at 0, column
		/// count int16 at 2, then rows × columns bytes.
		/// </summary>
		public byte[] Refrigerants
		{
			get
			{
				if (!m_bConnected)
				{
					this.ThrowError(DeviceError.NoConnection);
				}
                lock (this)
                {

                    int iTimeout = m_obberaProtokoll.Transactor.InitialTimeout;
                    int iReceiveTimeout = m_obberaProtokoll.Transactor.ReceiveTimeout;
                    // Reading the whole table gets a 5000 ms initial timeout. Both timeouts are
                    // restored before a missing reply is reported.
                    m_obberaProtokoll.Transactor.InitialTimeout = 5000;
                    byte[] byData = this.RPC(ProcID560.GET_STGS_REFRIGERANTS, null);
                    m_obberaProtokoll.Transactor.InitialTimeout = iTimeout;
                    m_obberaProtokoll.Transactor.ReceiveTimeout = iReceiveTimeout;
                    if (byData == null)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }

                    return byData;
                }
			}

			set
			{
				if (!m_bConnected)
				{
					this.ThrowError(DeviceError.NoConnection);
				}
                lock (this)
                {

                    byte[] data = this.RPC(ProcID560.GET_DEVICE_TYPE, null);
                    if (data == null)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }
                    // Devices whose type byte has high nibble 1 take the whole table in one call.
                    // Every other device is written row by row below.
                    int typ = data[0] >> 4;
                    if (typ == 1)
                    {
                        m_strAvailableRefrigerants = null;

                        int iTimeout = m_obberaProtokoll.Transactor.InitialTimeout;
                        m_obberaProtokoll.Transactor.InitialTimeout = 5000;
                        byte[] byData = this.RPC(ProcID560.SETL_STGS_REFRIGERANTS, value);
                        m_obberaProtokoll.Transactor.InitialTimeout = iTimeout;
                        if (byData == null)
                        {
                            this.ThrowError(DeviceError.Timeout);
                        }
                        int iOk = BitConverter.ToInt32(byData, 0);
                        if (iOk != 0)
                        {
                            this.ThrowError(DeviceError.Timeout);
                        }

                        // A fixed one-second pause follows the bulk write before the next command.
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        m_strAvailableRefrigerants = null;
                        // Progress from the transport is muted here, so the only progress events
                        // come from the row counter.
                        m_bProgress = false;

                        UInt16 uiRows;
                        UInt16 uiCols;

                        uiRows = BitConverter.ToUInt16(value, 0);
                        uiCols = BitConverter.ToUInt16(value, 2);
                        // Each row request is 4 header bytes (total row count, then row index,
                        // both 2 bytes little-endian) followed by one row of the table.
                        byte[] byItemData = new byte[uiCols + 4];

                        for (UInt16 uiRow = 0; uiRow < uiRows; uiRow++)
                        {
                            // For example, with 3 rows the events report 33, 66 and 100 percent.
                            OnProgress(this, new ProgressEventArgs((100 * (uiRow + 1)) / uiRows, 0));

                            // TotalNumber
                            byItemData[0] = unchecked((byte)(uiRows & 0xff));
                            byItemData[1] = unchecked((byte)((uiRows >> 8) & 0xff));
                            // Index
                            byItemData[2] = unchecked((byte)(uiRow & 0xff));
                            byItemData[3] = unchecked((byte)((uiRow >> 8) & 0xff));
                            for (int i = 0; i < uiCols; i++)
                            {
                                // Row r is taken from value at offset 4 + r × columns, after the
                                // 4-byte table header.
                                byItemData[i + 4] = value[(uiCols * uiRow) + 4 + i];
                            }

                            int iTimeout = m_obberaProtokoll.Transactor.InitialTimeout;
                            m_obberaProtokoll.Transactor.InitialTimeout = 10000;
                            byte[] byData = this.RPC(ProcID560.SET_STGS_SINGLEREFRIGERANTS, byItemData);
                            m_obberaProtokoll.Transactor.InitialTimeout = iTimeout;
                            if (byData == null)
                            {
                                this.ThrowError(DeviceError.Timeout);
                            }
                            if (byData.Length < 4)
                            {
                                this.ThrowError(DeviceError.Timeout);
                            }
                            if (BitConverter.ToUInt32(byData, 0) != 0)
                            {
                                this.ThrowError(DeviceError.Timeout);
                            }

                            #region Test 523 + 556: Nach dem Beschreiben liefern Get_Refrigerant_State in RP7 200..500 an "FF" !! Darauf Warte-Schleif fuer 10 * 500 ms

                            // Polls the refrigerant state up to 10 times, 500 ms apart, and stops
                            // as soon as the first reply byte is 0. If all ten polls fail, the
                            // next row is written anyway.
                            for (int i = 0; i < 10; i++)
                            {
                                Thread.Sleep(500);
                                byte[] byBusy = this.RPC(ProcID560.GET_REFRIGERANT_STATE, null);
                                if (byBusy != null && byBusy.Length > 0 && byBusy[0] == 0)
                                {
                                    break;
                                }
                            }

                            #endregion Test 523 + 556: Nach dem Beschreiben liefern Get_Refrigerant_State in RP7 200..500 an "FF" !! Darauf Warte-Schleif fuer 10 * 500 ms
                        }
                        m_bProgress = true;
                        // A final progress value of -1 follows the last row and is sent after the
                        // progress flag has been turned back on.
                        OnProgress(this, new ProgressEventArgs(-1, 0));
                    }
                }
			}
		}

		public String FirmwareVersion
		{
			get
			{
				if (!m_bConnected)
				{
					this.ThrowError(DeviceError.NoConnection);
				}
                lock (this)
                {

                    byte[] byData = this.RPC(ProcID560.GET_FIRMWARE_VERSION, null);
                    if (byData == null)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }
                    // The whole reply is converted with code page 437.
                    return Codepage.AsciiToString(byData, 437);
                }
			}
		}

		public DateTime FirmwareDate
		{
			get
			{
				if (!m_bConnected)
				{
					this.ThrowError(DeviceError.NoConnection);
				}
                lock (this)
                {

                    byte[] byData = this.RPC(ProcID560.GET_FIRMWARE_DATE, null);
                    if (byData == null)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }
                    // Reply layout: year as 2 bytes little-endian, then a month byte and a day
                    // byte. An out-of-range month or day makes the DateTime constructor throw.
                    int iYear = BitConverter.ToUInt16(byData, 0);
                    int iMonth = byData[2];
                    int iDay = byData[3];

                    return new DateTime(iYear, iMonth, iDay);
                }
			}
		}

		public override DateTime DateTime
		{
			get
			{
				if (!m_bConnected)
				{
					this.ThrowError(DeviceError.NoConnection);
				}
                lock (this)
                {

                    byte[] byData = this.RPC(ProcID560.GET_SYSTEM_SYSCLOCK, null);
                    if (byData == null)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }
                    // The device clock is a 64-bit count of 100 ns ticks from the fixed epoch
                    // built on the next line. Adding the epoch's ticks turns it into a .NET
                    // DateTime.
                    Int64 iTicks = BitConverter.ToInt64(byData, 0);
                    DateTime dt2 = new DateTime(1601, 01, 01);

                    return new DateTime(iTicks + dt2.Ticks);
                }
			}
			set
			{
				if (!m_bConnected)
				{
					this.ThrowError(DeviceError.NoConnection);
				}
                lock (this)
                {


                    // The current clock reply is read first and used as the parameter buffer: its
                    // first 8 bytes are overwritten with the new tick count, and any bytes after
                    // them are sent back unchanged.
                    byte[] byData = this.RPC(ProcID560.GET_SYSTEM_SYSCLOCK, null);
                    if (byData == null)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }

                    DateTime dt2 = new DateTime(1601, 01, 01);

                    // The inverse of the getter: the new time minus the epoch, in 100 ns ticks.
                    Int64 iDiff = value.Ticks - dt2.Ticks;

                    byte[] byTicks = BitConverter.GetBytes(iDiff);
                    for (int i = 0; i < byTicks.Length; i++)
                    {
                        byData[i] = byTicks[i];
                    }
                    this.RPC(ProcID560.SET_SYSTEM_SYSCLOCK, byData);
                }
			}
		}

		public override void SynchronizeTime()
		{
			// Writes the local time, not UTC, through the DateTime setter, which reads the clock
			// once and then writes it.
			this.DateTime = System.DateTime.Now;
		}

		private void OnTransceived(object sender, TransceiveEventArgs e)
		{
		}

		public override String ActualLocation
		{
			get
			{
				if (!m_bConnected)
				{
					this.ThrowError(DeviceError.NoConnection);
				}
                lock (this)
                {
                    this.ThrowError(DeviceError.NotSupportedByDevice);
                    return "4711";
                }
			}
		}

		/// <summary>
		/// Returns the cached list itself, not a copy, so callers see later changes to it.
		/// </summary>
		internal List<Protocol560> GetAllProtocols()
		{
			this.LoadProtocolInfo();
			return m_protocols;
		}

		private void LoadProtocolInfo()
		{
			if (m_bProtocolsLoaded)
			{
				return;
			}
			if (!m_bConnected)
			{
				this.ThrowError(DeviceError.NoConnection);
			}

			// A null list makes ReadAllFolder descend down to the stored logs and fill
			// m_protocols, instead of collecting location descriptions.
			this.ReadAllFolder(null);

			m_bProtocolsLoaded = true;

		}

		/// <summary>
		/// Collects descriptions of the locations in every unlocked folder. Locked folders are
		/// skipped by ReadAllFolder.
		/// </summary>
		public override LocationDescr[] GetAllLocations()
		{
            lock (this)
            {

                if (!m_bConnected)
                {
                    this.ThrowError(DeviceError.NoConnection);
                }
                ArrayList locations = new ArrayList();
                this.ReadAllFolder(locations);

                LocationDescr[] descriptions = new LocationDescr[locations.Count];
                for (int i = 0; i < locations.Count; i++)
                {
                    descriptions[i] = (LocationDescr)locations[i];
                }

                return descriptions;
            }
		}

		/// <summary>
		/// Creates each described location on the device under its folder and then writes its
		/// address, refrigerant and altitude attributes. A missing folder is created first. The
		/// refrigerant must exist in the device table, either by number or by alias, and an alias
		/// is replaced with its number before it is written.
		/// </summary>
		public override void LoadLocations(LocationDescr[] locations)
		{
			if (locations == null)
			{
				return;
			}
			if (locations.Length == 0)
			{
				return;
			}
			Log.Info("Ixmevik::LoadLocations " + locations.Length);

            // Builds the refrigerant name cache once. It reads through the Refrigerants getter,
            // which takes its own lock, before this method takes the lock.
            if (m_strAvailableRefrigerants == null)
            {
                byte[] refs = this.Refrigerants;
                int iRows = BitConverter.ToInt16(refs, 0);
                int iCols = BitConverter.ToInt16(refs, 2);
                // The table must have exactly 129 columns and a length that matches. For example,
                // 3 rows need 3 × 129 + 4 = 391 bytes.
                if (iCols != 129 || (iRows * iCols + 4) != refs.Length)
                {
                    this.ThrowError(DeviceError.Timeout);
                }
                m_strAvailableRefrigerants = new String[iRows];
                for (int iRow = 0; iRow < iRows; iRow++)
                {
                    int iLenNumber = 10;
                    int iLenAlias = 10;
                    // Scanning from index 9 down to 0 leaves each length at the lowest zero byte.
                    // A 10-byte field with no zero byte keeps length 10. The number sits at row
                    // offset 4 and the alias at row offset 14.
                    for (int i = 9; i >= 0; i--)
                    {
                        if ((refs[(iRow * iCols) + 4 + i]) == 0)
                        {
                            iLenNumber = i;
                        }
                        if ((refs[(iRow * iCols) + 14 + i]) == 0)
                        {
                            iLenAlias = i;
                        }
                    }
                    byte[] byNumber = new byte[iLenNumber];
                    byte[] byAlias = new byte[iLenAlias];
                    for (int i = 0; i < iLenNumber; i++)
                    {
                        byNumber[i] = refs[(iRow * iCols) + 4 + i];
                    }

                    for (int i = 0; i < iLenAlias; i++)
                    {
                        byAlias[i] = refs[(iRow * iCols) + 14 + i];
                    }
                    System.Text.Encoding enc = System.Text.Encoding.ASCII;
                    String strNumber = enc.GetString(byNumber);
                    String strAlias = enc.GetString(byAlias);
                    String strKaeltemittel = strNumber;
                    // Number "12" with alias "XY" becomes "12 (XY)". When the alias equals the
                    // number, only the number is kept.
                    if (strNumber != strAlias)
                    {
                        strKaeltemittel += " (" + strAlias + ")";
                    }
                    m_strAvailableRefrigerants[iRow] = strKaeltemittel;
                }
            }

            lock (this)
            {

                if (!m_bConnected)
                {
                    this.ThrowError(DeviceError.NoConnection);
                }
                foreach (LocationDescr location in locations)
                {
                    // An empty refrigerant skips the check. The loop does not stop at the first
                    // match, so a later alias match can still rewrite the name.
                    if (location.Refrigerant.Length > 0)
                    {
                        bool bFound = false;
                        for (int i = 0; i < m_strAvailableRefrigerants.Length; i++)
                        {
                            if (location.Refrigerant == m_strAvailableRefrigerants[i])
                            {
                                bFound = true;
                            }
                            if (m_strAvailableRefrigerants[i].EndsWith("(" + location.Refrigerant + ")"))
                            {
                                bFound = true;
                                String[] arNumAlias = m_strAvailableRefrigerants[i].Split(new char[] { ' ' });
                                // Keeps the text before the first space, which is the number part
                                // of the cached "number (alias)" entry.
                                location.Refrigerant = arNumAlias[0];
                            }
                        }
                        if (!bFound)
                        {
                            this.ThrowError(DeviceError.RefrigerantNotAvailable);
                        }
                    }

                    int iBytes = 8;
                    byte[] byCompare = new byte[iBytes];
                    byte[] byItemId = new byte[iBytes];
                    // Both IDs start as all 0xFF, which is the root item that the first folder
                    // enumeration starts from.
                    for (int i = 0; i < byItemId.Length; i++)
                    {
                        byCompare[i] = 0xff;
                        byItemId[i] = 0xff;
                    }
                    bool bFirst = true;
                    bool bFolderFound = false;
                    for (; ; )
                    {
                        byte[] byParams = new byte[iBytes + 2];
                        for (int i = 0; i < iBytes; i++)
                        {
                            byParams[i] = byItemId[i];
                        }
                        // Enumeration parameters: the current item ID, a flag (0 for the first
                        // child, 1 for the next sibling), and the item kind, here folders.
                        byParams[iBytes] = ((bFirst) ? ((byte)0x00) : ((byte)0x01));
                        byParams[iBytes + 1] = 0x01; // MTD_MT_FOLDER
                        byte[] byResponse = this.RPC(ProcID560.MTD_MEM_GETHITEM, byParams);
                        // A valid reply is exactly 4 status bytes plus the 8-byte ID. Anything
                        // else ends the folder scan.
                        if (byResponse == null || byResponse.Length != (iBytes + 4) || BitConverter.ToInt32(byResponse, 0) != 0)
                        {
                            break; // no more folders
                        }
                        for (int i = 0; i < iBytes; i++)
                        {
                            byItemId[i] = byResponse[i + 4];
                        }
                        byte[] byFolderInfo = this.RPC(ProcID560.GET_MEM_FOLDER, byItemId);
                        if (byFolderInfo == null || byFolderInfo.Length < 43)
                        {
                            break;
                        }
                        // The folder name is up to 12 UTF-16 characters at offset 15 of the folder
                        // record, trimmed, and compared without regard to case.
                        String strFolderName = ConvertByteToString(byFolderInfo, 15, 12).Trim();
                        if (strFolderName.ToLower() == location.strFolder.ToLower())
                        {
                            if (this.IsFolderLocked(byItemId))
                            {
                                this.ThrowError(DeviceError.FolderLocked);
                            }
                            for (int i = 0; i < iBytes; i++)
                            {
                                byCompare[i] = byItemId[i];
                            }
                            bFolderFound = true;
                            break;
                        }
                        bFirst = false;
                    }
                    if (!bFolderFound)
                    {
                        // Folder creation takes 26 bytes: 12 UTF-16 characters plus a 2-byte
                        // terminator. The reply holds the status and then the new 8-byte folder
                        // ID.
                        byte[] cf = new byte[26];
                        for (int i = 0; i < cf.Length; i++)
                        {
                            cf[i] = 0;
                        }
                        this.ConvertStringToByte(cf, 0, 12, location.strFolder);

                        byte[] byCfRv = this.RPC(ProcID560.MTD_MEM_CREATE_FOLDER, cf);
                        if (byCfRv == null || BitConverter.ToUInt32(byCfRv, 0) != 0)
                        {
                            // A failure here leaves the loop, so the remaining locations are not
                            // created.
                            break;
                        }
                        for (int i = 0; i < iBytes; i++)
                        {
                            byCompare[i] = byCfRv[i + 4];
                        }
                    }
                    // Location creation takes the parent folder ID followed by the same 26-byte
                    // name field. The reply carries the new location ID after the status.
                    byte[] cp = new byte[iBytes + 26];
                    for (int i = 0; i < cp.Length; i++)
                    {
                        cp[i] = 0;
                    }
                    for (int i = 0; i < iBytes; i++)
                    {
                        cp[i] = byCompare[i];
                    }
                    this.ConvertStringToByte(cp, iBytes, 12, location.strLocation);
                    byte[] byCplRv = this.RPC(ProcID560.MTD_MEM_CREATE_MEASPLACE, cp);

                    if (byCplRv == null || BitConverter.ToUInt32(byCplRv, 0) != 0)
                    {
                        break;
                    }
                    byte[] byItem = new byte[iBytes];
                    for (int i = 0; i < iBytes; i++)
                    {
                        byItem[i] = byCplRv[i + 4];
                    }
                    // The attribute write is only attempted. Its result is not checked.
                    this.SetLocationExtraData(byItem, location);
                }
            }
		}

		public override void ChangeLocation(LocationDescr location)
		{
            lock (this)
            {
                Log.Info("Ixmevik::ChangeLocation");

                if (!m_bConnected)
                {
                    this.ThrowError(DeviceError.NoConnection);
                }

                // Resolves the folder and location names to an item ID. A null result, such as a
                // missing or locked folder, leaves the device unchanged without any error.
                byte[] byItem = this.GetItemID(location.strFolder, location.strLocation);
                if (byItem != null)
                {
                    this.SetLocationExtraData(byItem, location);
                }
            }
		}

		/// <summary>
		/// Reads the item's attribute entries and reports true when a FolderType entry has bit 0
		/// set. A missing reply or a non-zero status counts as not locked.
		/// </summary>
		private bool IsFolderLocked(byte[] byItemID)
		{
			byte[] byData = this.RPC(ProcID560.GET_MEM_ITEMATTRDATA, byItemID);
			if (byData == null)
			{
				return false;
			}
			if (BitConverter.ToInt32(byData, 0) != 0)
			{
				return false;
			}
			int iPos = 4;
			while (iPos + 6 <= byData.Length)
			{
				ExtraID560 id = (ExtraID560)BitConverter.ToInt32(byData, iPos);
				int iDataLen = BitConverter.ToInt16(byData, iPos + 4);
				switch (id)
				{
					case ExtraID560.FolderType:
						{
							if ((byData[iPos + 6] & 0x0001) != 0)
							{
								return true;
							}
							break;
						}
				}
				iPos += iDataLen;
			}
			return false;
		}

		/// <summary>
		/// Read-modify-write of an item's attribute blob. It fetches the existing entries, patches
		/// the address, refrigerant and altitude fields in place, and writes the whole blob back,
		/// so entries with other tags are kept as they were.
		/// </summary>
		private bool SetLocationExtraData(byte[] byItemID, LocationDescr location)
		{
			int iBytes = 8;
			byte[] byData = this.RPC(ProcID560.GET_MEM_ITEMATTRDATA, byItemID);
			if (byData == null)
			{
				return false;
			}
			if (BitConverter.ToUInt32(byData, 0) != 0)
			{
				return false;
			}
			for (int iPos = 4; iPos + 6 <= byData.Length; iPos += BitConverter.ToInt16(byData, iPos + 4))
			{
				ExtraID560 id = (ExtraID560)BitConverter.ToInt32(byData, iPos);
				switch (id)
				{
					case ExtraID560.ObjectAddress:
						{
							// Address fields are UTF-16 slots. Name, road and city hold up to 20
							// characters each (42 bytes with terminator), and ZIP holds up to 10.
							// They sit 0, 42, 84 and 106 bytes into the entry data.
							ConvertStringToByte(byData, iPos + 6, 20, location.strName);
							ConvertStringToByte(byData, iPos + 6 + 42, 20, location.strRoad);
							ConvertStringToByte(byData, iPos + 6 + 84, 10, location.strZIP);
							ConvertStringToByte(byData, iPos + 6 + 106, 20, location.strCity);
							break;
						}
					case ExtraID560.Refrigerant:
						{
							byte[] byRefrigerent = Codepage.StringToAscii(location.Refrigerant, 437);
							int len = byRefrigerent.Length;
							if (len > 10) len = 10;
							// The 10-byte refrigerant field is cleared first, so a shorter name
							// leaves no stale characters. Longer names are cut to 10 bytes.
							for (int i = 0; i < 10; i++)
							{
								byData[iPos + i + 6] = 0;
							}
							for (int i = 0; i < len; i++)
							{
								byData[iPos + i + 6] = byRefrigerent[i];
							}
							break;
						}
					case ExtraID560.Altitude:
						{
							byte[] by = null;
							// A missing altitude is written as four zero bytes, which is also the
							// bit pattern of 0.0f.
							if (location.Altitude == null)
							{
								by = new byte[4];
								by[0] = 0;
								by[1] = 0;
								by[2] = 0;
								by[3] = 0;
							}
							else
							{
								by = BitConverter.GetBytes((float)location.Altitude);
							}
							for (int i = 0; i < 4; i++)
							{
								byData[iPos + i + 6] = by[i];
							}
							break;
						}
				}
			}
			// Write parameters: item ID, blob length as 4 bytes little-endian, then the blob
			// without its status word. For example, a 100-byte reply gives 96 data bytes and 108
			// parameter bytes.
			int iDataBytes = byData.Length - 4;
			byte[] byParams = new byte[iDataBytes + 4 + iBytes];
			for (int i = 0; i < iBytes; i++)
			{
				byParams[i] = byItemID[i];
			}
			byParams[iBytes + 0] = unchecked((byte)((iDataBytes) & 0xff));
			byParams[iBytes + 1] = unchecked((byte)((iDataBytes >> 8) & 0xff));
			byParams[iBytes + 2] = unchecked((byte)((iDataBytes >> 16) & 0xff));
			byParams[iBytes + 3] = unchecked((byte)((iDataBytes >> 24) & 0xff));
			for (int i = 0; i < iDataBytes; i++)
			{
				byParams[4 + iBytes + i] = byData[i + 4];
			}
			this.RPC(ProcID560.MTDL_MEM_SET_ITEMATTRDATA, byParams);
			return true;
		}

		/// <summary>
		/// Each entry is "folder\location". The location is removed when it is found, and then the
		/// folder is removed as well when it has become empty. Entries without a backslash make
		/// names[1] fail.
		/// </summary>
		public override void RemoveLocations(String[] strLocations)
		{
			Log.Info("Ixmevik::RemoveLocations");
            lock (this)
            {

                if (strLocations == null)
                {
                    return;
                }
                if (!m_bConnected)
                {
                    this.ThrowError(DeviceError.NoConnection);
                }
                // Invalidates the protocol cache so that the next GetAllProtocols walks the tree
                // again.
                m_bProtocolsLoaded = false;
                for (int iSel = 0; iSel < strLocations.Length; iSel++)
                {
                    String[] names = strLocations[iSel].Split(new char[] { '\\' });
                    byte[] itemID = this.GetItemID(names[0], names[1]);

                    if (itemID != null)
                    {
                        byte[] byResponse = this.RPC(ProcID560.MTD_MEM_ITEMREMOVE, itemID);
                        if (byResponse == null)
                        {
                            this.ThrowError(DeviceError.Timeout);
                        }
                        if (BitConverter.ToInt32(byResponse, 0) != 0)
                        {
                            this.ThrowError(DeviceError.Timeout);
                        }
                        Log.Info("Location " + strLocations[iSel] + " removed");
                    }
                    else
                    {
                        Log.Info("Location " + strLocations[iSel] + " not found on device.");
                    }

                    // A null location name asks GetItemID for the folder ID only if the folder
                    // holds no locations. A non-empty folder gives null and is left in place.
                    byte[] byParam = this.GetItemID(names[0], null);
                    if (byParam != null)
                    {
                        byte[] byResponse = this.RPC(ProcID560.MTD_MEM_ITEMREMOVE, byParam);
                        if (byResponse == null)
                        {
                            this.ThrowError(DeviceError.Timeout);
                        }
                        if (BitConverter.ToInt32(byResponse, 0) != 0)
                        {
                            this.ThrowError(DeviceError.Timeout);
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Finds the folder by case-insensitive name and refuses locked folders. It then either
		/// returns the named location's ID or, when strLocation is null, the folder's own ID, but
		/// only if the folder holds no locations. In every other case it returns null.
		/// </summary>
		private byte[] GetItemID(String strFolder, String strLocation)
		{
			Log.Info("Ixmevik::GetItemID " + strFolder + " " + strLocation);
			int iBytes = 8;
			byte[] byItemId = new byte[iBytes];
			for (int i = 0; i < iBytes; i++)
			{
				byItemId[i] = 0xff;
			}
			bool bFirst = true;
			bool bFolderFound = false;
			for (; ; )
			{
				byte[] byParams = new byte[iBytes + 2];
				for (int i = 0; i < iBytes; i++)
				{
					byParams[i] = byItemId[i];
				}
				byParams[iBytes] = ((bFirst) ? ((byte)0x00) : ((byte)0x01));
				byParams[iBytes + 1] = 0x01; // MTD_MT_FOLDER
				byte[] byResponse = this.RPC(ProcID560.MTD_MEM_GETHITEM, byParams);
				if (byResponse == null || byResponse.Length != (iBytes + 4)
						|| BitConverter.ToInt32(byResponse, 0) != 0)
				{
					break; // no more folders
				}
				for (int i = 0; i < iBytes; i++)
				{
					byItemId[i] = byResponse[i + 4];
				}
				byte[] byFolderInfo = this.RPC(ProcID560.GET_MEM_FOLDER, byItemId);
				if (byFolderInfo == null || byFolderInfo.Length < 43)
				{
					break;
				}
				String strFolderName = ConvertByteToString(byFolderInfo, 15, 12).Trim();
				{
					if (strFolder.ToLower() == strFolderName.ToLower())
					{
						bFolderFound = true;
						break;
					}
				}
				bFirst = false;
			}
			if (!bFolderFound)
			{
				Log.Info("Folder not found");
				return null;
			}
			{
				byte[] byData = this.RPC(ProcID560.GET_MEM_ITEMATTRDATA, byItemId);
				if (byData == null)
				{
					Log.Info("return 1");
					return null;
				}
				if (BitConverter.ToInt32(byData, 0) != 0)
				{
					Log.Info("return 2");
					return null;
				}
				int iPos = 4;
				while (iPos + 6 <= byData.Length)
				{
					ExtraID560 id = (ExtraID560)BitConverter.ToInt32(byData, iPos);
					int iDataLen = BitConverter.ToInt16(byData, iPos + 4);
					switch (id)
					{
						case ExtraID560.FolderType:
							{
								if ((byData[iPos + 6] & 0x0001) != 0)
								{
									Log.Info("incorrect folder type");
									return null;
								}
								break;
							}
					}
					iPos += iDataLen;
				}
			}
			bool bCreate = false;
			if (strLocation == null)
			{
				bCreate = true;
			}

			bFirst = true;
			// Turns the folder ID into the start ID for its children: the first unused 16-bit
			// level (0xFFFF) becomes 0, and the level after it is marked unused. For example, FF
			// FF in bytes 2 and 3 become 00 00, and bytes 4 and 5 become FF FF.
			for (int i = 0; i < iBytes; i += 2) // Little Endian
			{
				if (byItemId[i] == 0xff && byItemId[i + 1] == 0xff)
				{
					byItemId[i] = 0x00;
					byItemId[i + 1] = 0x00;
					byItemId[i + 2] = 0xff;
					byItemId[i + 3] = 0xff;
					break;
				}
			}
			{
				while (true)
				{
					byte[] byParams = new byte[iBytes + 2];
					for (int i = 0; i < iBytes; i++)
					{
						byParams[i] = byItemId[i];
					}
					byParams[iBytes] = ((bFirst) ? ((byte)0x00) : ((byte)0x01));
					byParams[iBytes + 1] = 0x03; // MTD_MT_MEASPLACE
					byte[] byResponse = this.RPC(ProcID560.MTD_MEM_GETHITEM, byParams);
					if (byResponse == null || byResponse.Length != (iBytes + 4)
							|| BitConverter.ToInt32(byResponse, 0) != 0)
					{
						break; // no more locations
					}
					for (int i = 0; i < iBytes; i++)
					{
						byItemId[i] = byResponse[i + 4];
					}
					byte[] byLocationInfo = RPC(ProcID560.GET_MEM_MEASPLACE, byItemId);
					if (byLocationInfo == null || byLocationInfo.Length < 43)
					{
						break;
					}
					// When the folder ID is wanted for removal, any location found means the
					// folder is not empty, and null is returned.
					if (bCreate)
					{
						Log.Info("Folder not empty " + strFolder);
						return null;
					}
					String strLocationName = ConvertByteToString(byLocationInfo, 15, 12).Trim();
					Log.Info("Location found " + strLocationName);
					// The comparison ignores case, like the folder match.
					if (strLocationName.ToLower() == strLocation.ToLower())
					{
						return byItemId;
					}
					bFirst = false;
				}
			}
			if (bCreate)
			{
				Log.Info("Remove folder " + strFolder);
				// Puts the unused marker back on the level that the start-ID step had set to zero,
				// so the returned ID names the folder itself again.
				byItemId[2] = 0xff;
				byItemId[3] = 0xff;
				return byItemId;
			}
			return null;
		}

		/// <summary>
		/// Walks the top level with an enumeration handle. With a null list it descends into every
		/// folder and collects stored logs. With a list it collects location descriptions, but only
		/// from unlocked folders.
		/// </summary>
		private void ReadAllFolder(ArrayList arrayLocations)
		{

			int iBytes = 8;

			byte[] byItemId = new byte[iBytes];
			for (int i = 0; i < iBytes; i++)
			{
				byItemId[i] = 0xff;
			}
			// All 0xFF is the root ID. The reply is the enumeration handle, and a leading int16 of
			// -1 or -2 means that there are no children.
			byte[] byRv = RPC(ProcID560.GET_MEM_NEWENUM, byItemId);
			int iSize = BitConverter.ToInt16(byRv, 0);
			if (iSize == -1 || iSize == -2)
			{
				return; // no folder defined
			}

			for (; ; )
			{
				// Each call returns the next child's 2-byte index. 0xFFFF, or a reply shorter than
				// 2 bytes, ends the enumeration.
				byte[] byFolder = RPC(ProcID560.GET_MEM_ENUMNEXT, byRv);
				if (byFolder.Length < 2
						|| (byFolder[0] == 0xff && byFolder[1] == 0xff))
				{
					break;
				}
				byte[] byFolderItem = new byte[iBytes];
				// A folder ID is its index in the first two bytes, with every deeper level marked
				// unused.
				for (int i = 2; i < iBytes; i++)
				{
					byFolderItem[i] = 0xff;
				}
				byFolderItem[0] = byFolder[0];
				byFolderItem[1] = byFolder[1];
				byte[] byFolderInfo = this.RPC(ProcID560.GET_MEM_FOLDER, byFolderItem);
				if (byFolderInfo == null || byFolderInfo.Length < 43)
				{
					break;
				}
				String strFolderName = ConvertByteToString(byFolderInfo, 15, 12).Trim();

				if (arrayLocations == null)
				{
					ReadLocationsInFolder(strFolderName, byFolderItem, null);
				}
				else if (!IsFolderLocked(byFolderItem))
				{
					ReadLocationsInFolder(strFolderName, byFolderItem, arrayLocations);
				}
			}
			// Releases the enumeration handle after the loop. The early return for an empty root
			// does not reach this call.
			this.RPC(ProcID560.MTD_MEM_ENUMRELEASE, byRv);
		}

		/// <summary>
		/// Enumerates the locations of one folder. With a null list it reads each location's
		/// altitude and then its stored logs. Otherwise it adds one LocationDescr per location,
		/// filled from the location's attributes.
		/// </summary>
		private void ReadLocationsInFolder(String strFolder,
			byte[] byFolderItem, ArrayList arrayLocations)
		{
			int iBytes = 8;
			byte[] byRv = this.RPC(ProcID560.GET_MEM_NEWENUM, byFolderItem);
			int iSize = BitConverter.ToInt16(byRv, 0);
			if (iSize == -1 || iSize == -2)
			{
				return; // no location defined
			}

			for (; ; )
			{
				byte[] byLocation = this.RPC(ProcID560.GET_MEM_ENUMNEXT, byRv);
				if (byLocation.Length < 2
						|| (byLocation[0] == 0xff && byLocation[1] == 0xff))
				{
					break;
				}
				byte[] byLocationItem = new byte[iBytes];
				for (int i = 0; i < iBytes; i++)
				{
					byLocationItem[i] = 0xff;
				}
				// Copies the parent ID up to its first 0xFF byte and places the child's 2-byte
				// index there. For folder 05 00 FF…, location index 02 00 gives 05 00 02 00 FF FF
				// FF FF.
				for (int i = 0; i < iBytes; i++)
				{
					if (byFolderItem[i] == 0xff)
					{
						byLocationItem[i] = byLocation[0];
						byLocationItem[i + 1] = byLocation[1];
						break;
					}
					byLocationItem[i] = byFolderItem[i];
				}
				byte[] byLocationInfo = RPC(ProcID560.GET_MEM_MEASPLACE, byLocationItem);
				if (byLocationInfo == null || byLocationInfo.Length < 43)
				{
					break;
				}
				String strLocationName = ConvertByteToString(byLocationInfo, 15, 12).Trim();
				// Single.MinValue stays as the altitude when the location has no Altitude entry.
				float fAltitude = Single.MinValue;
				if (arrayLocations == null)
				{
					// read the protocol list
					byte[] byOptInfo = RPC(ProcID560.GET_MEM_ITEMATTRDATA, byLocationItem);
					if (byOptInfo == null || BitConverter.ToInt32(byOptInfo, 0) != 0)
					{
						break;
					}
					int iPos = 4;
					while (iPos + 6 <= byOptInfo.Length)
					{
						ExtraID560 id = (ExtraID560)BitConverter.ToInt32(byOptInfo, iPos);
						int iDataLen = BitConverter.ToInt16(byOptInfo, iPos + 4);
						if (id == ExtraID560.Altitude)
						{
							fAltitude = BitConverter.ToSingle(byOptInfo, iPos + 6);
						}
						// A zero-length entry would never advance the offset, so the scan stops
						// there.
						if (iDataLen == 0)
						{
							break;
						}
						iPos += iDataLen;
					}
					ReadMeasureInfo(strFolder, strLocationName, byLocationItem, fAltitude);
				}
				else
				{
					// read the LocationDescription list

					LocationDescr location = new LocationDescr();
					location.strFolder = strFolder;
					location.strLocation = strLocationName;
					byte[] byOptInfo = RPC(ProcID560.GET_MEM_ITEMATTRDATA, byLocationItem);
					if (byOptInfo == null)
					{
						break;
					}
					if (BitConverter.ToUInt32(byOptInfo, 0) != 0)
					{
						break;
					}
					int iPos = 4;
					while (iPos + 6 <= byOptInfo.Length)
					{
						ExtraID560 id = (ExtraID560)BitConverter.ToInt32(byOptInfo, iPos);
						int iDataLen = BitConverter.ToInt16(byOptInfo, iPos + 4);
						switch (id)
						{
							case ExtraID560.ObjectAddress:
								{
									location.strName = ConvertByteToString(byOptInfo, iPos + 6, 20);
									location.strRoad = ConvertByteToString(byOptInfo, iPos + 6 + 42, 20);
									location.strZIP = ConvertByteToString(byOptInfo, iPos + 6 + 84, 20);
									location.strCity = ConvertByteToString(byOptInfo, iPos + 6 + 106, 20);
									break;
								}
							case ExtraID560.Refrigerant:
								{
									// Copies the 10-byte field and adds an eleventh zero byte, so
									// the conversion always sees a terminator.
									byte[] byRefrigerant = new byte[11];
									for (int i = 0; i < 10; i++)
									{
										byRefrigerant[i] = byOptInfo[iPos + 6 + i];
									}
									byRefrigerant[10] = 0;
									location.Refrigerant = Codepage.AsciiToString(byRefrigerant, 437);
									break;
								}
							case ExtraID560.Altitude:
								{
									location.Altitude = BitConverter.ToSingle(byOptInfo, iPos + 6);
									break;
								}
						}
						iPos += iDataLen;
					}
					arrayLocations.Add(location);
				}
			}

			this.RPC(ProcID560.MTD_MEM_ENUMRELEASE, byRv);

		}

		/// <summary>
		/// Enumerates the logs stored under one location and adds a Protocol560 to m_protocols for
		/// each. The protocol's type code comes from its LogCommonXData entry. Logs with either of
		/// two type codes also get a refrigerant amount, which GetRefrigerantAmount reads from the
		/// full log.
		/// </summary>
		private void ReadMeasureInfo(String strFolder,
			String strLocation, byte[] byLocationItem, float fAltitude)
		{
			int iBytes = 8;
			byte[] byRv = this.RPC(ProcID560.GET_MEM_NEWENUM, byLocationItem);
			int iSize = BitConverter.ToInt16(byRv, 0);
			if (iSize == -1 || iSize == -2)
			{
				return; // no protocol defined
			}

			for (; ; )
			{
				byte[] byProtocol = this.RPC(ProcID560.GET_MEM_ENUMNEXT, byRv);
				if (byProtocol.Length < 2
						|| (byProtocol[0] == 0xff && byProtocol[1] == 0xff))
				{
					break;
				}
				byte[] byProtocolItem = new byte[iBytes];
				for (int i = 0; i < iBytes; i++)
				{
					byProtocolItem[i] = 0xff;
				}
				// Builds the log ID from the location ID in the same way as locations are built
				// from folders: the first unused level receives the log's 2-byte index.
				for (int i = 0; i < iBytes; i++)
				{
					if (byLocationItem[i] == 0xff)
					{
						byProtocolItem[i] = byProtocol[0];
						byProtocolItem[i + 1] = byProtocol[1];
						break;
					}
					byProtocolItem[i] = byLocationItem[i];
				}
				byte[] byExtraInfo = RPC(ProcID560.GET_MEM_MEASLOGHEAD, byProtocolItem);
				if (byExtraInfo == null || byExtraInfo.Length < 62)
				{
					break;
				}
				byte[] byOptInfo = this.RPC(ProcID560.GET_MEM_ITEMATTRDATA, byProtocolItem);
				if (byOptInfo == null)
				{
					this.ThrowError(DeviceError.Timeout);
				}
				if (BitConverter.ToUInt32(byOptInfo, 0) != 0)
				{
					this.ThrowError(DeviceError.Timeout);
				}
				// Stays 5000 when the log has no LogCommonXData entry. Otherwise it is the entry's
				// first data byte plus 5000; a byte of 7, for example, gives 5007.
				int iTimeout = 5000;
				int iPos = 4;
				String strRefrigerant = string.Empty;
				while (iPos + 6 <= byOptInfo.Length)
				{
					ExtraID560 id = (ExtraID560)BitConverter.ToInt32(byOptInfo, iPos);
					int len = BitConverter.ToInt16(byOptInfo, iPos + 4);
					Device.Log.Info("ExtraID " + id);
					switch (id)
					{
						case ExtraID560.LogCommonXData:
							{
								iTimeout = byOptInfo[iPos + 6] + 5000;
								byte[] byTmp = new byte[10];
								for (int i = 0; i < 9; i++)
								{
									byTmp[i] = byOptInfo[iPos + 7 + i];
								}
								byTmp[9] = 0;
								strRefrigerant = Codepage.AsciiToString(byTmp, 437);
								break;
							}
					}
					iPos += len;
				}
				// The start and end times sit at offsets 27 and 35 of the log header, the same
				// offsets that ReadProtocol uses.
				DateTime dtStart = this.FiletimeToDateTime(BitConverter.ToInt64(byExtraInfo, 27)); // LogHeader.dtStart
				DateTime dtEnd = this.FiletimeToDateTime(BitConverter.ToInt64(byExtraInfo, 35)); // LogHeader.dtEnd

				LocationDescr location = new LocationDescr();
				location.strFolder = strFolder;
				location.strLocation = strLocation;
				location.Altitude = fAltitude;
				byte[] byId = new byte[iBytes];
				for (int i = 0; i < iBytes; i++)
				{
					byId[i] = byProtocolItem[i];
				}
				Protocol560 pro = new Protocol560(location, dtStart, dtEnd);
				pro.DeviceType = DeviceType.obbera523;
				pro.Type = iTimeout;
				pro.CanID = 0;
				pro.ID = byId;
				pro.LoggerPgm = string.Empty;
				pro.Refrigerant = strRefrigerant;
				// For type codes 5006 and 5007 this downloads the whole log through ReadProtocol,
				// so listing protocols can take a long time and reports block progress.
				pro.RefrigerantAmount = GetRefrigerantAmount(iTimeout, byId);

				m_protocols.Add(pro);
			}

			this.RPC(ProcID560.MTD_MEM_ENUMRELEASE, byRv);
		}

		/// <summary>
		/// Maps the type code to a sign: 5006 gives +1, 5007 gives -1, and other codes return 0
		/// without reading anything. It then reads the log into the protocol manager's object. The
		/// first float value of the first row whose channel ident is the refrigerant amount is
		/// converted to ISO units and returned with the sign applied.
		/// </summary>
		private float GetRefrigerantAmount(int iProtType, byte[] byID)
		{
			int iSign = 1;
			// check if protocol is a charge or discharge protocol
			switch (iProtType)
			{
				case 5006:
					{
						iSign = 1;
						break;
					}
				case 5007:
					{
						iSign = -1;
						break;
					}
				default:
					{
						return 0.0f;
					}
			}

			this.ReadProtocol(byID, _protocolManager.Protocol);
			if (_protocolManager.Protocol.MeasureDataRows.Count == 0)
			{
				return 0.0f;
			}
			IMeasureDataRow iRow = _protocolManager.Protocol.MeasureDataRows[0];
			foreach (IMeasureValue value in iRow.MeasureValues)
			{
				if ((int)value.Channel.Ident == (int)MeasIdent.MMS_REFR_AMOUNT
					&& value.MeasValueType == MeasValueType.IsFloat)
				{
					return (float)(iSign * Obbera.Library.Measurement.UnitConversion.UserToISO((float)value.ValueAsFloat, value.Channel.Unit));
				}
			}
			return 0.0f;
		}

		/// <summary>
		/// Removes the log with the stored 8-byte item ID. A non-zero status is reported as a
		/// timeout.
		/// </summary>
		public override void DeleteProtocol(Protocol protocol)
		{
			Log.Info("ixmevik::DeleteProtocol");
            lock (this)
            {
                if (!m_bConnected)
                {
                    this.ThrowError(DeviceError.NoConnection);
                }
                byte[] itemID = (byte[])protocol.ID;
                byte[] byRv = this.RPC(ProcID560.MTD_MEM_ITEMREMOVE, itemID);
                if (BitConverter.ToInt32(byRv, 0) != 0)
                {
                    this.ThrowError(DeviceError.Timeout);
                }
            }
		}

		/// <summary>
		/// Reads or writes the whole store image. The getter drops the first 8 bytes of the reply,
		/// which hold two ints that are read but not returned, and returns the rest.
		/// </summary>
		public  byte[] DeviceMemory
		{
			get
			{
				if (!m_bConnected)
				{
					this.ThrowError(DeviceError.NoConnection);
				}
                lock (this)
                {

                    byte[] byStoreData = this.RPC(ProcID560.GET_MEM_STORDEVIMG, null);
                    if (byStoreData == null)
                    {
                        MessageBox.Show("Error reading memory data");
                        this.ThrowError(DeviceError.Timeout);
                    }
                    int iStoreLength = BitConverter.ToInt32(byStoreData, 0);
                    int iDatelementLen = BitConverter.ToInt32(byStoreData, 4);
                    int len = byStoreData.Length - 8;
                    byte[] byRv = new byte[len];
                    for (int i = 0; i < len; i++)
                    {
                        byRv[i] = byStoreData[i + 8];
                    }

                    return byRv;
                }
			}

			set
			{
				if (!m_bConnected)
				{
					this.ThrowError(DeviceError.NoConnection);
				}
                lock (this)
                {

                    // The setter prefixes the image with its length as 4 little-endian bytes. It
                    // allows 120 s for the first reply and restores the old timeout afterwards.
                    int length = value.Length;
                    byte[] byData = new byte[length + 4];
                    byData[0] = unchecked((byte)((length) & 0xff));
                    byData[1] = unchecked((byte)((length >> 8) & 0xff));
                    byData[2] = unchecked((byte)((length >> 16) & 0xff));
                    byData[3] = unchecked((byte)((length >> 24) & 0xff));
                    for (int i = 0; i < length; i++)
                    {
                        byData[i + 4] = value[i];
                    }
                    int iOldTimeout = m_obberaProtokoll.Transactor.InitialTimeout;
                    m_obberaProtokoll.Transactor.InitialTimeout = 120000;
                    this.RPC(ProcID560.MTD_MEM_WRITE_STOREDEVIMG, byData);
                    m_obberaProtokoll.Transactor.InitialTimeout = iOldTimeout;
                }
			}
		}

		/// <summary>
		/// Writes text as UTF-16 little-endian, one character per 2 bytes, cut to iMaxLen
		/// characters and followed by a 2-byte zero terminator. A null text writes only the
		/// terminator. When the text fills the buffer to its end, the terminator write falls
		/// outside the array and the empty catch skips it.
		/// </summary>
		private void ConvertStringToByte(byte[] byData, int iStart, int iMaxLen, String strText)
		{
			if (strText == null)
			{
				byData[iStart + 0] = 0;
				byData[iStart + 1] = 0;
				return;
			}
			int iLen = strText.Length;
			if (iLen > iMaxLen) iLen = iMaxLen;
			for (int i = 0; i < iLen; i++)
			{
				char c = (char)strText[i];
				int ic = Convert.ToInt32(c);
				byData[iStart + 2 * i + 0] = (byte)(ic & 0xff);
				byData[iStart + 2 * i + 1] = (byte)((ic >> 8) & 0xff);
			}
			try
			{
				byData[iStart + 2 * iLen + 0] = 0;
				byData[iStart + 2 * iLen + 1] = 0;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reads up to iMaxLen UTF-16 little-endian characters from iStart. It stops at a zero
		/// character or when fewer than 2 bytes remain, so a short reply gives a shorter string
		/// instead of an error.
		/// </summary>
		private String ConvertByteToString(byte[] byData, int iStart, int iMaxLen)
		{
			String strText = string.Empty;
			for (int i = 0; i < iMaxLen; i++)
			{
				char c;
				try
				{
					c = BitConverter.ToChar(byData, iStart + 2 * i);
				}
				catch
				{
					break;
				}
				if (c == 0) break;
				strText += c;
			}
			return strText;
		}

		/// <summary>
		/// Adds a count of 100 ns ticks to the fixed epoch, the same conversion that the DateTime
		/// getter uses.
		/// </summary>
		private DateTime FiletimeToDateTime(Int64 uTicks)
		{
			DateTime dtRef = new DateTime(1601, 1, 1);
			TimeSpan ts = new TimeSpan(uTicks);
			dtRef = dtRef + ts;
			return dtRef;
		}

		private void OnProgressProtokoll(object sender, ProgressEventArgs e)
		{
			if (m_bProgress)
			{
				// Combines completed blocks with the progress of the block in flight. For example,
				// block 2 of 5 at 50 percent gives (200 + 50) / 5 = 50.
				int iTotal = (100 * m_iBlock + e.Percent) / m_cBlocks;
				OnProgress(this, new ProgressEventArgs(iTotal, 0));
			}
		}

		#region IRS232Texts

		/// <summary>
		/// The device has a fixed set of 4 print lines, indexed 0 to 3 by callers.
		/// </summary>
		public int GetPrintTextNumber()
		{
			if (!m_bConnected)
			{
				ThrowError(DeviceError.NoConnection);
			}
			return 4;
		}
		public int MaxPrintTextLength
		{
			get
			{
				if (!m_bConnected)
				{
					ThrowError(DeviceError.NoConnection);
				}
				int l = 24;
				return l;
			}
		}

		public string GetPrintText(int iLine)
		{
            if (!m_bConnected)
            {
                ThrowError(DeviceError.NoConnection);
            }
            if (m_bObbera523)
            {
                this.ThrowError(DeviceError.OtherObberaDevice);
            }
            lock (this)
            {
                try
                {
                    if (iLine >= 0 && iLine <= 3)
                    {
                        byte[] byParams = new byte[1];
                        byParams[0] = (byte)(iLine + 1);
                        byte[] byRv = RPC(ProcID560.GET_PRN_ADDITIONAL_LINE, byParams);
                        if (BitConverter.ToInt32(byRv, 0) != 0)
                        {
                            this.SetPrintText(iLine, string.Empty);
                            return string.Empty;
                        }
                        String strText = this.ConvertByteToString(byRv, 4, this.MaxPrintTextLength).Trim();
                        return strText;
                    }
                    ThrowError(DeviceError.InvalidResponse);
                }
                catch
                {
                }
                ThrowError(DeviceError.OutOfService);
                return null;
            }
		}

		/// <summary>
		/// The 52-byte parameter holds the line number (1 to 4), the text length, and up to 24
		/// UTF-16 characters with a terminator in bytes 2 to 51. A 24-character text ends exactly
		/// at byte 51.
		/// </summary>
		public void SetPrintText(int iLine, string strText)
		{
			if (!m_bConnected)
			{
				ThrowError(DeviceError.NoConnection);
			}
            lock (this)
            {
                if (iLine >= 0 && iLine <= 3)
                {
                    byte[] byParams = new byte[52];
                    for (int i = 0; i < 52; i++)
                    {
                        byParams[i] = 0;
                    }
                    byParams[0] = (byte)(iLine + 1);
                    // The length byte holds the full string length, even when the conversion below
                    // cuts the text to 24 characters.
                    byParams[1] = (byte)strText.Length;
                    ConvertStringToByte(byParams, 2, this.MaxPrintTextLength, strText);
                    byte[] byRv = this.RPC(ProcID560.SET_PRN_ADDITIONAL_LINE, byParams);
                    if (BitConverter.ToInt32(byRv, 0) != 0)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }
                    return;
                }
                this.ThrowError(DeviceError.InvalidResponse);
            }
		}

		#endregion IRS232Texts

		public override String ActualRefrigerant
		{
			get
			{
				if (!m_bConnected)
				{
					this.ThrowError(DeviceError.NoConnection);
				}

                lock (this)
                {
                    byte[] byParms = new byte[1];
                    byParms[0] = 0;
                    byte[] byRv = RPC(ProcID560.GET_MEM_ACTUALREFRIGERANT, byParms);
                    // Up to 20 UTF-16 characters from the start of the reply, trimmed.
                    String strText = ConvertByteToString(byRv, 0, 20).Trim();
                    return strText;
                }
			}
		}

		public override int PressureMode
		{
			get
			{
                lock (this)
                {
                    if (!m_bConnected)
                    {
                        this.ThrowError(DeviceError.NoConnection);
                    }
                    byte[] byRv = RPC(ProcID560.GET_PABS_PREL, null);
                    if (byRv == null)
                    {
                        // -2 marks a missing reply. Otherwise the first reply byte is returned as
                        // the mode.
                        return -2;
                    }
                    return byRv[0];
                }
            }
		}



		/// <summary>
		/// Clears the protocol cache and turns slave mode off on either transport. Only the USB
		/// object is disposed and cleared. The serial object comes from RS232.Instance and is kept.
		/// </summary>
		public override void Disconnect()
		{
            Log.Info("Disconnect");
            m_protocols.Clear();
            m_bProtocolsLoaded = false;
            if (m_usb != null)
            {
                SetSlaveMode(false);
                m_usb.Dispose();
                m_usb = null;
            }
            if (m_rs232 != null)
            {
                this.SetSlaveMode(false);
            }

            m_bConnected = false;
		}

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    if (disposing)
                    {
                        // free managed objects called by user
                        Disconnect();
                    }

                    _disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        #region Online

        /// <summary>
        /// Lists the channels shown on the device display. The reply is a 4-byte status, a channel
        /// count byte at offset 4, and then equal-sized records. Each record gives the unit at
        /// offset 9, a precision byte at 11 and a 2-byte text ID at 24, which is resolved to the
        /// channel name with a second request.
        /// </summary>
        public List<IOnlineChannel> GetOnlineChannels()
        {
            List<IOnlineChannel> listChannels = new List<IOnlineChannel>();

            if (!m_bConnected)
            {
                this.ThrowError(DeviceError.NoConnection);
            }

            lock (this)
            {
                byte[] byResponse = this.RPC(ProcID560.MTD_GETMEASVALUE_VIEWCHANNELS, null);
                if (byResponse == null)
                {
                    this.ThrowError(DeviceError.Timeout);
                }
                if (BitConverter.ToInt32(byResponse, 0) != 0)
                {
                    this.ThrowError(DeviceError.Timeout);
                }
                int iChannels = byResponse[4];
                // For example, 3 channels in a 95-byte reply give 30-byte records, so channel 1's
                // unit is read at 9 + 30 + 5 = 44. A count byte of 0 makes this division fail.
                int iLength = (byResponse.Length - 5) / iChannels;

                for (int i = 0; i < iChannels; i++)
                {
                    IOnlineChannel channel = new OnlineChannel();

                    byte[] byIds = new byte[2];
                    byIds[0] = byResponse[24 + iLength * i + 5];
                    byIds[1] = byResponse[25 + iLength * i + 5];
                    byte[] byChannelNames = RPC(ProcID560.MTD_TXT_GET_UNICSTR_BY_IDS, byIds);
                    if (BitConverter.ToInt32(byChannelNames, 0) != 0)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }
                    // The name reply is a 4-byte status followed by UTF-16 text, so the character
                    // count is half of the remaining bytes.
                    int iNamesLen = (byChannelNames.Length - 4) / 2;
                    channel.Name = this.ConvertByteToString(byChannelNames, 4, iNamesLen).Trim();
                    UInt16 uiUnit = BitConverter.ToUInt16(byResponse, 9 + iLength * i + 5);
                    channel.Unit = (Unit)uiUnit;
                    int iPrecision = byResponse[11 + iLength * i + 5] - m_AdditionalOnlineDigits;
                    if (iPrecision > 128)
                    {
                        iPrecision -= 256;
                    }
                    channel.Precision = iPrecision;

                    listChannels.Add(channel);
                }
                return listChannels;
            }
        }

        /// <summary>
        /// The online mode needs no setup: start and stop do nothing, readiness is reported at
        /// once, and the minimum cycle is a constant.
        /// </summary>
        public override int GetMinOnlineCycle()
        {
            return 2;
        }

        public override void StartOnline()
        {
        }

        public override bool IsOnlineReady()
        {
            return true;
        }

        public override void StopOnline()
        {
        }

        /// <summary>
        /// Reads the current display values with up to 4 attempts, 200 ms apart, each with a 1000
        /// ms initial timeout. Each record's 4 bytes at offset 5 are read both as an error code and
        /// as a float. A matching error code sets that error. A NaN value is marked as
        /// CampareCause, and anything else becomes a valid float reading.
        /// </summary>
        public List<IOnlineValue> GetOnlineValues()
        {
            if (!m_bConnected)
            {
                this.ThrowError(DeviceError.NoConnection);
            }

            lock (this)
            {
                int iAttemps = 1;
                byte[] byResponse;
                while (true)
                {
                    int iTmp = this.m_obberaProtokoll.Transactor.InitialTimeout;
                    this.m_obberaProtokoll.Transactor.InitialTimeout = 1000;
                    byResponse = this.RPC(ProcID560.MTD_GETMEASVALUE_VIEWCHANNELS, null);
                    this.m_obberaProtokoll.Transactor.InitialTimeout = iTmp;
                    if (byResponse != null)
                    {
                        break;
                    }
                    if (iAttemps >= 4)
                    {
                        this.ThrowError(DeviceError.Timeout);
                    }
                    System.Threading.Thread.Sleep(200);
                    iAttemps++;
                }
                if (BitConverter.ToInt32(byResponse, 0) != 0)
                {
                    this.ThrowError(DeviceError.Timeout);
                }
                int iChannels = byResponse[4];
                // Uses the same record layout as GetOnlineChannels. Record i starts at 5 + i ×
                // record length.
                int iLength = (byResponse.Length - 5) / iChannels;

                List<IOnlineValue> values = new List<IOnlineValue>();
                for (int i = 0; i < iChannels; i++)
                {
                    IOnlineValue value = new OnlineValue();
                    float fMeasValue = BitConverter.ToSingle(byResponse, iLength * i + 5 + 5);
                    int iError = BitConverter.ToInt32(byResponse, iLength * i + 5 + 5);
                    switch (iError)
                    {
                        case (int)MeasError.underrange:
                            {
                                value.MeasError = MeasError.underrange;
                                break;
                            }
                        case (int)MeasError.overrange:
                            {
                                value.MeasError = MeasError.overrange;
                                break;
                            }
                        case (int)MeasError.ZeroNotValid:
                            {
                                value.MeasError = MeasError.ZeroNotValid;
                                break;
                            }
                        case (int)MeasError.CampareCause:
                            {
                                value.MeasError = MeasError.CampareCause;
                                break;
                            }
                        case (int)MeasError.AdjustCause:
                            {
                                value.MeasError = MeasError.AdjustCause;
                                break;
                            }
                        case (int)MeasError.StabilityCause:
                            {
                                value.MeasError = MeasError.StabilityCause;
                                break;
                            }
                        case (int)MeasError.OutOfSpec:
                            {
                                value.MeasError = MeasError.OutOfSpec;
                                break;
                            }
                        default:
                            {
                                if (float.IsNaN(fMeasValue))
                                {
                                    value.MeasError = MeasError.CampareCause;
                                    break;
                                }
                                value.MeasError = MeasError.valid;
                                value.ValueAsFloat = fMeasValue;
                                value.MeasValueType = MeasValueType.IsFloat;
                                break;
                            }
                    }
                    values.Add(value);
                }
                return values;
            }
        }
        #endregion Online
    }
}
