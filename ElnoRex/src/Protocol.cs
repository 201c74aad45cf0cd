/*
 * Describes one stored protocol: its location, start and end time, device type and several ids.
 * Protocols is a list that builds and appends such entries. The constructor takes only the
 * location and times. The rest start as unknown, null, zero or empty and are set through
 * properties, as Protocols.Add does in one call. Protocols keeps the Device passed to its
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace ElnoRex
{
    public class Protocol
    {

        #region fields
        private LocationDescr m_locationDescr;
        private DateTime m_timeStart;
        private DateTime m_timeEnd;
        private Interfaces.DeviceType m_deviceType;
        private object m_id; // db id
        private int m_iCanID; // serienspeicher
        private int m_iType;  // openfile
        private string m_strLoggerPgm;
        #endregion

        #region constructor
        /// <summary>
        /// Besides the three arguments, each field gets a fixed default. An entry made here has
        /// DeviceType unknown, ID null, CanID and Type 0, and an empty LoggerPgm.
        /// </summary>
        public Protocol(LocationDescr locationDescr,DateTime timeStart,DateTime timeEnd)
        {
            m_locationDescr=locationDescr;
            m_timeStart=timeStart;
            m_timeEnd=timeEnd;
            m_deviceType=Interfaces.DeviceType.unknown;
            m_id=null;
            m_iCanID=0;
            m_iType=0;
            m_strLoggerPgm=string.Empty;
        }
        #endregion

        #region public properties

        public LocationDescr Location
        {
            get
            {
                return m_locationDescr;
            }
            set
            {
                m_locationDescr=value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return m_timeStart;
            }
            set
            {
                m_timeStart=value;
            }
        }

        public DateTime EndTime
        {
            get
            {
                return m_timeEnd;
            }
            set
            {
                m_timeEnd=value;
            }
        }

        public Interfaces.DeviceType DeviceType
        {
            get
            {
                return m_deviceType;
            }
            set
            {
                m_deviceType=value;
            }
        }

        public object ID
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id=value;
            }
        }

        public int CanID
        {
            get
            {
                return m_iCanID;
            }
            set
            {
                m_iCanID=value;
            }
        }

        public int Type
        {
            get
            {
                return m_iType;
            }
            set
            {
                m_iType=value;
            }
        }

        public string LoggerPgm
        {
            get
            {
                return m_strLoggerPgm;
            }
            set
            {
                m_strLoggerPgm=value;
            }
        }
        #endregion

    }

    /// <summary>
    /// A List&lt;Protocol&gt;, so all list members apply; the extra Add only saves building the
    /// entry by hand.
    /// </summary>
    public class Protocols : List<Protocol>
    {
        private Device _device;

        public Protocols(Device device)
        {
            _device=device;
        }

        #region public methods

        /// <summary>
        /// Builds the entry through the constructor, copies the remaining arguments onto it,
        /// appends it and returns it so the caller can change it further. Nothing checks for
        /// duplicates, so adding the same values twice gives two entries.
        /// </summary>
        public Protocol Add(LocationDescr locationDescr,DateTime timeStart,DateTime timeEnd,Interfaces.DeviceType deviceType,int iCanID,object id,int iType,string strLoggerPgm)
        {
            Protocol protocol=new Protocol(locationDescr,timeStart,timeEnd);
            protocol.DeviceType=deviceType;
            protocol.CanID=iCanID;
            protocol.ID=id;
            protocol.Type=iType;
            protocol.LoggerPgm=strLoggerPgm;
            // With a single Protocol argument, this resolves to List<Protocol>.Add, not to this
            // overload.
            this.Add(protocol);
            return protocol;
        }

        #endregion
    }

}
