/*
 * Binds an enum type to an enum parameter created in a parameter group, and reads or writes that
 * parameter on a node by enum name, so callers work with typed values instead of strings.
 */
using System;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.Framework.Archive.BL
{
    public class EnumHelper<T> where T : struct
    {
        private IEnumParameterDescription m_description;

        public EnumHelper(IParameterGroupDescription groupDescription, int iOrder, string strName, string strTrailingText, IImageDescription image, T eDefault, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup)
        {
            // The struct constraint also admits non-enum value types, so this is checked at run
            // time.
            if (!typeof(T).IsEnum)
            {
                throw new InvalidOperationException("The type parameter is not an Enum.");
            }

            m_description = groupDescription.CreateEnumParameter(iOrder, strName, strTrailingText, image, eDefault, visibility, bReadOnly, bUnique, choiceGroup);
        }

        public T GetValue(IArchiveNode archiveNode)
        {
            T eEnum;
            // Enum.TryParse accepts member names and numeric text and is case-sensitive in this
            // overload; any other text throws instead of yielding a default.
            bool bSuccess = Enum.TryParse<T>(archiveNode.GetParameter(m_description).Value, out eEnum);
            if (!bSuccess)
            {
                throw new InvalidOperationException("Could not parse the value of parameter " + m_description.Name + ". (Value: " + archiveNode.GetParameter(m_description).Value + ")");
            }

            return eEnum;
        }

        public void SetValue(IArchiveNode archiveNode, T enumValue)
        {
            // ToString gives the member name, which GetValue parses back.
            archiveNode.GetParameter(m_description).Value = enumValue.ToString();
        }

    }
}
