/*
 * Base for all parameter values, holding the active and visible flags. When built from a
 * description, IsVisible is true only for StaticVisible and DynamicVisible, and IsActive starts
 * false. The copy constructor takes both flags from original.
 */
using System;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA
{
    [Serializable]
    public class ParameterData
    {
        public ParameterData(IParameterDescriptionData description)
        {
            if (description.Visibility == VisibilityDescriptionData.StaticVisible || description.Visibility == VisibilityDescriptionData.DynamicVisible)
            {
                IsVisible = true;
            }
            else
            {
                IsVisible = false;
            }
        }
        public ParameterData(IParameterData original)
        {
            IsActive = original.IsActive;
            IsVisible = original.IsVisible;
        }

        public bool IsActive { get; set; }
        public bool IsVisible { get; set; }
    }
}
