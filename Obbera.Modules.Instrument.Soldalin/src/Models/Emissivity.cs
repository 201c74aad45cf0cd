/*
 * Defines one grid row of the emissivity table: a material name and a value, both raising change
 * notifications for binding.
 */
namespace Obbera.Modules.Instrument.Soldalin.Models
{
    using System;

    using Obbera.Base;
    
    using ElnoRex.Soldalin;

    public sealed class Emissivity : PropertyChangedNotifierObject
    {
        private string materialName;
        private float emissivityValue;

        public string MaterialName
        {
            get
            {
                return this.materialName;
            }

            set
            {
                if (this.materialName != value)
                {
                    this.materialName = value;
                    this.OnPropertyChanged(() => this.MaterialName);
                }
            }
        }

        public float EmissivityValue
        {
            get
            {
                return this.emissivityValue;
            }

            set
            {
                // Changes of 0.001 or less are ignored, so going from 0.9 to 0.9005 keeps 0.9 and
                // raises no notification.
                if (Math.Abs(this.emissivityValue - value) > 0.001f)
                {
                    this.emissivityValue = value;
                    this.OnPropertyChanged(() => this.EmissivityValue);
                }
            }
        }

        /// <summary>
        /// Computed from the current name on every read; no notification is raised for it when the
        /// name changes.
        /// </summary>
        public int MaterialNameMaxLength
        {
            get
            {
                return TextHandler.GetEmissivityMaxLength(this.materialName);
            }
        }
    }
}
