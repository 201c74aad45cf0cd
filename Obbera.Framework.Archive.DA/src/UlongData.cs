/*
 * Holds one ulong parameter value linked to its description by id, starting from the description's
 * default or copied from another instance.
 */
using System;

using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA
{
    [Serializable]
    public class UlongData : ParameterData, IUlongData
    {
        public UlongData(IUlongParameterDescriptionData description) :
            base(description)
        {
            this.DescriptionId = description.Id;
            this.Value = description.Default;
        }
        public UlongData(IUlongData original) :
            base(original)
        {
            this.DescriptionId = original.DescriptionId;
            this.Value = original.Value;
        }

        public int DescriptionId { get; private set; }
        /// <summary>
        /// Not nullable, unlike the float and int variants, so a number is always present.
        /// </summary>
        public ulong Value { get; set; }
    }
}
