/*
 * Holds one long parameter value linked to its description by id, starting from the description's
 * default or copied from another instance.
 */
using System;

using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA
{
    [Serializable]
    public class LongData : ParameterData, ILongData
    {
        public LongData(ILongParameterDescriptionData description)
            : base(description)
        {
            this.DescriptionId = description.Id;
            this.Value = description.Default;
        }
        public LongData(ILongData original)
            : base(original)
        {
            this.DescriptionId = original.DescriptionId;
            this.Value = original.Value;
        }

        public int DescriptionId { get; private set; }
        /// <summary>
        /// Not nullable, unlike the float and int variants, so it always holds a number.
        /// </summary>
        public long Value { get; set; }
    }
}
