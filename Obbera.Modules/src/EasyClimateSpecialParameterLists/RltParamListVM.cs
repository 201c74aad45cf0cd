/*
 * Chooses which geometry-specific parameter panel to show by reading the RLT layout attribute of
 * the archive node's parent through the explorer's description. Each of the three visibility
 * properties calls GetRltGeometry on every read, so for a given layout value exactly one of them
 * reports Visible. The circle and rectangle child view models are held here and stay null until
 * they are assigned through their properties. StrNoGeometry holds the localized text for the case
 * where no usable layout is set.
 */
using System;
using System.Windows;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Modules.Interfaces;
using System.Collections.Generic;

namespace Obbera.Modules.EasyClimateSpecialParameterLists 
{
    public class RltParamListVM : ParameterGroupVm, IParameterGroupVm 
    {
        #region Private member

        /// <summary>
        /// GetRltGeometry maps layout numbers to these members explicitly; it does not cast between
        /// them.
        /// </summary>
        private enum RLTGeometry { circle, noGeometry, rectangle };

        private RltRectangleParamListVM _rectangleParamListVM;
        private RltCircleParamListVM _circleParamListVM;
        /// <summary>
        /// Its Parent is the node whose layout attribute is read.
        /// </summary>
        private IArchiveNode _archiveNode;
        /// <summary>
        /// Supplies ExplorerDescription, which is queried on every geometry lookup.
        /// </summary>
        private IExplorer _explorer;
        #endregion

        public RltParamListVM(IExplorer explorer, 
                              IArchiveNode archiveNode, 
                              IParameterGroup parameterGroup, 
                              ILocalizationDispatcher localizationDispatcher, 
                              IResourceResolver resourceResolver) : base(parameterGroup, localizationDispatcher, resourceResolver)
        {
            _archiveNode = archiveNode;
            _explorer = explorer;
            // Both child view models start unset; none of the visibility properties depend on
            // them.
            RectangleParamListVM = null;
            CircleParamListVM = null;
            StrNoGeometry = localizationDispatcher.GetString("Enum.Archive.Klima.IntegerAttribute.NoGeometry");
            
        }

        public String StrNoGeometry { get; set; }

        /// <summary>
        /// Visible only when the layout is missing or has a value other than 0 or 2.
        /// </summary>
        public Visibility NoGeometryVisibility 
        {
          get 
          {
            if (this.GetRltGeometry() == RLTGeometry.noGeometry)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
          }
          
        }

        /// <summary>
        /// Visible only for layout value 0.
        /// </summary>
        public Visibility CircleParamListVisibility 
        {
            get
            {
                if (this.GetRltGeometry() == RLTGeometry.circle)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Visible only for layout value 2.
        /// </summary>
        public Visibility RectangleParamListVisibility
        {
          get 
          {
            if (this.GetRltGeometry() == RLTGeometry.rectangle)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
          }   
        }


        public RltRectangleParamListVM RectangleParamListVM 
        { 
            get 
            {
            return _rectangleParamListVM;
            }
            set 
            {
                _rectangleParamListVM = value;
            }
        
        }

        public RltCircleParamListVM CircleParamListVM 
        {
            get
            {
                return _circleParamListVM;
            }
            set
            {
                _circleParamListVM = value;
            }
        }
        /// <summary>
        /// Reads the parent's RLTLayout integer attribute and maps it: 0 gives circle, 2 gives
        /// rectangle, and anything else gives noGeometry. For example, a value of 1 or 5, or no
        /// value at all, gives noGeometry.
        /// </summary>
        private RLTGeometry GetRltGeometry()
        {
            RLTGeometry geometry;
            int? layoutCircle = null;
            IArchiveNode klimaElementGroup = _archiveNode.Parent;
            layoutCircle = this._explorer.ExplorerDescription.GetValue(klimaElementGroup, NodeType.KLIMAElementGroup, IntegerAttributeType.RLTLayout);
          
            // The HasValue check is needed because GetValueOrDefault returns 0 for null, so
            // without it a missing layout would count as circle.
            if (0 == layoutCircle.GetValueOrDefault() && layoutCircle.HasValue)
            {
                geometry = RLTGeometry.circle;
            }
            else if (2 == layoutCircle.GetValueOrDefault() && layoutCircle.HasValue)
            {
                geometry = RLTGeometry.rectangle;
            }
            else
            {
                geometry = RLTGeometry.noGeometry;
            }
           
            return geometry;
        }
    }
}
