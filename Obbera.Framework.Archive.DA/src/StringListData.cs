/*
 * Holds the chosen entry of a string list parameter as an index, linked to its description by id
 * and starting from the description's default index or a copy of another instance.
 */
using System;

using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA
{
    [Serializable]
    public class StringListData : ParameterData, IStringListData
    {
        public StringListData(IStringListParameterDescriptionData description)
            : base(description)
        {
            this.DescriptionId = description.Id;
            this.ValueIndex = description.DefaultIndex;
        }
        public StringListData(IStringListData original) :
            base(original)
        {
            this.DescriptionId = original.DescriptionId;
            this.ValueIndex = original.ValueIndex;
        }

        public int DescriptionId { get; private set; }
        /// <summary>
        /// Stores a position, not the text; the constructors take it unchanged from DefaultIndex or
        /// the original.
        /// </summary>
        public int ValueIndex { get; set; }
    }
}
