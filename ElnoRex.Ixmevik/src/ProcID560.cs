/*
 * The procedure ids of the obbera 556/560 RPC and the ids of the extra item attributes. Their
 * numeric codes appear nowhere in the project: the values below only number the names, so this
 * driver cannot talk to a real 556/560 until the device's own codes are filled in.
 */
namespace ElnoRex.Ixmevik
{
    public enum ProcID560 : ushort
    {
        GET_DEVICE_TYPE = 1,
        GET_FIRMWARE_DATE,
        GET_FIRMWARE_VERSION,
        GET_MEM_ACTUALREFRIGERANT,
        GET_MEM_ENUMNEXT,
        GET_MEM_FOLDER,
        GET_MEM_ITEMATTRDATA,
        GET_MEM_MEASLOGCHANNEL,
        GET_MEM_MEASLOGDATA,
        GET_MEM_MEASLOGHEAD,
        GET_MEM_MEASPLACE,
        GET_MEM_NEWENUM,
        GET_MEM_STORDEVIMG,
        GET_PABS_PREL,
        GET_PRN_ADDITIONAL_LINE,
        GET_REFRIGERANT_STATE,
        GET_STGS_MAXNUMBERREFRIGERANTS,
        GET_STGS_REFRIGERANTS,
        GET_SYSTEM_SYSCLOCK,
        MTDL_MEM_SET_ITEMATTRDATA,
        MTD_GETMEASVALUE_VIEWCHANNELS,
        MTD_MEM_CREATE_FOLDER,
        MTD_MEM_CREATE_MEASPLACE,
        MTD_MEM_ENUMRELEASE,
        MTD_MEM_GETHITEM,
        MTD_MEM_ITEMREMOVE,
        MTD_MEM_WRITE_STOREDEVIMG,
        MTD_SO_SLAVEMODE,
        MTD_TXT_GET_UNICSTR_BY_IDS,
        SETL_STGS_REFRIGERANTS,
        SET_PRN_ADDITIONAL_LINE,
        SET_STGS_SINGLEREFRIGERANTS,
        SET_SYSTEM_SYSCLOCK
    }

    public enum ExtraID560
    {
        Altitude = 1,
        FolderType,
        LogCommonXData,
        ObjectAddress,
        Refrigerant
    }
}
