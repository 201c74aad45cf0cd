namespace ElnoRex
{
  /// <summary>
  /// Beschreibt einen Messort (Schornstein, Station) sowie weitere Eigenschaften
  /// </summary>
  public class LocationDescr
  {
    #region public f i e l d s
    /// <summary>
    /// Ordnernummer im Gerät
    /// </summary>
    public int CanID;
    /// <summary>
    /// Ordner
    /// </summary>
    public string strFolder;
    /// <summary>
    /// Messort
    /// </summary>
    public string strLocation;
    /// <summary>
    /// Kundenname
    /// </summary>
    public string strName;
    /// <summary>
    /// Strasse
    /// </summary>
    public string strRoad;
    /// <summary>
    /// PLZ
    /// </summary>
    public string strZIP;
    /// <summary>
    /// Ort
    /// </summary>
    public string strCity;
    /// <summary>
    /// Querschnittstyp
    /// </summary>
    public int CrossSectionType;
    /// <summary>
    /// Dimenson A des Querschnitts
    /// </summary>
    public float CrossDimA;
    /// <summary>
    /// Dimension B des Querschnitt
    /// </summary>
    public float CrossDimB;
    /// <summary>
    /// Zufluss oder Pitotrohr Faktor
    /// </summary>
    public float PitotFactor;
    /// <summary>
    /// Unpassend
    /// </summary>
    public float TempAmbAir;
    public float HumAmbAir;
    public float DewpAmbAir;
    public float AbsPressure;
    public string TelltaleNumber;
    /// <summary>
    /// Höhe
    /// </summary>
    public float? Altitude;
    /// <summary>
    /// Kältemittel (nur für Leckage)
    /// </summary>
    public string Refrigerant;
    public string Fuel;
    public bool IsActiveMeasurePlace;
    #endregion

    #region c o n s t r u c t o r
    /// <summary>
    /// Standardkonstruktor
    /// </summary>
    public LocationDescr()
    {
        strFolder=string.Empty;			// Ordner
        strLocation=string.Empty;			// Messort
        strName=string.Empty;		// Kundenname
        strRoad=string.Empty;		// Strasse
        strZIP=string.Empty;        // PLZ
        strCity=string.Empty;		// Ort
        TelltaleNumber=string.Empty;				// TelltaleNummer
        Refrigerant=string.Empty;					// Kaeltemittel
        CrossSectionType=0;			// Querschnittstyp
        CrossDimA=0;				// Dimension A des Querschnitt
        CrossDimB=0;				// Dimension B des Querschnitt
        PitotFactor=0;				// Zufluss oder Pitotrohr Faktor
        HumAmbAir=0;				// unpassend
        DewpAmbAir=0;				// unpassend
        AbsPressure=0;				// unpassend
        Altitude=0;				    // Höhe
        IsActiveMeasurePlace=false;
    }
    #endregion
    /// <summary>
    /// Liefert den Name des BaseOrders = Ordner+"\\"+Messort
    /// </summary>
    public string strDeleteName
    {
        get
        {
            return strFolder+"\\"+strLocation;
        }	
    }
  }

}
