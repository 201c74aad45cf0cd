using System;

namespace Obbera.Base.StructureDescription
{
    public interface IStructureDescription
    {
        #region Properties

        /// <summary>
        /// Gets or sets the description of the tree.
        /// </summary>
        StructureRoot RootDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether the structure should be saved automatically after a measurement.
        /// </summary>
        bool AutomaticSave
        {
            get;
        }

        Boolean AllowsToCopyProtocolsToDevice
        {
            get;
        }

        #endregion Properties
    }
}
