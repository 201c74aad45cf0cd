/*
 * Supplies string keys for WBGT parameters: a flag key plus value and unit key pairs for
 * radiation, ambient, humidity, WBGT and WBGT-S. The private constructor prevents instances.
 */
namespace Obbera.BusinessObjects.Measurement.Interfaces.WBGT
{
  /// <summary>
  /// Tokens for accessing the Param collection.
  /// </summary>
  public class WbgtParameterKeys
  {
    private WbgtParameterKeys()
    {
      // Make default constructor private
    }

    public static readonly string IsWbgtMeasurement = "IsWbgtMeasurement";

    /// <summary>
    /// The stored strings carry a Wbgt prefix that the field names lack, so RadiationValue holds
    /// "WbgtRadiationValue". Always look keys up through these fields.
    /// </summary>
    public static readonly string RadiationUnit = "WbgtRadiationUnit";
    public static readonly string RadiationValue = "WbgtRadiationValue";

    public static readonly string AmbientUnit = "WbgtAmbientUnit";
    public static readonly string AmbientValue = "WbgtAmbientValue";

    public static readonly string HumidityUnit = "WbgtHumidityUnit";
    public static readonly string HumidityValue = "WbgtHumidityValue";

    public static readonly string WbgtUnit = "WbgtUnit";
    public static readonly string WbgtValue = "WbgtValue";

    public static readonly string WbgtSUnit = "WbgtSUnit";
    public static readonly string WbgtSValue = "WbgtSValue";
  }
}
