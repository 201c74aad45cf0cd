/*
 * Holds the chosen entry of an enum parameter as an index into the description's PossibleValues.
 * The index starts at DefaultIndex or is copied from another IEnumData, and it is never
 * range-checked here.
 */
using System;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA
{
    [Serializable]
    public class EnumData : ParameterData, IEnumData
    {
        public EnumData(IEnumParameterDescriptionData description)
            : base(description)
        {
            DescriptionId = description.Id;
            ValueIndex = description.DefaultIndex;
        }
        public EnumData(IEnumData original)
            : base(original)
        {
            DescriptionId = original.DescriptionId;
            ValueIndex = original.ValueIndex;
        }

        public int DescriptionId { get; private set; }
        public int ValueIndex { get; set; }
    }
}
