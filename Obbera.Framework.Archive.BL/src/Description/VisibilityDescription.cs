/*
 * Offers four fixed visibility descriptions, static or dynamic and visible or invisible, each
 * wrapping the matching VisibilityDescriptionData value. The constructor is private, so these four
 * shared instances are the only ones; parameter descriptions read their Data when building their
 * own data objects.
 */
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.BL.Description
{
    public class VisibilityDescription : IVisibilityDescription
    {
        private VisibilityDescription(VisibilityDescriptionData data)
        {
            m_data = data;
        }

        /// <summary>
        /// Created once when the type is initialised and shared by every caller.
        /// </summary>
        private static VisibilityDescription m_staticVisible = new VisibilityDescription(VisibilityDescriptionData.StaticVisible);
        public static IVisibilityDescription StaticVisible
        {
            get { return m_staticVisible; }
        }

        private static VisibilityDescription m_staticInvisible = new VisibilityDescription(VisibilityDescriptionData.StaticInvisible);
        public static IVisibilityDescription StaticInvisible
        {
            get { return m_staticInvisible; }
        }

        private static VisibilityDescription m_dynamicVisible = new VisibilityDescription(VisibilityDescriptionData.DynamicVisible);
        public static IVisibilityDescription DynamicVisible
        {
            get { return m_dynamicVisible; }
        }

        private static VisibilityDescription m_dynamicInvisible = new VisibilityDescription(VisibilityDescriptionData.DynamicInvisible);
        public static IVisibilityDescription DynamicInvisible
        {
            get { return m_dynamicInvisible; }
        }

        /// <summary>
        /// Set in the constructor; nothing in this class changes it afterwards.
        /// </summary>
        private VisibilityDescriptionData m_data;

        public VisibilityDescriptionData Data 
        {
            get { return m_data; }
        }
    }
}
