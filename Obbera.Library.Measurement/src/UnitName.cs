/*
 * Looks up a display name for a unit in the assembly's resources under the key "Unit.<member
 * name>". It tries the current UI culture first, then the culture's first two letters, then no
 * prefix, and falls back to the enum name.
 */
using System;
using System.Resources;
using System.Globalization;

namespace Obbera.Library.Measurement
{
  public class UnitName
  {
    public static string GetLocalizedName(Unit unit)
    {
      // Duplicate codes and difference units share their counterparts' names, so 187 shows as
      // VolStrom and GradFdiff as GradF.
      unit = RemoveDuplicates(unit);

      string unitString = null;

      unitString = GetText(ResourceHandler.GetResourceManager(), "Unit." + unit);

      if (unitString != null)
        return unitString;

      return unit.ToString();
    }

    private static Unit RemoveDuplicates(Unit unit)
    {
      if (unit == UnitConversion.VolStromm3PerMinDuplicate) unit = Unit.VolStromm3PerMin;
      if (unit == UnitConversion.VolStromDuplicate) unit = Unit.VolStrom;
      if (unit == Unit.GradCdiff) unit = Unit.GradC;
      if (unit == Unit.GradFdiff) unit = Unit.GradF;

      return unit;
    }

    private static string GetText(ResourceManager rm, string strID)
    {
      string strRet = null;
      // A culture such as de-DE becomes DE_DE, so the keys tried are DE_DE.Unit.GradC, then
      // DE.Unit.GradC.
      string strCalcurrentCulture = System.Globalization.CultureInfo.CurrentUICulture.Name.ToUpper().Replace('-', '_');

      strRet = TryGetStringFromResourceManager(rm, strID, strCalcurrentCulture);

      if (strRet == null)
      {
        if (strCalcurrentCulture.Length >= 2)
          strRet = TryGetStringFromResourceManager(rm, strID, strCalcurrentCulture.Substring(0, 2));

        if (strRet == null)
        {
          strRet = TryGetStringFromResourceManager(rm, strID, null);

          if (strRet == null)
          {
            return null;
          }
        }
      }

      return strRet;
    }

    private static string TryGetStringFromResourceManager(ResourceManager rm, string strID, string strCulture)
    {
      if (rm == null)
        return null;

      string strRet = null;

      // Any exception thrown by the resource manager is treated as a missing string.
      try
      {
        if (strCulture != null)
        {
          strRet = rm.GetString(strCulture + "." + strID);
        }
        else
        {
          strRet = rm.GetString(strID);
        }
      }
      catch
      {
      }

      return strRet;
    }
  }
}
