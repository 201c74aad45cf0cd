/*
 * Copies values by reflection between the public instance properties of a driver type and archive
 * node data, in both directions. Each property of type bool, DateTime, float, byte, ushort, int,
 * long, ulong or string is matched by FindEnumValue to a member of the attribute enum for its
 * value kind. Properties with no matching member, or of other types, are skipped.
 * ConvertDriverClass2NodeData pushes the matched values through the archive tree description, so
 * it needs an instance built with that description. ConvertNodeData2DriverClass instead maps
 * attribute names to properties, then walks the node's parameter groups and resolves each
 * parameter's name through the group description with the private helpers before setting the
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.DA;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using System.Reflection;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;

namespace ElnoRex.Soldalin
{
    /// <summary>
    /// The type argument supplies the properties that are read or written. It has no constraint, so
    /// it may be a struct, which is why the reverse conversion takes it by ref and writes the
    /// result back.
    /// </summary>
    public class GenericStructToNodeConverter<TheDriverClass>
    {
        /// <summary>
        /// Required by ConvertDriverClass2NodeData and set only by the first constructor.
        /// </summary>
        protected IObberaArchiveTreeDescription ArchiveTreeDescription
        {
            get;
            set;
        }

        protected IStructureDescription DeviceStructureDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Each constructor fills only one of the two descriptions and leaves the other null.
        /// </summary>
        public GenericStructToNodeConverter(IObberaArchiveTreeDescription descr)
        {
            this.ArchiveTreeDescription = descr;
        }

        public GenericStructToNodeConverter(IStructureDescription descr)
        {
            this.DeviceStructureDescription = descr;
        }

        /// <summary>
        /// For each matched property, reads its value from nativeDriverClass and writes it into
        /// data through the setter for its kind. The value is converted first: bool becomes a byte,
        /// float and byte become float, ushort and int become UInt16, and long and ulong become
        /// Int64.
        /// </summary>
        public void ConvertDriverClass2NodeData(ref ArchiveNodeData data, TheDriverClass nativeDriverClass)
        {
            // An instance made with the IStructureDescription constructor fails this demand before
            // any property is touched.
            NValidate.Framework.Demand.That(this.ArchiveTreeDescription, "ArchiveTreeDescription").IsNotNull();

            // adding all properties of the genericObject to the data
            PropertyInfo[] props = typeof(TheDriverClass).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo pi in props)
            {
                if (pi.PropertyType == typeof(bool))
                {
                    // The initial value is never passed on, because the setter runs only when
                    // FindEnumValue returns true, and then typ holds the found member; the same
                    // holds in every branch below.
                    BoolAttributeType typ = BoolAttributeType.T770DF__00000c38;
                    if (this.FindEnumValue<BoolAttributeType>(pi.Name, ref typ))
                    {
                        // Convert.ToByte turns true into 1 and false into 0.
                        ArchiveTreeDescription.SetBoolValueToNodeData(data, typ, Convert.ToByte(pi.GetValue(nativeDriverClass, null)));
                    }
                }
                else if (pi.PropertyType == typeof(DateTime))
                {
                    DateTimeAttributeType typ = DateTimeAttributeType.T770DF__00005468;
                    if (this.FindEnumValue<DateTimeAttributeType>(pi.Name, ref typ))
                    {
                        ArchiveTreeDescription.SetDateTimeValueToNodeData(data, typ, (DateTime)pi.GetValue(nativeDriverClass, null));
                    }
                }
                else if ( pi.PropertyType == typeof(float) || pi.PropertyType == typeof(byte))
                {
                    FloatAttributeType typ = FloatAttributeType.FG_AmbientTemp;
                    if (this.FindEnumValue<FloatAttributeType>(pi.Name, ref typ))
                    {
                        // byte properties are widened to float here, e.g. 200 becomes 200.0f.
                        ArchiveTreeDescription.SetFloatValueToNodeData(data, typ, Convert.ToSingle(pi.GetValue(nativeDriverClass, null)));
                    }
                }
                else if (pi.PropertyType == typeof(ushort) || pi.PropertyType == typeof(int))
                {
                    IntegerAttributeType typ = IntegerAttributeType.FP_BL_RefTemp;
                    if (this.FindEnumValue<IntegerAttributeType>(pi.Name, ref typ))
                    {
                        // Convert.ToUInt16 throws OverflowException for an int below 0 or above
                        // 65535.
                        ArchiveTreeDescription.SetIntegerValueToNodeData(data, typ, Convert.ToUInt16(pi.GetValue(nativeDriverClass, null)), false);
                    }
                }
                else if (pi.PropertyType == typeof(long) || pi.PropertyType == typeof(ulong))
                {
                    LongAttributeType typ = LongAttributeType.FDEV_Av_DEV__00000e38;
                    if (this.FindEnumValue<LongAttributeType>(pi.Name, ref typ))
                    {
                        // A ulong above Int64.MaxValue makes Convert.ToInt64 throw
                        // OverflowException.
                        ArchiveTreeDescription.SetLongValueToNodeData(data, typ, Convert.ToInt64(pi.GetValue(nativeDriverClass, null)), false);
                    }
                }
                else if (pi.PropertyType == typeof(string))
                {
                    StringAttributeType typ = StringAttributeType.ObberaMeasurementDocument_Id_Instrument;
                    if (this.FindEnumValue<StringAttributeType>(pi.Name, ref typ))
                    {
                        // A null property value is passed on as null.
                        ArchiveTreeDescription.SetStringValueToNodeData(data, typ, pi.GetValue(nativeDriverClass, null) as string);
                    }
                }
            }
        }

        /// <summary>
        /// First builds one name-to-property map per value kind, keyed by the TypeToString text of
        /// the matched enum member. Then it sets every property whose key equals the name of a
        /// parameter found in data. Parameters without a matching property, and properties without
        /// a matching parameter, are left alone.
        /// </summary>
        public void ConvertNodeData2DriverClass(ref TheDriverClass nativeDriverClass, IArchiveNodeData data)
        {
            Dictionary<string, PropertyInfo> boolValues = new Dictionary<string, PropertyInfo>();
            Dictionary<string, PropertyInfo> dateValues = new Dictionary<string, PropertyInfo>();
            Dictionary<string, PropertyInfo> floatValues = new Dictionary<string, PropertyInfo>();
            Dictionary<string, PropertyInfo> intValues = new Dictionary<string, PropertyInfo>();
            Dictionary<string, PropertyInfo> longValues = new Dictionary<string, PropertyInfo>();
            Dictionary<string, PropertyInfo> stringValues = new Dictionary<string, PropertyInfo>();

            PropertyInfo[] props = typeof(TheDriverClass).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo pi in props)
            {
                if (pi.PropertyType == typeof(bool) || pi.PropertyType == typeof(byte))
                {
                    BoolAttributeType typ = BoolAttributeType.T770DF__00000c38;
                    if (this.FindEnumValue<BoolAttributeType>(pi.Name, ref typ))
                    {
                        // Indexer assignment means a later property matching the same member
                        // replaces an earlier one, so only one property receives that parameter;
                        // the same holds for every map below.
                        boolValues[typ.TypeToString()] = pi;
                    }
                }
                else if (pi.PropertyType == typeof(DateTime))
                {
                    DateTimeAttributeType typ = DateTimeAttributeType.T770DF__00005468;
                    if (this.FindEnumValue<DateTimeAttributeType>(pi.Name, ref typ))
                    {
                        dateValues[typ.TypeToString()] = pi;
                    }
                }
                else if (pi.PropertyType == typeof(float))
                {
                    FloatAttributeType typ = FloatAttributeType.FG_AmbientTemp;
                    if (this.FindEnumValue<FloatAttributeType>(pi.Name, ref typ))
                    {
                        floatValues[typ.TypeToString()] = pi;
                    }
                }
                else if (pi.PropertyType == typeof(ushort) || pi.PropertyType == typeof(int))
                {
                    IntegerAttributeType typ = IntegerAttributeType.FP_BL_RefTemp;
                    if (this.FindEnumValue<IntegerAttributeType>(pi.Name, ref typ))
                    {
                        intValues[typ.TypeToString()] = pi;
                    }
                }
                else if (pi.PropertyType == typeof(long) || pi.PropertyType == typeof(ulong))
                {
                    LongAttributeType typ = LongAttributeType.FDEV_Av_DEV__00000e38;
                    if (this.FindEnumValue<LongAttributeType>(pi.Name, ref typ))
                    {
                        longValues[typ.TypeToString()] = pi;
                    }
                }
                else if (pi.PropertyType == typeof(string))
                {
                    StringAttributeType typ = StringAttributeType.ObberaMeasurementDocument_Id_Instrument;
                    if (this.FindEnumValue<StringAttributeType>(pi.Name, ref typ))
                    {
                        stringValues[typ.TypeToString()] = pi;
                    }
                }
            }

            // Boxing once matters when TheDriverClass is a struct: PropertyInfo.SetValue then
            // changes this single box, and unboxing it at the end carries every change back to the
            // caller, whereas setting on the struct variable directly would only change temporary
            // copies.
            object target = nativeDriverClass;
            foreach (IParameterGroupData group in data.ParameterGroups)
            {
                // DescriptionId is used as a position in the description's group sequence;
                // ElementAt throws ArgumentOutOfRangeException when it lies outside.
                IParameterGroupDescriptionData grpDesc = data.Description.ParameterGroups.ElementAt(group.DescriptionId);
                foreach (IBoolData b in group.BoolParameters)
                {
                    // Parameters are named through the group description by their DescriptionId,
                    // not by a name of their own.
                    string name = GetBoolParameterName(grpDesc, b);
                    if (boolValues.ContainsKey(name))
                    {
                        boolValues[name].SetValue(target, b.Value, null);
                    }
                }

                foreach (IDateTimeData d in group.DateTimeParameters)
                {
                    string name = GetDateTimeParameterName(grpDesc, d);
                    if (dateValues.ContainsKey(name))
                    {
                        dateValues[name].SetValue(target, d.Value, null);
                    }
                }

                foreach(IFloatData f in group.FloatParameters)
                {
                    string name = GetFloatParameterName(grpDesc, f);
                    if (floatValues.ContainsKey(name))
                    {
                        floatValues[name].SetValue(target, f.Value, null);
                    }
                }

                foreach (IIntData i in group.IntParameters)
                {
                    string name = GetIntegerParameterName(grpDesc, i);
                    if (intValues.ContainsKey(name))
                    {
                        intValues[name].SetValue(target, i.Value, null);
                    }
                }

                foreach (ILongData l in group.LongParameters)
                {
                    string name = GetLongParameterName(grpDesc, l);
                    if (longValues.ContainsKey(name))
                    {
                        longValues[name].SetValue(target, l.Value, null);
                    }
                }

                foreach (IStringData s in group.StringParameters)
                {
                    string name = GetStringParameterName(grpDesc, s);
                    if (stringValues.ContainsKey(name))
                    {
                        stringValues[name].SetValue(target, s.Value, null);
                    }
                }
            }
            nativeDriverClass = (TheDriverClass)target;
        }

        /// <summary>
        /// finds an parameter with <param name="name"></param>. If found the value is set to the enum value given by reference. 
        /// </summary>
        public bool FindEnumValue<attribType>(string name, ref attribType retval)
        {
            // Scans the enum names in order: an exact match wins and stops the scan, otherwise the
            // first name ending with name is kept. Example: with members B_Temp then Temp and name
            // Temp, B_Temp is taken first as a suffix match, then Temp replaces it as the exact
            // match. retval stays untouched when nothing matches, and a non-enum attribType makes
            // GetEnumNames throw ArgumentException.
            Type typeofenum = typeof(attribType);
            bool ret = false;
            string[] names = typeofenum.GetEnumNames();
            int i=0;
            foreach (string s in names)
            {
                // !ret stops a later suffix match from replacing the first one, while an exact
                // match may still replace it.
                if (s == name || (!ret && s.EndsWith(name)))
                {
                    // GetEnumNames and GetEnumValues list the members in the same order, so index
                    // i pairs a name with its value.
                    retval = (attribType) typeofenum.GetEnumValues().GetValue(i);
                    ret = true;
                    if (s == name)
                        break;
                }
                i++;               
            }
            return ret;
        }

        #region helper methods

        /// <summary>
        /// Returns the Name of the group's bool parameter description whose Id equals the data's
        /// DescriptionId, or an empty string if none does; the five helpers below do the same for
        /// their own value kind.
        /// </summary>
        private static string GetBoolParameterName(IParameterGroupDescriptionData groupDesc, IBoolData data)
        {
            string name = "";
            foreach (IBoolParameterDescriptionData paramDesc in groupDesc.BoolParameters)
            {
                if (paramDesc.Id == data.DescriptionId)
                {
                    name = paramDesc.Name;
                    break;
                }
            }
            return name;
        }

        private static string GetDateTimeParameterName(IParameterGroupDescriptionData groupDesc, IDateTimeData data)
        {
            string name = "";
            foreach (IDateTimeParameterDescriptionData paramDesc in groupDesc.DateTimeParameters)
            {
                if (paramDesc.Id == data.DescriptionId)
                {
                    name = paramDesc.Name;
                    break;
                }
            }
            return name;
        }

        private static string GetFloatParameterName(IParameterGroupDescriptionData groupDesc, IFloatData data)
        {
            string name = "";
            foreach (IFloatParameterDescriptionData paramDesc in groupDesc.FloatParameters)
            {
                if (paramDesc.Id == data.DescriptionId)
                {
                    name = paramDesc.Name;
                    break;
                }
            }
            return name;
        }

        private static string GetIntegerParameterName(IParameterGroupDescriptionData groupDesc, IIntData data)
        {
            string name = "";
            foreach (IIntParameterDescriptionData paramDesc in groupDesc.IntParameters)
            {
                if (paramDesc.Id == data.DescriptionId)
                {
                    name = paramDesc.Name;
                    break;
                }
            }
            return name;
        }

        private static string GetLongParameterName(IParameterGroupDescriptionData groupDesc, ILongData data)
        {
            string name = "";
            foreach (ILongParameterDescriptionData paramDesc in groupDesc.LongParameters)
            {
                if (paramDesc.Id == data.DescriptionId)
                {
                    name = paramDesc.Name;
                    break;
                }
            }
            return name;
        }

        private static string GetStringParameterName(IParameterGroupDescriptionData groupDesc, IStringData data)
        {
            string name = "";
            foreach (IStringParameterDescriptionData paramDesc in groupDesc.StringParameters)
            {
                if (paramDesc.Id == data.DescriptionId)
                {
                    name = paramDesc.Name;
                    break;
                }
            }
            return name;
        }

        #endregion
    }
}
