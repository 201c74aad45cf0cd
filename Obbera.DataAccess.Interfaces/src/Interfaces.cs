using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using Obbera.Base;
using System.Resources;

namespace Obbera.DataAccess.Interfaces
{
  /// <summary>
  /// Database Exception
  /// </summary>
  public class DataAccessException : DbException
  {

    /// <summary>
    /// <see cref="DataAccessException"/>
    /// </summary>
    public DataAccessException(string message)
      : base(message)
    {
    }

    /// <summary>
    /// <see cref="DataAccessException"/>
    /// </summary>
    public DataAccessException(string message, System.Exception innerException)
      : base(message, innerException)
    {
    }
  }

  /// <summary>
  /// Defines a node based on its customer properties
  /// </summary>
  public class NodeDataSet
  {
    public string ID;
    public string Name;
    public NodeType Type;
    public string ParentNodeID;
    public string Comment;

    /// <summary>
    /// Customer properties of nodes
    /// </summary>
    public IDictionary<NodeProperty, string> Properties;

    /// <summary>
    /// Creates a new NodeDataSet containing an own instance of the properties dictionary
    /// </summary>
    public NodeDataSet()
    {
      Properties = new Dictionary<NodeProperty, string>();
    }
  }

  /// <summary>
  /// Database-Errors
  /// </summary>
  public enum DatabaseError
  {
    /// <summary>
    /// No error = successful
    /// </summary>
    NoError = 0,       // kein Fehler

    /// <summary>
    /// Not Connected to a DB
    /// </summary>
    NotConnected = 1,  // nicht verbunden

    /// <summary>
    /// Already Connected to a DB
    /// </summary>
    AlreadyConnected = 2,  // schon verbunden

    /// <summary>
    /// DB Cannot be opened
    /// </summary>
    CannotOpen = 3,    // DB kann nicht geöffnet werden

    /// <summary>
    /// Primary Key
    /// </summary>
    DuplicateKey = 4,  // DB Primary key existiert schon

    /// <summary>
    /// Max Rows of a Table in demo
    /// when reach this limit no additional record can be added
    /// </summary>
    MaxRowsInDemo = 5, // max. Anzahl an Rows in einer Tabelle reached

    /// <summary>
    /// General Error, Exits also in other classes
    /// </summary>
    GeneralError = 6,  // allgemeiner Fehler

    /// <summary>
    /// Illegal File, e.g Non JET DB File
    /// </summary>
    FileError = 7,
  }

  /// <summary>
  /// Allowed Databases
  /// </summary>
  public enum DatabaseType
  {
    /// <summary>
    /// JET, DB
    /// </summary>
    JET = 0, // Access File

    /// <summary>
    /// SQL Server DB
    /// </summary>
    SQLServer,
  }

  /// <summary>
  /// Implements the basic functions for conexion between a DB.
  /// need for being more open to future connections (e.g. new type B DB)
  /// </summary>
  public interface IDatabase
  {

    #region Database specific functions

    DatabaseError connectJET(String strJETFile);

    DatabaseError ConnectSQL(string strServer, string strInstance, string strDatabase, string strFile);

    void RemoveOldDeletedID();

    /// <summary>
    /// Converts the Input Language Depending to Output Language
    /// before Saving the DB
    /// </summary>
    void ConvertLocalization(FieldList fields, String[] strFieldsFloat, String[] strFieldsDate);

    DbConnection Connection { get; }

    DbCommand CreateDbCommand(string strCommand);

    DbDataAdapter CreateDbDataAdapter();

    /// <summary>
    /// Gets the Current DateTime of the connected Server
    /// </summary>
    string CurrentTimestamp { get; }

    /// <summary>
    /// Deletes records from a table
    /// </summary>
    /// <param name="strTable">
    /// The table from which you want to delete records
    /// </param>
    /// <param name="strColumn">
    /// The column to be checked when deleting records
    /// </param>
    /// <param name="strValue">
    /// The value to be checked when deleting records
    /// </param>
    int Delete(string strTable, string strColumn, string strValue);

    string ConnectionString { get; }



    #endregion Database specific functions

    /// <summary>
    /// DB Folder
    /// </summary>
    string Directory { get; }

    DatabaseError disconnect();

    DataSet FillDataSet(string strSelectCommand);

    DataSet FillDataSet(string tableName, FieldList fieldList, bool bExact, bool bImplicitStern);

    FieldList FillFromDataReader(DbDataReader reader, bool bInvariant);

    int GetNumberOfRows(string strTable);

    String MakeInsert(String table, FieldList fields);

    ResourceManager ResourceManager { get; }

    void ShowDBError(DbException e);

    bool ShowSQLErrors { get; set; }

    /// <summary>
    /// Database Type
    /// </summary>
    DatabaseType Type { get; }

    /// <summary>
    /// Database Path, only for AccessDB
    /// </summary>
    string DataFolder { get; }

    /// <summary>
    /// Zips the database folder into the backup folder; false on failure
    /// </summary>
    bool FullBackup();

  }


  /// <summary>
  /// Implements the basic functions for conexion between a DB.
  /// </summary>
  public interface IDatabaseConnection
  {
    NodeDataSet[] AllNodes { get; }
  }

  /// <summary>
  /// defines the existing properties of nodes
  /// </summary>
  public enum NodeProperty
  {
    /// <summary>
    /// Contact Name
    /// </summary>
    ContactName = 18001,

    /// <summary>
    /// Street Name and Number
    /// </summary>
    StreetNameAndNumber = 18002,

    /// <summary>
    /// Zip Code
    /// </summary>
    ZIP = 18003,

    /// <summary>
    /// City
    /// </summary>
    Town = 18004,

    /// <summary>
    /// Country
    /// </summary>
    Country = 188005,

    /// <summary>
    /// Telephone Number
    /// </summary>
    TelephoneNumber = 18006,

    /// <summary>
    /// Fax Number
    /// </summary>
    FaxNumber = 18007,

    /// <summary>
    /// Email Address
    /// </summary>
    EmailAddress = 18008,

    /// <summary>
    /// Latitude
    /// </summary>
    Latitude = 18009,

    /// <summary>
    /// Longitude
    /// </summary>
    Longitude = 18010,

    /// <summary>
    /// Altitude
    /// </summary>
    Altitude = 18011,

    /// <summary>
    /// Salutation (Mr, Mrs...)
    /// </summary>
    Salutation = 18020,

    /// <summary>
    /// Customer Number
    /// </summary>
    CustomerNumber = 18021,

    /// <summary>
    /// Customer Name
    /// </summary>
    CustomerOrCompanyName = 18022,

    /// <summary>
    /// Manufacturer, Produzent
    /// </summary>
    Manufacturer = 18030,

    CoolingDeviceType = 18031,

    CoolingDeviceManufacturer = 18032,

    CoolingDeviceSerialNumber = 18033,

    CoolingDeviceYearOfProduction = 18034,

    Refrigerant = 18035,

    FillingQuantityRefrigerant = 18036,

    FillingQuantityOil = 18037,

    MaxPressureHigh = 18038,

    MaxPressureLow = 18039
  }

  /// <summary>
  /// defines the existing node types
  /// </summary>
  public enum NodeType
  {
    /// <summary>
    /// Root Node
    /// </summary>
    Root = 1,

    /// <summary>
    /// Folder Node
    /// </summary>
    Folder = 2,

    /// <summary>
    /// Measuring Place Node
    /// </summary>
    MeasPlaceCooling = 3
  }
}
