/*
 * Builds the parameter descriptions of one group and keeps two views of them in step: the typed
 * description objects in a list here, and their data parts in the group's data description. Each
 * Create method takes the next id from one counter shared by all parameter types, builds the
 * description, hands its data to the group data, then stores and returns it. The typed properties
 * filter that single list by interface, so each keeps creation order. Choice groups get names
 * built from the group name and a second counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.Framework.Archive.BL.Description.Parameters;
using Obbera.Framework.Archive.BL.Description.ValueConverters;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA.Description;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using Obbera.Library.Measurement;

namespace Obbera.Framework.Archive.BL.Description
{
  /// <summary>
  /// Description of a parameter group: creates its parameter descriptions (ids counted within the
  /// group) and adds each one's data to the group's data description.
  /// </summary>
  internal class ParameterGroupDescription : IParameterGroupDescription
  {
    /// <summary>
    /// Group data description; it supplies id, order and name to the properties and receives the
    /// data of each new parameter.
    /// </summary>
    private ParameterGroupDescriptionData m_data;
    /// <summary>
    /// All parameter descriptions of the group, of every type, in the order they were created.
    /// </summary>
    private List<IParameterDescription> m_parameters = new List<IParameterDescription>();
    /// <summary>
    /// Next parameter id; it starts at 0 and is shared by all types, so a bool parameter and then a
    /// string parameter get ids 0 and 1.
    /// </summary>
    private int m_iNextParameterId;
    /// <summary>
    /// Next choice group number; it starts at 0 and is used only to build choice group names.
    /// </summary>
    private int m_iNextChoiceGroupId;

    public ParameterGroupDescription(int iId, int iOrder, string strName)
    {
      m_data = new ParameterGroupDescriptionData(iId, iOrder, strName);
    }

    public int Id { get { return m_data.Id; } }
    public int Order { get { return m_data.Order; } }
    public string Name { get { return m_data.Name; } }
    public IParameterGroupDescriptionData Data { get { return m_data; } }

    public bool HasParameters
    {
      get { return m_parameters.Count > 0; }
    }

    /// <summary>
    /// All returns true on an empty list, so a group with no parameters also counts as having only
    /// static invisible ones.
    /// </summary>
    public bool HasOnlyStaticInvisibleParameters
    {
      get { return m_parameters.All(p => p.Visibility == VisibilityDescription.StaticInvisible); }
    }

    /// <summary>
    /// Each typed property runs OfType over the one list on every call; the result is lazy and also
    /// shows parameters created later.
    /// </summary>
    public IEnumerable<IBoolParameterDescription> BoolParameters { get { return m_parameters.OfType<IBoolParameterDescription>(); } }
    public IEnumerable<IDateTimeParameterDescription> DateTimeParameters { get { return m_parameters.OfType<IDateTimeParameterDescription>(); } }
    public IEnumerable<IEnumParameterDescription> EnumParameters { get { return m_parameters.OfType<IEnumParameterDescription>(); } }
    public IEnumerable<IFloatParameterDescription> FloatParameters { get { return m_parameters.OfType<IFloatParameterDescription>(); } }
    public IEnumerable<IIntParameterDescription> IntParameters { get { return m_parameters.OfType<IIntParameterDescription>(); } }
    public IEnumerable<ILongParameterDescription> LongParameters { get { return m_parameters.OfType<ILongParameterDescription>(); } }
    public IEnumerable<IStringParameterDescription> StringParameters { get { return m_parameters.OfType<IStringParameterDescription>(); } }
    public IEnumerable<IStringListParameterDescription> StringListParameters { get { return m_parameters.OfType<IStringListParameterDescription>(); } }
    public IEnumerable<IUlongParameterDescription> UlongParameters { get { return m_parameters.OfType<IUlongParameterDescription>(); } }

    public IChoiceGroupDescription CreateChoiceGroup()
    {
      // The post-increment uses the current number and then raises it: for a group named Geometry
      // the first two calls give Geometry.0 and Geometry.1. The choice group is not stored here;
      // it is passed to the Create calls of the parameters that belong to it.
      return new ChoiceGroupDescription(Name + "." + m_iNextChoiceGroupId++);
    }

    /// <summary>
    /// Every Create method keeps the same order: take and advance the id, build the description,
    /// add its data to the group data, then add the description to the list. The id is taken before
    /// the constructor runs, so a constructor that throws still uses up an id.
    /// </summary>
    public IBoolParameterDescription CreateBoolParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, bool bDefault, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup)
    {
      var description = new BoolParameterDescription(m_iNextParameterId++, iOrder, strName, strTrailingText, image, bDefault, visibility, bReadOnly, bUnique, choiceGroup);
      m_data.Add(description.Data);
      return Add(description);
    }

    public IDateTimeParameterDescription CreateDateTimeParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, DateTime defaultVal, DateTimeDisplayMode eDisplayMode, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup)
    {
      var description = new DateTimeParameterDescription(m_iNextParameterId++, iOrder, strName, strTrailingText, image, defaultVal, eDisplayMode, visibility, bReadOnly, bUnique, choiceGroup);
      m_data.Add(description.Data);
      return Add(description);
    }

    /// <summary>
    /// The struct constraint does not limit T to enums; the compiler accepts any value type here.
    /// </summary>
    public IEnumParameterDescription CreateEnumParameter<T>(int iOrder, string strName, string strTrailingText, IImageDescription image, T eDefault, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup) where T : struct
    {
      var description = new EnumParameterDescription<T>(m_iNextParameterId++, iOrder, strName, strTrailingText, image, eDefault, visibility, bReadOnly, bUnique, choiceGroup);
      m_data.Add(description.Data);
      return Add(description);
    }

    public IFloatParameterDescription CreateFloatParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, float fMin, float fMax, int iPrecision, float fDefault, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup)
    {
      // Without a unit, the value passes through an identity converter.
      return CreateFloatParameter(iOrder, strName, strTrailingText, image, fMin, fMax, iPrecision, fDefault, new FloatIdentityConverter(), visibility, bReadOnly, bUnique, choiceGroup);
    }

    /// <summary>
    /// The user unit is wrapped in a unit converter, which the description gets in place of the
    /// identity converter.
    /// </summary>
    public IFloatParameterDescription CreateFloatParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, float fMin, float fMax, int iPrecision, float fDefault, Unit eUnitUser, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup)
    {
      return CreateFloatParameter(iOrder, strName, strTrailingText, image, fMin, fMax, iPrecision, fDefault, new FloatUnitConverter(eUnitUser), visibility, bReadOnly, bUnique, choiceGroup);
    }

    /// <summary>
    /// Shared by both public float overloads, which differ only in the converter they pass.
    /// </summary>
    private IFloatParameterDescription CreateFloatParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, float fMin, float fMax, int iPrecision, float fDefault, Interfaces.Description.Values.IFloatValueConverter converter, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup)
    {
      var description = new FloatParameterDescription(m_iNextParameterId++, iOrder, strName, strTrailingText, image, fMin, fMax, iPrecision, fDefault, converter, visibility, bReadOnly, bUnique, choiceGroup);
      m_data.Add(description.Data);
      return Add(description);
    }

    public IIntParameterDescription CreateIntParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, int iMin, int iMax, int iDefault, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup)
    {
      // Int and long parameters always get an identity converter; this class has no unit overload
      // for them.
      var description = new IntParameterDescription(m_iNextParameterId++, iOrder, strName, strTrailingText, image, iMin, iMax, iDefault, new IntIdentityConverter(), visibility, bReadOnly, bUnique, choiceGroup);
      m_data.Add(description.Data);
      return Add(description);
    }

    public ILongParameterDescription CreateLongParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, long iMin, long iMax, long iDefault, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup)
    {
      var description = new LongParameterDescription(m_iNextParameterId++, iOrder, strName, strTrailingText, image, iMin, iMax, iDefault, new LongIdentityConverter(), visibility, bReadOnly, bUnique, choiceGroup);
      m_data.Add(description.Data);
      return Add(description);
    }

    public IStringParameterDescription CreateStringParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, int iMaxLength, string strDefault, bool bMultiLine, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, char[] cInvalidChars, IChoiceGroupDescription choiceGroup)
    {
      var description = new StringParameterDescription(m_iNextParameterId++, iOrder, strName, strTrailingText, image, iMaxLength, strDefault, bMultiLine, visibility, bReadOnly, bUnique, cInvalidChars, choiceGroup);
      m_data.Add(description.Data);
      return Add(description);
    }

    /// <summary>
    /// Generic, so each Create method returns its own description interface without a cast while
    /// the same object goes into the untyped list.
    /// </summary>
    private T Add<T>(T description) where T : IParameterDescription
    {
      m_parameters.Add(description);
      return description;
    }
  }
}
