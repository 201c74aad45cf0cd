/*
 * Groups the parameter view models for one business parameter group. The constructor wraps every
 * typed business parameter in the matching view model, subscribes to its PropertyChanged and sorts
 * the list. From then on the group relays only IsTreeValid changes from its parameters, so a bound
 * view can re-read group validity. IsTreeValid, RawErrorMessage and Name are computed on each read
 * by walking the parameters or looking up the name, so no cached state has to be kept current.
 * CompareTo orders groups by the business Order.
 */
using IctmIfa = Obbera.Framework.Archive.BL.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Obbera.Framework.Archive.VM
{
   public class ParameterGroupVm : Interfaces.IParameterGroupVm
   {
      #region Fields

      /// <summary>
      /// This must equal the property name that the parameter view models raise for their
      /// IsTreeValid; otherwise their changes are not relayed.
      /// </summary>
      public const string IS_TREE_VALID_PROPERTY_NAME = "IsTreeValid";

      public event PropertyChangedEventHandler PropertyChanged;


      private IctmIfa.ILocalizationDispatcher m_localizationDispatcher;
      private List<Interfaces.IParameterVm> m_allParameters;
      private IctmIfa.IParameterGroup m_businessGroup;
      #endregion

      public ParameterGroupVm(IctmIfa.IParameterGroup parameterGroup, IctmIfa.ILocalizationDispatcher localizationDispatcher, IctmIfa.IResourceResolver resourceResolver)
      {
         m_businessGroup = parameterGroup;
         m_localizationDispatcher = localizationDispatcher;
         m_allParameters = new List<Interfaces.IParameterVm>();

         InitParameters(parameterGroup, localizationDispatcher, resourceResolver);
      }

      /// <summary>
      /// Parameters are added type by type, from bool through ulong, and then sorted, so the final
      /// order is set by the parameter view models' comparison and not by this loop order.
      /// </summary>
      private void InitParameters(IctmIfa.IParameterGroup parameterGroup, IctmIfa.ILocalizationDispatcher localizationDispatcher, IctmIfa.IResourceResolver resourceResolver)
      {
         foreach (IctmIfa.IBoolParameter boolBusinessParameter in parameterGroup.BoolParameters)
         {
            AddParameterVm(new BoolParameterVm(boolBusinessParameter, localizationDispatcher, resourceResolver));
         }
         foreach (IctmIfa.IDateTimeParameter dateTimeBusinessParameter in parameterGroup.DateTimeParameters)
         {
            AddParameterVm(new DateTimeParameterVm(dateTimeBusinessParameter, localizationDispatcher, resourceResolver));
         }
         foreach (IctmIfa.IEnumParameter enumBusinessParameter in parameterGroup.EnumParameters)
         {
            AddParameterVm(new EnumParameterVm(enumBusinessParameter, localizationDispatcher, resourceResolver));
         }
         foreach (IctmIfa.IFloatParameter floatBusinessParameter in parameterGroup.FloatParameters)
         {
            AddParameterVm(new FloatParameterVm(floatBusinessParameter, localizationDispatcher, resourceResolver));
         }
         foreach (IctmIfa.IIntParameter intBusinessParameter in parameterGroup.IntParameters)
         {
            AddParameterVm(new IntParameterVm(intBusinessParameter, localizationDispatcher, resourceResolver));
         }
         foreach (IctmIfa.ILongParameter longBusinessParameter in parameterGroup.LongParameters)
         {
            AddParameterVm(new LongParameterVm(longBusinessParameter, localizationDispatcher, resourceResolver));
         }
         foreach (IctmIfa.IStringParameter stringBusinessParameter in parameterGroup.StringParameters)
         {
            AddParameterVm(new StringParameterVm(stringBusinessParameter, localizationDispatcher, resourceResolver));
         }
         foreach (IctmIfa.IStringListParameter listBusinessParameter in parameterGroup.StringListParameters)
         {
            AddParameterVm(new StringListParameterVm(listBusinessParameter, localizationDispatcher, resourceResolver));
         }
         foreach (IctmIfa.IUlongParameter ulongBusinessParameter in parameterGroup.UlongParameters)
         {
            AddParameterVm(new UlongParameterVm(ulongBusinessParameter, localizationDispatcher, resourceResolver));
         }

         // Sort uses the default comparer, so every element must be comparable, or Sort throws
         // InvalidOperationException. The sort is not stable, so parameters that compare equal may
         // end up in either order.
         m_allParameters.Sort();
      }

      /// <summary>
      /// Every parameter in the list is subscribed, because this is the only place where parameters
      /// are added.
      /// </summary>
      private void AddParameterVm(ParameterVm parameterVm)
      {
         parameterVm.PropertyChanged += ParameterVm_PropertyChanged;
         m_allParameters.Add(parameterVm);
      }

      /// <summary>
      /// The order of the group.
      /// </summary>
      public int Order
      {
         get { return m_businessGroup.Order; }
      }

      /// <summary>
      /// The name of the group.
      /// </summary>
      public string Name
      {
         // The business name is a localization key, and it is looked up on every read rather than
         // cached.
         get { return m_localizationDispatcher.GetString(m_businessGroup.Name); }
      }

      /// <summary>
      /// All parameters of the group.
      /// </summary>
      public List<Interfaces.IParameterVm> AllParameters
      {
         get { return m_allParameters; }
      }

      /// <summary>
      /// Returns if all rules of all parameters in this group are fullfilled.
      /// </summary>
      public bool IsTreeValid
      {
         // The loop stops at the first invalid parameter, and an empty group counts as valid.
         // Example: validities true, false, true end the loop after the second parameter with the
         // result false.
         get
         {
            bool isTreeValid = true;
            for (int i = 0; i < m_allParameters.Count && isTreeValid != false; i++)
            {
               isTreeValid = m_allParameters[i].IsTreeValid;
            }
            return isTreeValid;
         }
      }

      /// <summary>
      /// The localized error message.
      /// </summary>
      public string LocalizedErrorMessage
      {
         // Null means no parameter has an error; otherwise the raw message is localized with the
         // group's dispatcher.
         get
         {
            string strLocalizedText = null;
            IctmIfa.ILocalizableString rawString = RawErrorMessage;
            if (rawString != null)
            {
               strLocalizedText = rawString.GetLocalizedText(m_localizationDispatcher);
            }
            return strLocalizedText;
         }
      }

      public IctmIfa.ILocalizableString RawErrorMessage
      {
         // Every parameter is checked and a later error overwrites an earlier one, so the result
         // is the error of the last failing parameter in sorted order. If none fails, the result
         // is null.
         get
         {
            IctmIfa.ILocalizableString rawErrorString = null;
            IctmIfa.ILocalizableString parameterErrorString;

            foreach (var parameter in m_allParameters)
            {
               parameterErrorString = parameter.RawErrorMessage;
               if (parameterErrorString != null)
               {
                  rawErrorString = parameterErrorString;
               }
            }

            return rawErrorString;
         }
      }

      /// <summary>
      /// The subtraction gives the sign the sort needs. Example: Order 2 against 5 gives -3, so the
      /// group with Order 2 comes first; equal orders give 0.
      /// </summary>
      public int CompareTo(Interfaces.IParameterGroupVm other)
      {
         return Order - other.Order;
      }


      /// <summary>
      /// Other property names from parameters, such as Value, are ignored, since only group
      /// validity depends on them.
      /// </summary>
      private void ParameterVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         if (e.PropertyName == IS_TREE_VALID_PROPERTY_NAME)
         {
            RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
         }
      }


      /// <summary>
      /// With no subscribers the event is null, and nothing is raised.
      /// </summary>
      protected void RaisePropertyChanged(string strPropertyName)
      {
         if (this.PropertyChanged != null)
         {
            this.PropertyChanged(this, new PropertyChangedEventArgs(strPropertyName));
         }
      }

      public IctmIfa.IParameterGroup BusinessGroup
      {
         get { return m_businessGroup; }
      }
   }
}
