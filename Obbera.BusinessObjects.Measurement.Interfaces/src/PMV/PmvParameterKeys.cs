/*
 * Supplies string keys for PMV and PPD parameters, grouping each quantity's value or exponent
 * entry with its unit. The private constructor prevents instances.
 */
namespace Obbera.BusinessObjects.Measurement.Interfaces.PMV
{
  /// <summary>
  /// Tokens for accessing the Param collection.
  /// </summary>
  public class PmvParameterKeys
  {
    private PmvParameterKeys()
    {
      // Make default constructor private
    }

    /// <summary>
    /// These are static readonly rather than const, so callers read the strings from this assembly
    /// at run time instead of copying them in when they compile.
    /// </summary>
    public static readonly string Activity = "Activity";
    public static readonly string ActivityExp = "ActivityExp";
    public static readonly string ActivityUnit = "ActivityUnit";

    public static readonly string ClothIsolation = "ClothIsolation";
    public static readonly string ClothIsolationExp = "ClothIsolationExp";
    public static readonly string ClothIsolationUnit = "ClothIsolationUnit";

    public static readonly string PmvColumnIndex = "PmvColumnIndex";
    public static readonly string PmvUnit = "PmvUnit";
    public static readonly string PmvValue = "PmvValue";

    public static readonly string PpdColumnIndex = "PpdColumnIndex";
    public static readonly string PpdUnit = "PpdUnit";
    public static readonly string PpdValue = "PpdValue";
  }
}
