using System;
using System.IO.Ports;
using System.Threading;

namespace Obbera.Base.Communication
{
    /// <summary>
    /// Provides the RS232 communication with a specified port 
    /// using instance: RS232 or specific instances of this class.
    /// </summary>
    /// <remarks>This class is still under development.</remarks>
    public class RS232 : ITransactor
    {
        #region instances

        private const int m_iReceiveBufferSize = 1024;
        private int _iPort;          //port number, returns -1 if not yet set
        private static int _iPortOpened; //port number, returns -1 if not yet set
        private bool m_bKilled;            //true when application is shut down. Transacting is no longer possible in this case.
        private int m_iInitialTimeout; //timeout in ms after sending request and waiting for reply
        private int m_iReceiveTimeout; //timeout for receive package
        private int m_iWaitCounter;
        private byte[] m_receiveBuffer;   //the buffer to receive bytes
        private int m_iReceivePointer;    //counter for bytes read
        private int m_iMaxBytes;          //maximum of bytes to read
        private static RS232 m_rs232Instance;    //standard instance of this class
        private byte[] m_byCache;  //possible bytes in cache to send later
        private System.Threading.Timer m_timerCache;
        private SerialPort m_serialPort;
        private int m_iBaudrate;
        private bool m_bUseObbera360Blocks;
        private bool m_bObbera350BT;
        #endregion

        #region Constructor

        /// <summary>
        /// It's a singleton class. Intialization will be in "static" section of https://msdn.microsoft.com/de-de/library/ms182409.aspx
        /// </summary>
        static RS232()
        {
            m_rs232Instance = new RS232();
        }

        private ManualResetEvent m_TransFlag = new ManualResetEvent(true);
        private ManualResetEvent m_startEvent = new ManualResetEvent(false);

        /// <summary>
        /// for singleton
        /// </summary>
        private RS232()
        {
            m_bUseObbera360Blocks = false;
            m_byCache = null;
            m_timerCache = null;
            m_iReceivePointer = 0;
            m_receiveBuffer = new byte[m_iReceiveBufferSize];
            m_bKilled = false;
            _iPortOpened = -1; //port to default if not opened
            _iPort = 1;        //port to default if not set

            //RS48 settings from product data sheet
            //Parity None
            //Stopbits 1
            //Databits 8
            //Handshake None
            //RTS Enable

            m_serialPort = new SerialPort();
            m_serialPort.ReadTimeout = 1000;
            m_serialPort.WriteTimeout = 1000;
            m_iInitialTimeout = 1000;
            m_iReceiveTimeout = 100;
            m_iBaudrate = 19200;
            m_serialPort.DataReceived += OnDataRecv;
        }


        #endregion Constructor


        #region Properties

        /// <summary>
        /// Provides the standard instance of this class. 
        /// To use a different instance of this class instatiate it using "new", see remarks.
        /// </summary>
        /// <remarks>The use of different instances of this class is not yet tested in all constellations.
        /// A RS232 instance could cause problems, if the port is different from the default.
        /// If the port of a RS232 instance is set to a different port as Instance port this will cause hang out. 
        /// You should check it using isPortavailable function(int).</remarks>
        public static RS232 Instance
        {
            get { return m_rs232Instance; }
        }

        /// <summary>
        /// Sets or gets the RS232 port to use.
        /// Valid Ports can be checked via isPortAvailable function.
        /// </summary>
        /// <remarks>The port can also be set implicitly using the open function with a port as parameter.</remarks>
        public int Port
        {
            get { return _iPort; }
            set { if (value > 0) _iPort = value; }
        }

        /// <summary>
        /// Sets or gets the timeout time in ms for first answer
        /// </summary>
        public int InitialTimeout
        {
            set { m_serialPort.ReadTimeout = value; m_iInitialTimeout = value; }
            get { return m_serialPort.ReadTimeout; }
        }

        /// <summary>
        /// Sets or gets the timeout time in ms for receive answer
        /// </summary>
        public int ReceiveTimeout
        {
            set { m_iReceiveTimeout = value; }
            get { return m_iReceiveTimeout; }
        }
        #endregion Properties


        #region Methods

        /// <summary>
        /// Transact sends a command and waits for a response for a specified time (initialTimeout ms)
        /// </summary>
        public byte[] Transact(byte[] bytesToSend)
        {
            //first discard the input and output buffers.
            m_serialPort.DiscardInBuffer();
            m_serialPort.DiscardOutBuffer();
            m_bUseObbera360Blocks = false;
            m_bObbera350BT = false;
            m_iReceivePointer = 0;   //counter, how many bytes are received
            m_iMaxBytes = Int32.MaxValue;

            try
            {
                m_serialPort.Write(bytesToSend, 0, bytesToSend.Length);
                
            }
            catch (Exception e)
            {
                throw new Exception("RS232 write failed "+e.Message);
            }
            m_iWaitCounter = m_iInitialTimeout;
            TimerCallback onCheck = new TimerCallback(CheckTimeout);
            m_TransFlag.Reset();
            m_iWaitCounter = m_iInitialTimeout;
            using (System.Threading.Timer recvTimer = new Timer(onCheck, null, 50, 50))
            {
                m_TransFlag.WaitOne();
            }
            onCheck = null;
            if (m_iReceivePointer == 0)
            {
                throw new Exception("RS232 no data received");
            }
            byte[] byRet = new byte[m_iReceivePointer];
            for (int i = 0; i < m_iReceivePointer; i++)
            {
                byRet[i] = m_receiveBuffer[i];
            }
            return byRet;
        }

        public void WriteCache(byte[] bytesToSend)
        {
            TimerCallback onCache = new TimerCallback(OnTimerCache);
            if (m_timerCache != null)
            {
                m_timerCache.Dispose();
            }
            m_timerCache = new System.Threading.Timer(onCache, null, 5000,Timeout.Infinite);
            m_byCache = bytesToSend;
        }

        private void CheckTimeout(object state)
        {
            m_iWaitCounter -= 50;
            if (m_iWaitCounter <= 0)
            {
                m_TransFlag.Set();
            }
        }

        private void OnDataRecv(object sender, SerialDataReceivedEventArgs e)
        {
            while (m_serialPort.BytesToRead > 0)
            {
                byte byRec = (byte)m_serialPort.ReadByte();
               
                //increase receivebuffer if required
                if (m_iReceivePointer >= m_receiveBuffer.Length)
                {
                    int iLength = m_receiveBuffer.Length + m_iReceiveBufferSize;
                    byte[] tempBuff = new byte[iLength];
                    for (int i = 0; i < m_receiveBuffer.Length; i++)
                    {
                        tempBuff[i] = m_receiveBuffer[i];
                    }
                    m_receiveBuffer = tempBuff;
                }
                m_receiveBuffer[m_iReceivePointer] = byRec;
                if (1 == m_iReceivePointer)
                {
                    if (m_receiveBuffer[0] == 0x7F && m_receiveBuffer[1] == 0x21)
                    {
                        //Obbera 350 BT Telegram id 
                        m_bObbera350BT = true;
                        m_iMaxBytes = 5;
                    }
                    else if (byRec == 0x80)
                    {
                        m_iMaxBytes = 3;
                        m_bUseObbera360Blocks = false;
                    }
                    else if (byRec > 0xC0)
                    {
                        m_iMaxBytes = 2 + byRec - 0xC0;
                        m_bUseObbera360Blocks = true;
                    }
                    else
                    {
                        m_bUseObbera360Blocks = false;
                    }
                }
                if (m_bObbera350BT)
                {
                    if (m_iReceivePointer == 4)
                    {
                        m_iMaxBytes = byRec + 0x0C;
                    }
                }
                else
                {
                    if (m_iReceivePointer == 5 && !m_bUseObbera360Blocks)
                    {
                        m_iMaxBytes = byRec + 8;
                    }
                }
                m_iReceivePointer++;   //incr pointer
                m_iWaitCounter = m_iReceiveTimeout;
                if (m_iMaxBytes <= m_iReceivePointer)
                {
                    m_TransFlag.Set();
                }
            }
        }
        #endregion Methods

        // checks, if a port (1-32) is available
        public static bool IsPortAvailable(int iPort)
        {
            if (iPort == _iPortOpened)
            {
                return true;
            }
            try
            {
                string strPort = "COM" + iPort.ToString();
                using (SerialPort test = new SerialPort(strPort))
                {
                    test.Open();
                    test.Close();
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public int Baudrate
        {
            set { m_iBaudrate = value; }
            get { return m_iBaudrate; }
        }

        public int Open()
        {
            if (m_bKilled)
            {
                return 1; //serialport killed, no further transact possible
            }

            //skip if already open
            if (_iPortOpened == _iPort)
            {
                return 0;
            }
            if (_iPortOpened > 0)
            {
                Close();
            }

            try
            {
                m_serialPort.PortName = "COM" + _iPort.ToString();
                m_serialPort.BaudRate = m_iBaudrate;
                m_serialPort.StopBits = StopBits.One;
                m_serialPort.Parity = Parity.None;
                m_serialPort.DtrEnable = true;
                m_serialPort.RtsEnable = true;
                m_serialPort.Handshake = Handshake.None;
                m_serialPort.Open();
                m_serialPort.DiscardInBuffer();
                m_serialPort.DiscardOutBuffer();
                _iPortOpened = _iPort;
            }
            catch (UnauthorizedAccessException)
            {
                return 2;
            }
            catch
            {
                //failed to open port 
                return 1;
            }
            return 0;
        }

        private void OnTimerCache(object state)
        {
            try
            {
                if (m_byCache != null)
                {
                    m_serialPort.Write(m_byCache, 0, m_byCache.Length);
                }
                m_byCache = null;
            }
            catch
            {
            }
            if (m_timerCache != null )
            {
                m_timerCache.Dispose();
            }
            m_timerCache = null;
        }

        public void Close()
        {
            //skip if no port is open
            if (_iPortOpened < 0)
            {
                return; //not a port opened
            }
            OnTimerCache(null);
            try
            {
                m_serialPort.Close();
            }
            catch
            {

            }
            _iPortOpened = -1;
        }

        public void Kill()
        {
            try
            {
                m_serialPort.Close();
            }
            catch
            {
            }
            _iPortOpened = -1;
            m_bKilled = true;
        }
    }
}
