using System;
using System.Threading;
using Obbera.Base.Communication;
using ElnoRex.Interfaces;

namespace ElnoRex
{
    /// <summary>
    /// Protokollklasse zum Obbera-Protokoll.<br></br>
    /// Diese Klasse ist "rudimentär" eine reine Vermittlungsklasse zwischen der eigentlichen Geräteklasse und der Transactor-Klasse zur Kommunikation.<br></br>
	/// <br>Instanceable: Yes</br>
    /// <br/>Aufgabe: Einen Transactor zuteilen und die Art der Kommunikation bestimmen, dabei kanalspezifische Informationen benutzen (z.b. CanID für Komforttemperatursonden, ID-Nummer beim Verwenden des 9070MHz-Funkmoduls)
    /// </summary>
    public class ObberaProtokoll
    {
        // Sendeblockgröße in Byte
        private const Int32 m_iMaxBlockSize = 120;
        private ITransactor m_oTransactor;
        private Int32 m_iCanID; 
        private bool m_bUseBlocks;
        private bool m_bUseObbera360Blocks;
        private byte m_byID;
        private bool m_bBluetooth;
        //Flag whether to check the header byte or not
        private bool m_bCheckHeader;
        private ProgressEventHandler m_oProgress;
        public event ProgressEventHandler Progress
        {
            add { ProgressEventHandler ProgressHandler = this.m_oProgress; ProgressEventHandler ProgressHandlerOld; do { ProgressHandlerOld = ProgressHandler; ProgressEventHandler ProgressHandlerNew = (ProgressEventHandler)System.Delegate.Combine(ProgressHandlerOld, value); ProgressHandler = Interlocked.CompareExchange<ProgressEventHandler>(ref this.m_oProgress, ProgressHandlerNew, ProgressHandlerOld); } while (ProgressHandler != ProgressHandlerOld); }
            remove { ProgressEventHandler ProgressHandler = this.m_oProgress; ProgressEventHandler ProgressHandlerOld; do { ProgressHandlerOld = ProgressHandler; ProgressEventHandler ProgressHandlerNew = (ProgressEventHandler)System.Delegate.Remove(ProgressHandlerOld, value); ProgressHandler = Interlocked.CompareExchange<ProgressEventHandler>(ref this.m_oProgress, ProgressHandlerNew, ProgressHandlerOld); } while (ProgressHandler != ProgressHandlerOld); }
        }
        private TransceiveEventHandler m_oTransceived;
        public event TransceiveEventHandler Transceived
        {
            add { TransceiveEventHandler TransceHandler = this.m_oTransceived; TransceiveEventHandler TransceHandlerOld; do { TransceHandlerOld = TransceHandler; TransceiveEventHandler TransceHandlerNew = (TransceiveEventHandler)System.Delegate.Combine(TransceHandlerOld, value); TransceHandler = Interlocked.CompareExchange<TransceiveEventHandler>(ref this.m_oTransceived, TransceHandlerNew, TransceHandlerOld); } while (TransceHandler != TransceHandlerOld); }
            remove { TransceiveEventHandler TransceHandler = this.m_oTransceived; TransceiveEventHandler TransceHandlerOld; do { TransceHandlerOld = TransceHandler; TransceiveEventHandler TransceHandlerNew = (TransceiveEventHandler)System.Delegate.Remove(TransceHandlerOld, value); TransceHandler = Interlocked.CompareExchange<TransceiveEventHandler>(ref this.m_oTransceived, TransceHandlerNew, TransceHandlerOld); } while (TransceHandler != TransceHandlerOld); }
        }

        /// <summary>
        /// Konstruktor zum ObberaProtokoll.
        /// </summary>
        public ObberaProtokoll() 
        {
            m_iCanID = 1;
            m_oTransactor = null;
            m_bUseBlocks = true;
            m_bUseObbera360Blocks = false;
            m_byID = 18;
            m_bBluetooth = false;
            m_bCheckHeader = false;
        }

        /// <summary>
        /// Gibt den ITransactor an.
        /// </summary>
		/// <sremarks>Readonly: No</sremarks>
        public ITransactor Transactor
        {
            get
            {
                return m_oTransactor;
            }
            set
            {
                m_oTransactor = value;

            }
        }

        /// <summary>
        /// The CheckHeader property.
        /// </summary>
		/// <sremarks>Readonly: No</sremarks>
        public bool CheckHeader
        {
            get
            {
                return m_bCheckHeader;
            }
            set
            {
                m_bCheckHeader = value;
            }
        }

        /// <summary>
        /// The UseBlocks property.
        /// </summary>
		/// <sremarks>Readonly: No</sremarks>
        public bool UseBlocks
        {
            get
            {
                return m_bUseBlocks;
            }
            set
            {
                m_bUseBlocks = value;
            }
        }

        /// <summary>
        /// The UseObbera360Blocks property.
        /// </summary>
		/// <sremarks>Readonly: No</sremarks>
        public bool UseObbera360Blocks
        {
            get
            {
                return m_bUseObbera360Blocks;
            }
            set
            {
                m_bUseObbera360Blocks = value;
            }
        }
        
        /// <summary>
        /// The ID property.
        /// </summary>
		/// <sremarks>Readonly: No</sremarks>
        public byte ID
        {
            get
            {
                return m_byID;
            }
            set
            {
                m_byID = value;
            }
        }
        
        /// <summary>
        /// The CanID property.
        /// </summary>
		/// <sremarks>Readonly: No</sremarks>
        public int CanID
        {
            get
            {
                return m_iCanID;
            }
            set
            {
                if (value > 0 && value < 256)
                {
                    m_iCanID = value;
                }
            }
        }

        /// <summary>
        /// The Bluetooth property.
        /// </summary>
		/// <sremarks>Readonly: No</sremarks>
        public bool Bluetooth
        {
            get
            {
                return m_bBluetooth;
            }
            set
            {
                m_bBluetooth = value;
            }
        }

        /// <summary>
        /// Creates the full package for sending by using the header defined by Obbera and add the additional header information.
        /// </summary>
        /// <param name="bytesToSend">Array of bytes to be send.</param>
        /// <param name="cbData">The amount of bytes to be send.</param>
        /// <returns>An array of bytes containing the complete package to be send.</returns>
        public byte[] SendCommand(byte[] bytesToSend, Int32 cbData)
        {
            // Einfaches Paket einpacken
            Byte[] sendBuffer = new Byte[cbData + 8];
            sendBuffer[0] = m_byID;
            sendBuffer[1] = 0x00;
            sendBuffer[2] = 0x00;
            sendBuffer[3] = 0x00;
            sendBuffer[4] = 0x01;
            sendBuffer[5] = (Byte)cbData;

            for (Int32 iData = 0; iData < cbData; iData++)
            {
                sendBuffer[iData + 6] = bytesToSend[iData];
            }
            //
            // CRC Summe anhängen (abhängig vom Protokoll)
            //

            UInt16 iCRC = 0x00;

            iCRC = GetCRC(sendBuffer, 6 + cbData);

            sendBuffer[cbData + 6] = ((byte)(iCRC & 0x00FF));
            sendBuffer[cbData + 7] = ((byte)(iCRC >> 8));

            return sendBuffer;
        }

        /// <summary>
        /// Creates the full package for sending by using the header defined by Obbera and add the additional header information.
        /// Handling of blocks of different sizes is considered.
        /// </summary>
        /// <param name="bytesToSend">Array of bytes to be send.</param>
        /// <param name="cbData">The amount of bytes to be send.</param>
        /// <returns>An array of bytes containing the complete package to be send.</returns>
        public byte[] TransceiveData(byte[] bytesToSend, Int32 cbData)
        {
            DateTime oStartTime = DateTime.Now;
            byte byIDInverse = (byte)((this.m_byID >> 4) + (this.m_byID << 4));

            #region LogMessages
            if (this.m_oTransceived != null)
            {
                string strTest;
                strTest = "SEND ";
                for (int i = 0; i < cbData; i++)
                {
                    strTest += bytesToSend[i].ToString("X02") + " ";
                }
                this.m_oTransceived(this, new TransceiveEventArgs(strTest));
            }
            #endregion LogMessages

            if (!m_bUseBlocks)
            {
                try
                {
                    Byte[] abyReceiveBuffer = this.m_oTransactor.Transact(bytesToSend);
                    #region LogMessages
                    if (this.m_oTransceived != null)
                    {
                        if (abyReceiveBuffer == null)
                        {
                            this.m_oTransceived(this, new TransceiveEventArgs("RECV null"));
                        }
                        else
                        {
                            string strTest;
                            strTest = "RECV ";
                            for (int i = 0; i < abyReceiveBuffer.Length; i++)
                            {
                                strTest += abyReceiveBuffer[i].ToString("X02") + " ";
                            }
                            this.m_oTransceived(this, new TransceiveEventArgs(strTest));
                        }

                    }
                    #endregion LogMessages
                    return abyReceiveBuffer;
                }
                catch (Exception oEx)
                {
                    #region LogMessages
                    if (this.m_oTransceived != null)
                    {
                        this.m_oTransceived(this, new TransceiveEventArgs(oEx.Message));
                    }
                    #endregion LogMessages
                }
                // Fehlerfall
                return null;
            }

            Int32 iRepeatCount = 0;
            while (true)
            {

                Byte[] abyReceiveBuffer = null;
                Byte[] abyData = null;

                Int32 cbBlockCount;
                Int32 cbBlockSize;
                Int32 iPercentNew = Int32.MinValue;
                bool bRepeat = false;

                if (m_bUseObbera360Blocks && cbData < 20)
                {
                    cbBlockCount = 1;
                    byte[] bySendBuffer = new byte[cbData + 2];
                    bySendBuffer[0] = this.m_byID;
                    bySendBuffer[1] = (byte)(0xc0 + cbData);

                    //
                    // Daten anhängen
                    //
                    for (Int32 iData = 0; iData < cbData; iData++)
                    {
                        bySendBuffer[iData + 2] = bytesToSend[iData];
                    }

                    try
                    {
                        abyReceiveBuffer = this.m_oTransactor.Transact(bySendBuffer);
                    }
                    catch (Exception oEx)
                    {
                        #region LogMessages
                        if (this.m_oTransceived != null)
                        {
                            this.m_oTransceived(this, new TransceiveEventArgs(oEx.Message));
                        }
                        #endregion LogMessages
                        return null;

                    }
                }
                else
                {


                    // Anzahl der Blöcke berechnen
                    cbBlockCount = (cbData + m_iMaxBlockSize - 1) / m_iMaxBlockSize;

                    // Alle Datenpakete einzeln senden
                    for (Int32 iBlock = 0; iBlock < cbBlockCount; iBlock++)
                    {
                        // Blockgröße bestimmen
                        cbBlockSize = cbData - iBlock * m_iMaxBlockSize;
                        if (cbBlockSize > m_iMaxBlockSize) cbBlockSize = m_iMaxBlockSize;

                        //
                        // Datenpaket für diesen Block erstellen
                        //

                        Byte[] bySendBuffer = new Byte[cbBlockSize + 8];
                        bySendBuffer[0] = m_byID;
                        bySendBuffer[1] = (Byte)((iBlock >> 8) & (0xFF));
                        bySendBuffer[2] = (Byte)(iBlock & (0xFF));
                        bySendBuffer[3] = (Byte)((cbBlockCount >> 8) & (0xFF));
                        bySendBuffer[4] = (Byte)(cbBlockCount & (0xFF));
                        bySendBuffer[5] = (Byte)cbBlockSize;

                        //
                        // Daten anhängen
                        //
                        for (Int32 iData = 0; iData < cbBlockSize; iData++)
                        {
                            bySendBuffer[iData + 6] = bytesToSend[iBlock * m_iMaxBlockSize + iData];
                        }

                        //
                        // CRC Summe anhängen (abhängig vom Protokoll)
                        //

                        UInt16 iCRC = 0x00;

                        iCRC = GetCRC(bySendBuffer, 6 + cbBlockSize);

                        bySendBuffer[cbBlockSize + 6] = ((byte)(iCRC & 0x00FF));
                        bySendBuffer[cbBlockSize + 7] = ((byte)(iCRC >> 8));

                        // Daten senden
                        try
                        {
                            abyReceiveBuffer = this.m_oTransactor.Transact(bySendBuffer);
                        }
                        catch (Exception oEx)
                        {
                            #region LogMessages
                            if (this.m_oTransceived != null)
                            {
                                this.m_oTransceived(this, new TransceiveEventArgs(oEx.Message));
                            }
                            #endregion LogMessages
                            return null;

                        }

                        if (abyReceiveBuffer == null)
                        {
                            #region LogMessages
                            if (this.m_oTransceived != null)
                            {
                                this.m_oTransceived(this, new TransceiveEventArgs("RECV null (no data received)"));
                            }
                            #endregion LogMessages
                            return null;
                        }

                        // Auf Fehler überprüfen
                        // Für einen funktionierenden Block kommt eine Kurzantwort
                        // Ein falscher Block kommt mit 0xFFFF
                        if (iBlock != cbBlockCount - 1)
                        {
                            if (abyReceiveBuffer.Length != 3)
                            {
                                #region LogMessages
                                if (this.m_oTransceived != null)
                                {
                                    this.m_oTransceived(this, new TransceiveEventArgs("RECV block information length not equal 3"));
                                }
                                #endregion LogMessages
                                return null;
                            }

                            if (abyReceiveBuffer[0] != byIDInverse)
                            {
                                #region LogMessages
                                if (this.m_oTransceived != null)
                                {
                                    this.m_oTransceived(this, new TransceiveEventArgs("RECV block information byte 0 is wrong"));
                                }
                                #endregion LogMessages
                                return null;
                            }

                            if (abyReceiveBuffer[1] != 0x80)
                            {
                                #region LogMessages
                                if (this.m_oTransceived != null)
                                {
                                    this.m_oTransceived(this, new TransceiveEventArgs("RECV block information byte 1 is wrong"));
                                }
                                #endregion LogMessages
                                return null;
                            }

                            // bei 0xFFFF Schleife neu durchlaufen, den aktuellen Block also erneut ausgeben
                            if (abyReceiveBuffer[2] == 0xFF)
                            {
                                iRepeatCount++;
                                if (iRepeatCount <= 3)
                                {
                                    iBlock--;
                                    continue;
                                }

                                #region LogMessages
                                if (this.m_oTransceived != null)
                                {
                                    this.m_oTransceived(this, new TransceiveEventArgs("RECV repeat counter 3"));
                                }
                                #endregion LogMessages
                                return null;
                            }
                        }
                    }
                }

                while (true)
                {
                    // Letzten Block holen
                    if (abyReceiveBuffer == null)
                    {
                        #region LogMessages
                        if (this.m_oTransceived != null)
                        {
                            this.m_oTransceived(this, new TransceiveEventArgs("RECV null (2)"));
                        }
                        #endregion LogMessages
                        return null;
                    }

                    // Auf Statuspaket überprüfen
                    if (abyReceiveBuffer.Length == 3)
                    {
                        if (abyReceiveBuffer[0] == byIDInverse && abyReceiveBuffer[1] == 0x80 && abyReceiveBuffer[2] == 0xFF && cbBlockCount == 1 && ++iRepeatCount <= 3)
                        {
                            bRepeat = true;
                            break;
                        }
                        else
                        {
                            #region LogMessages
                            if (this.m_oTransceived != null)
                            {
                                this.m_oTransceived(this, new TransceiveEventArgs("RECV null (3)"));
                            }
                            #endregion LogMessages
                            return null;
                        }
                    }

                    // Check for Obbera360 answer <n data> <n-1><n-2> ...
                    if (abyReceiveBuffer.Length > 3 && abyReceiveBuffer[1] > 0xc0)
                    {
                        abyReceiveBuffer[0] = abyReceiveBuffer[2];
                        return abyReceiveBuffer;
                    }

                    // Sonst muss mindestens die Headerlänge vorhanden sein
                    if (abyReceiveBuffer.Length < 8)
                    {
                        #region LogMessages
                        if (this.m_oTransceived != null)
                        {
                            this.m_oTransceived(this, new TransceiveEventArgs("RECV length thess than 8 bytes"));
                        }
                        #endregion LogMessages
                        return null;
                    }

                    if (m_bCheckHeader && !m_bBluetooth && (abyReceiveBuffer[0] != byIDInverse))
                    {
                        #region LogMessages
                        if (this.m_oTransceived != null)
                        {
                            this.m_oTransceived(this, new TransceiveEventArgs("RECV invalid first byte " + abyReceiveBuffer[0].ToString()));
                        }
                        #endregion
                        return null;
                    }

                    Int32 iBlock = (abyReceiveBuffer[1] << 8) + abyReceiveBuffer[2];
                    Int32 iBlockCount = (abyReceiveBuffer[3] << 8) + abyReceiveBuffer[4];
                    Int32 cbLength = abyReceiveBuffer[5];

                    if (cbLength + 8 != abyReceiveBuffer.Length)
                    {
                        #region LogMessages
                        if (this.m_oTransceived != null)
                        {
                            this.m_oTransceived(this, new TransceiveEventArgs("RECV wrong length information in header"));
                        }
                        #endregion LogMessages
                        return null;
                    }

                    if (iBlock >= iBlockCount)
                    {
                        // BlockError
                        #region LogMessages
                        if (this.m_oTransceived != null)
                        {
                            this.m_oTransceived(this, new TransceiveEventArgs("RECV block error"));

                        }
                        #endregion LogMessages
                        return null;
                    }

                    UInt16 iCRC = GetCRC(abyReceiveBuffer, abyReceiveBuffer.Length);

                    if (iCRC != 0)
                    {
                        // CRCError
                        #region LogMessages
                        if (this.m_oTransceived != null)
                        {
                            string strTest;
                            strTest = "RCRC ";

                            for (int i = 0; i < abyReceiveBuffer.Length; i++)
                            {
                                strTest += abyReceiveBuffer[i].ToString("X02") + " ";
                            }
                            this.m_oTransceived(this, new TransceiveEventArgs(strTest));
                            this.m_oTransceived(this, new TransceiveEventArgs("RECV invalid CRC"));
                        }
                        #endregion LogMessages
                        return null;
                    }

                    if (abyData != null)
                    {
                        int iLen = abyData.Length;
                        Byte[] buffer = new Byte[iLen + cbLength];
                        for (int i = 0; i < iLen; i++)
                        {
                            buffer[i] = abyData[i];
                        }
                        for (int i = 0; i < cbLength; i++)
                        {
                            buffer[iLen + i] = abyReceiveBuffer[i + 6];
                        }
                        abyData = buffer;
                    }
                    else
                    {
                        abyData = new Byte[cbLength];
                        for (int i = 0; i < cbLength; i++)
                        {
                            abyData[i] = abyReceiveBuffer[i + 6];
                        }
                    }

                    if (m_oProgress != null)
                    {
                        Int32 iPercent = 100 * (iBlock + 1) / iBlockCount;

                        if (iBlockCount < 3) iPercent = 0;

                        if (iPercent != iPercentNew)
                        {
                            iPercentNew = iPercent;
                            m_oProgress(this, new ProgressEventArgs(iPercent, 0));
                        }
                    }

                    // Noch nicht alles da?
                    if (iBlockCount - 1 == iBlock)
                    {
                        // Daten fertig
                        break;
                    }

                    byte[] abyRequest;
                    abyRequest = new Byte[3];
                    abyRequest[0] = m_byID;
                    abyRequest[1] = 0x80;
                    abyRequest[2] = 0x0f;
                    try
                    {
                        abyReceiveBuffer = this.m_oTransactor.Transact(abyRequest);
                    }
                    catch (Exception oEx)
                    {
                        #region LogMessages
                        if (this.m_oTransceived != null)
                        {
                            this.m_oTransceived(this, new TransceiveEventArgs(oEx.Message));
                        }
                        #endregion LogMessages
                        return null;
                    }
                }

                if (bRepeat)
                {
                    continue;
                }

                #region LogMessages
                if (this.m_oTransceived != null)
                {
                    if (abyData == null)
                    {
                        this.m_oTransceived(this, new TransceiveEventArgs("RECV null"));
                    }
                    else
                    {
                        int i;
                        string strTest;
                        strTest = "RECV ";
                        int cbDataTest = abyData.Length;
                        if (cbDataTest > 500)
                        {
                            cbDataTest = 500;
                        }
                        for (i = 0; i < cbDataTest; i++)
                        {
                            strTest += abyData[i].ToString("X02") + " ";
                        }
                        this.m_oTransceived(this, new TransceiveEventArgs(strTest));

                        TimeSpan ts;
                        ts = DateTime.Now - oStartTime;
                        this.m_oTransceived(this, new TransceiveEventArgs("TIME " + ts.TotalMilliseconds.ToString("F0") + " msec"));
                    }

                }
                #endregion LogMessages

                // Zum Schluß 0-Event werfen
                if (m_oProgress != null)
                {
                    m_oProgress(this, new ProgressEventArgs(0, 0));
                }

                return abyData;
            }

        }

        /// <summary>
        /// Diese Methode berechnet die Prüfsumme nach der Vorschrift von Obbera.
        /// </summary>
        /// <param name="bfData">Array of bytes to be send.</param>
        /// <param name="cbData">The amount of bytes to be send.</param>
        /// <returns>The calculated CRC checksum.</returns>
        private UInt16 GetCRC(Byte[] bfData, Int32 cbData)
        {
            unchecked
            {
                UInt16 iCRC = 0xffff;
                UInt16 wFlag;
                UInt16 wCRC;

                for (int bitpos = 0; bitpos < cbData; bitpos++)
                {
                    wCRC = 0;
                    int bitnr;
                    //  Komplette Nachricht wird byteweise abgearbeitet, von links nach rechts.
                    Byte cTemp = bfData[bitpos];

                    //	Iteration über die Bits des Bytes
                    for (bitnr = 0; bitnr < 8; bitnr++)
                    {
                        wFlag = (UInt16)(iCRC >> 15); // mask out MSB
                        wFlag ^= cTemp;				  // XOR MSB of CRC with next bit of prologue
                        wFlag &= 0x0001;		      // mask out all other bits (paranoia)

                        wCRC = wFlag;
                        wCRC |= (UInt16)(wFlag << 12);
                        wCRC |= (UInt16)(wFlag << 5);

                        // left shift CRC register
                        iCRC <<= 1;
                        iCRC ^= wCRC;

                        cTemp >>= 1;
                    }
                }

                /* reverse lower 16 bit of CRC */
                unchecked
                {
                    wCRC = (0);
                    for (int bitnr = (0); bitnr < 16; bitnr++)
                    {
                        wCRC |= (UInt16)(((iCRC & (0x8000)) >> (15 - bitnr)));
                        iCRC <<= 1;
                    }
                    /* return reversed CRC */
                    return wCRC;
                }
            }

        }

        /// <summary>
        /// Creates a package to be send with command and data (data part is specific for CanIDs, the command is forwarded to an instrument over the sensor port).
        /// </summary>
        /// <param name="iCommand">Command Index.</param>
        /// <param name="ulParam">Value to be send.</param>
        /// <returns>An array of bytes.</returns>
        public byte[] MakeCANSetCommandULONG(Int32 iCommand, UInt64 ulParam)
        {
            if (m_bBluetooth) // 9070Mhz
            {
                return new Byte[] { 0x7F, 0x21, 0x7F, 0x21, 0x04, (byte)m_iCanID, 0x01,
				 (byte)(iCommand & 0x00FF), (byte)((iCommand >> 8) & 0x00FF), 0x00,
				 (byte)(ulParam & 0xFF), (byte)((ulParam >> 8) & 0xFF), (byte)((ulParam >> 16) & 0xFF),
				 (byte)((ulParam >> 24) & 0xFF), 0x0D, 0x0A };
            }
            else  // USB
            {
                return new Byte[] { 0x02, (byte)m_iCanID, 0x00, (byte)(iCommand & 0x00FF), (byte)((iCommand >> 8) & 0x00FF), 0x00, 0x00,
				 0x04, 0x00, 0x00, 0x00, (byte)(ulParam & 0xFF), (byte)((ulParam >> 8) & 0xFF), (byte)((ulParam >> 16) & 0xFF),
				 (byte)((ulParam >> 24) & 0xFF) };
            }

        }

        /// <summary>
        /// Creates a package to be send with command and data (data part is specific for CanIDs, the command is forwarded to an instrument over the sensor port).
        /// </summary>
        /// <param name="iCommand">Command Index.</param>
        /// <param name="buffer">Value to be send.</param>
        /// <param name="iSubIndex">Sub-Index for command index.</param>
        /// <returns>An array of bytes.</returns>
        public byte[] MakeCANSetCommandBuffer(Int32 iCommand, Byte[] buffer, Int32 iSubIndex)
        {
            if (m_bBluetooth)
            {
                // Byternanzahl als Argument nötig
                int iToHugeLength = buffer.Length;
                byte[] btHugeRet = new byte[12 + iToHugeLength];
                int n;

                btHugeRet[0] = 0x7F;
                btHugeRet[1] = 0x21;
                btHugeRet[2] = 0x7F;
                btHugeRet[3] = 0x21;
                btHugeRet[4] = (byte)(iToHugeLength & 0x00FF);
                btHugeRet[5] = (byte)m_iCanID;
                btHugeRet[6] = 0x01;
                btHugeRet[7] = (byte)(iCommand & 0x00FF);
                btHugeRet[8] = (byte)((iCommand >> 8) & 0x00FF);
                btHugeRet[9] = (byte)(iSubIndex & 0x00FF);

                for (n = 0; n < iToHugeLength; n++)
                {
                    btHugeRet[10 + n] = buffer[n];
                }

                btHugeRet[10 + iToHugeLength] = 0x0D;
                btHugeRet[11 + iToHugeLength] = 0x0A;

                return btHugeRet;
            }
            else
            {
                int iLength = buffer.Length;
                Byte[] data = new Byte[11 + iLength];

                data[0] = 0x02;    // Always used when sending over USB
                data[1] = (byte)m_iCanID;
                data[2] = 0x00;    // Channel Index
                data[3] = (byte)(iCommand & 0x00FF);
                data[4] = (byte)((iCommand >> 8) & 0x00FF);

                data[5] = (byte)(iSubIndex & 0x00FF);
                data[6] = (byte)((iSubIndex >> 8) & 0x00FF);

                data[7] = (byte)(iLength & 0x000000FF);
                data[8] = (byte)(iLength >> 8 & 0x000000FF);
                data[9] = (byte)(iLength >> 16 & 0x000000FF);
                data[10] = (byte)(iLength >> 24 & 0x000000FF);

                for (int i = 0; i < iLength; i++)
                {
                    data[11 + i] = buffer[i];
                }

                return data;

            }


        }

        /// <summary>
        /// Creates a package to be send with command and data (data part is specific for CanIDs, the command is forwarded to an instrument over the sensor port).
        /// </summary>
        /// <param name="iCommand">Command Index.</param>
        /// <param name="buffer">Value to be send.</param>
        /// <returns>An array of bytes.</returns>
        public byte[] MakeCANSetCommandBuffer(Int32 iCommand, Byte[] buffer)
        {
            return MakeCANSetCommandBuffer(iCommand, buffer, 0);
        }

        /// <summary>
        /// Performs a transcieve with an instrument via Blocksend and checks the response package.
        /// </summary>
        /// <param name="iCommand">Command Index.</param>
        /// <param name="byBuffer">Value to be send.</param>
        /// <returns>If the response package checks positive, true, else false.</returns>
        public bool SimpleCANPut(Int32 iCommand, Byte[] byBuffer)
        {
            byte[] buffer = MakeCANSetCommandBuffer(iCommand, byBuffer, 0);
            byte[] answer = TransceiveData(buffer, buffer.Length);

            return CheckTSERINFO(answer);
        }

        /// <summary>
        /// Performs a transcieve with an instrument via Blocksend and checks the response package.
        /// </summary>
        /// <param name="iCommand">Command Index.</param>
        /// <param name="iSubIndex">Sub-Index for command index.</param>
        /// <param name="byBuffer">Value to be send.</param>
        /// <returns>If the response package checks positive, true, else false.</returns>
        public bool SimpleCANPut(Int32 iCommand, Int32 iSubIndex, Byte[] byBuffer)
        {
            byte[] buffer = MakeCANSetCommandBuffer(iCommand, byBuffer, iSubIndex);
            byte[] answer = TransceiveData(buffer, buffer.Length);

            return CheckTSERINFO(answer);
        }

        /// <summary>
        /// Performs a transcieve with an instrument via Blocksend. If the transmit succeeded, the package header is truncated.
        /// </summary>
        /// <param name="iCommand">Command Index.</param>
        /// <param name="iLength">Length value.</param>
        /// <returns>The payload data, or null if the response package does not check positive.</returns>
        public Byte[] SimpleCANGet(Int32 iCommand, Int32 iLength)
        {
            byte[] buffer = MakeCANGetCommand(iCommand, iLength);
            byte[] answer = TransceiveData(buffer, buffer.Length);

            Byte[] data = ExtractCANData(answer);
            if (data == null)
            {
                return null;
            }

            // Die CanID liefert hier die Längeninformation nicht vollständig unter Bluetooth, deshalb Prüfung nur unter USB
            if (!m_bBluetooth) // USB
            {
                if (data.Length != iLength)
                {
                    return null;
                }
            }

            return data;
        }

        /// <summary>
        /// Performs a transcieve with an instrument via Blocksend. If the transmit succeeded, the package header is truncated.
        /// </summary>
        /// <param name="iCommand">Command Index.</param>
        /// <param name="iLength">Length value.</param>
        /// <param name="iSubIndex">Sub-Index for command index.</param>
        /// <returns>The payload data, or null if the response package does not check positive.</returns>
        public Byte[] SimpleCANGet(Int32 iCommand, Int32 iLength, Int32 iSubIndex)
        {
            byte[] buffer = MakeCANGetCommand(iCommand, iLength, iSubIndex);
            byte[] answer = TransceiveData(buffer, buffer.Length);

            Byte[] data = ExtractCANData(answer);
            if (data == null)
            {
                return null;
            }

            // Die CanID liefert hier die Längeninformation nicht vollständig unter Bluetooth, deshalb Prüfung nur unter USB
            if (!m_bBluetooth) // USB
            {
                if (data.Length != iLength)
                {
                    return null;
                }
            }

            return data;
        }

        /// <summary>
        /// Method to create GET command package.
        /// </summary>
        /// <param name="iCommand">Command Index.</param>
        /// <param name="iBufferSize">Length information.</param>
        /// <param name="iSubIndex">Sub-Index for command index.</param>
        /// <returns>An array containing the command bytes.</returns>
        public byte[] MakeCANGetCommand(Int32 iCommand, Int32 iBufferSize, Int32 iSubIndex)
        {
            // CANID needed
            if (m_bBluetooth) // 9070Mhz
            {
                return new Byte[] { 0x7F, 0x21, 0x7F, 0x21, 0x01, (byte)m_iCanID, 0x00,
				 (byte)(iCommand & 0x00FF), (byte)((iCommand >> 8) & 0x00FF), (byte)(iSubIndex & 0x00FF),
				 0x00, 0x0D, 0x0A };
            }
            else   // USB
            {
                return new Byte[] { 0x82, (byte)m_iCanID, 0x00, (byte)(iCommand & 0x00FF), (byte)((iCommand >> 8) & 0x00FF),
				 (byte)(iSubIndex & 0x00FF), (byte)((iSubIndex >> 8) & 0x00FF), (byte)(iBufferSize & 0xFF), (byte)((iBufferSize >> 8) & 0xFF),
				 (byte)((iBufferSize >> 16) & 0xFF), (byte)((iBufferSize >> 24) & 0xFF) };
            }
        }

        /// <summary>
        /// Method to create GET command package.
        /// </summary>
        /// <param name="iCommand">Command Index.</param>
        /// <param name="iBufferSize">Length information.</param>
        /// <returns>An array containing the command bytes.</returns>
        public byte[] MakeCANGetCommand(Int32 iCommand, Int32 iBufferSize)
        {
            return MakeCANGetCommand(iCommand, iBufferSize, 0);
        }

        /// <summary>
        /// Method to retrieve the payload data from a received package (works independent from Bluetooth or USB connection, no header information needed).
        /// </summary>
        /// <param name="receiveBuffer">Array containing the received data.</param>
        /// <returns>An array containing the payload information.</returns>
        public Byte[] ExtractData(Byte[] receiveBuffer)
        {
            if (m_bBluetooth) // 9070Mhz
            {
                if (receiveBuffer == null)
                {
                    // Fehlerfall
                    return null;
                }
                if (receiveBuffer.Length < 12)
                {
                    // Fehlerfall
                    return null;
                }
                byte[] data = new Byte[receiveBuffer.Length - 12];
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = receiveBuffer[i + 10];
                }
                return data;
            }
            else   // USB
            {
                if (m_bUseBlocks)
                {
                    if (CheckTSERINFO(receiveBuffer) == false)
                    {
                        // Fehlerfall
                        return null;
                    }
                }
                if (receiveBuffer == null || receiveBuffer.Length < 4)
                {
                    // Fehlerfall
                    return null;
                }
                Int32 iDataLength = receiveBuffer.Length - 4;
                Byte[] abyData = new Byte[iDataLength];

                for (int i = 0; i < iDataLength; i++)
                {
                    abyData[i] = receiveBuffer[i + 4];
                }

                return abyData;
            }
        }

        /// <summary>
        /// Method to retrieve the payload data from a received package (works only in case of receiving data from a sensor over the sensor port).
        /// </summary>
        /// <param name="receiveBuffer">Array containing the received data.</param>
        /// <returns>An array containing the payload information.</returns>
        public Byte[] ExtractCANData(Byte[] receiveBuffer)
        {
            if (m_bBluetooth) // 9070Mhz
            {
                if (receiveBuffer == null)
                {
                    // Fehlerfall
                    return null;
                }
                if (receiveBuffer.Length < 12)
                {
                    // Fehlerfall
                    return null;
                }
                byte[] data = new Byte[receiveBuffer.Length - 12];
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = receiveBuffer[i + 10];
                }
                return data;
            }
            else   // USB
            {
                if (CheckTSERINFO(receiveBuffer) == false)
                {
                    // Fehlerfall
                    return null;
                }

                Int32 iDataLength = receiveBuffer.Length - 8;
                if (iDataLength <= 0)
                {
                    return null;
                }

                Byte[] abyData = new Byte[iDataLength];

                for (int i = 0; i < iDataLength; i++)
                {
                    abyData[i] = receiveBuffer[i + 8];
                }
                return abyData;
            }
        }

        /// <summary>
        /// Method to check the validity of retrieved data.
        /// </summary>
        /// <param name="receiveBuffer">Array containing the received data.</param>
        /// <returns>Check the type ID (in case of not communicating over Bluetooth).</returns>
        public bool CheckTSERINFO(Byte[] receiveBuffer)
        {
            if (m_bBluetooth)
            {
                return true;
            }

            if (receiveBuffer == null)
            {
                // Fehlerfall
                return false;
            }

            if (receiveBuffer.Length < 4)
            {
                return false;
            }

            if (receiveBuffer[0] != 0)
            {
                // Invalid TypeID
                return false;
            }

            return true;
        }
    }
}
