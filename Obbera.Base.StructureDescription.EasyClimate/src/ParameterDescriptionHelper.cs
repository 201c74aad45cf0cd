/*
 * Holds the shared building steps used by every description class. CreateStandardGroup opens a
 * parameter group with two hidden name attributes and returns its id, which callers then add their
 * own attributes to. The three SetUserUnit methods read the preferred unit from an optional config
 * and set a float attribute's unit and trailing-text key. A null config always leads to the
 * fallback key: hPa, GradC or ms.
 */
using System;
using Obbera.Library.Measurement;


namespace Obbera.Base.StructureDescription.EasyClimate
{
	public sealed class ParameterDescriptionHelper
	{
		public static int CreateStandardGroup(Node nodeDescription, AttributeGroupType attributeGroupType)
		{
			int groupId = nodeDescription.CreateParameterGroupDescription(attributeGroupType);

			// Rows 200 and 210 put these two attributes after the low row numbers that callers
			// use. Only the name attribute passes true as the last argument.
			StringAttribute nameAttribute = nodeDescription.AddStringAttribute(groupId, 200, StringAttributeType.NodeName, 40, "00000", true);
			StringAttribute defaultName = nodeDescription.AddStringAttribute(groupId, 210, StringAttributeType.DefaultName, int.MaxValue, "", false);

			defaultName.IsVisible = false;
			nameAttribute.IsVisible = false;
			return groupId;
		}

		public static void SetUserUnitPressure(Obbera.DB.Config config, FloatAttribute floatAttribute)
		{

			// If config is null or prefers hPa, only the trailing text is set and the unit stays
			// unchanged. Otherwise the preferred unit is applied and the key is built from its
			// enum name, so a preferred unit X gives "Enum.Archive.Unit.X".
			if ((config == null) || (config.PreferedClimatePressure == Unit.hPa))
			{
				floatAttribute.TrailingText = "Enum.Archive.Unit.hPa";
			}
			else
			{
				floatAttribute.Unit = config.PreferedClimatePressure;
				floatAttribute.TrailingText = "Enum.Archive.Unit." + floatAttribute.Unit.ToString();
			}
		}

		public static void SetUserUnitTemperature(Obbera.DB.Config config, FloatAttribute floatAttribute)
		{
			// Only GradF changes the unit; any other preference falls back to the GradC text.
			if ((config != null) && (config.PreferedTemperature == Unit.GradF))
			{
				floatAttribute.Unit = Unit.GradF;
				floatAttribute.TrailingText = "Enum.Archive.Unit.GradF";
			}
			else
			{
				floatAttribute.TrailingText = "Enum.Archive.Unit.GradC";
			}
		}


		public static void SetUserUnitVelocity(Obbera.DB.Config config, FloatAttribute floatAttribute)
		{
			// Only VelocityE switches the unit, which gives "Enum.Archive.Unit.VelocityE". Any
			// other preference keeps the unit and shows "ms".
			if ((config != null) && (config.PreferedFlow == Unit.VelocityE))
			{
				floatAttribute.Unit = config.PreferedFlow;
				floatAttribute.TrailingText = "Enum.Archive.Unit." + floatAttribute.Unit.ToString();
			}
			else
			{
				floatAttribute.TrailingText = "Enum.Archive.Unit.ms";
			}
		}
	}
}
