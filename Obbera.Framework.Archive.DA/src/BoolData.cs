/*
 * Holds one boolean parameter value, which either starts from a description, taking its Id and
 * Default, or is copied from another IBoolData together with its active and visible flags.
 */
using System;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA
{
    [Serializable]
    public class BoolData : ParameterData, IBoolData
    {
        public BoolData(IBoolParameterDescriptionData description)
            : base(description)
        {
            DescriptionId = description.Id;
            Value = description.Default;
        }
        public BoolData(IBoolData original)
            : base(original)
        {
            DescriptionId = original.DescriptionId;
            Value = original.Value;
        }

        public int DescriptionId { get; private set; }
        public bool Value { get; set; }
    }
}
