/*
 * Holds one nullable float parameter value linked to its description by id, created either from
 * the description's default or as a copy of another float value.
 */
using System;

using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA
{
    [Serializable]
    public class FloatData : ParameterData,
        IFloatData
    {
        public FloatData(IFloatParameterDescriptionData description) :
            base(description)
        {
            this.DescriptionId = description.Id;
            this.Value = description.Default;
        }
        public FloatData(IFloatData original) :
            base(original)
        {
            this.DescriptionId = original.DescriptionId;
            this.Value = original.Value;
        }

        /// <summary>
        /// Only the constructors set it, so it stays fixed after construction.
        /// </summary>
        public int DescriptionId { get; private set; }
        public float? Value { get; set; }
    }
}
