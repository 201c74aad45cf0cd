/*
 * Describes one field entry for the report designer: a localized display name, the field name, an
 * ID and a list of child fields. The name key may end in ".X", which is removed before
 * localization and appended again as " (X)". A nullable archive flag adds an archive tag when
 * true, a measurement tag when false, and nothing when null. The tag comes before the suffix, so
 * "Temp.1" with true yields the localized "Temp", then " (archive text)", then " (1)". An empty
 * key gives an empty Name.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Obbera.Base;
using Obbera.Modules.Instrument.Interfaces;

namespace Obbera.Modules.Instrument.MeasurementViewer.ReportDesigner
{
    public class DatabaseField : IDatabaseFieldViewModel
    {
        /// <summary>
        /// Logger used to record the display name of archive fields.
        /// </summary>
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        public DatabaseField(string nameL, string fieldnameL, int idL)
        {
            initialize(nameL, fieldnameL, idL, null);
        }
        public DatabaseField(string nameL, string fieldnameL, bool? isArchiveField, int idL)
        {
            initialize(nameL, fieldnameL, idL, isArchiveField);
        }

        /// <summary>
        /// Both constructors feed this method; the two-argument form passes null for the archive
        /// flag, so it gets no tag. Fieldname and ID are copied unchanged whatever the name is.
        /// </summary>
        private void initialize(string nameL, string fieldnameL, int idL, bool? isArchiveField)
        {
            if (nameL.Length > 0)
            {
                var placeHolderInfo = string.Empty;
                // Looks at the second-to-last character: for "Temp.1" it is '.', so
                // placeHolderInfo becomes " (1)" and the key becomes "Temp".
                if (nameL.ElementAt(nameL.Length - 2) == '.')
                {
                    placeHolderInfo = " (" + nameL.ElementAt(nameL.Length - 1) + ")";
                    nameL = nameL.Substring(0, nameL.Length - 2);
                }
                Name = Localize.GetText(ResourceHandler.GetResourceManager(), nameL);
                if (isArchiveField != null && isArchiveField == true)
                {
                    Name = Name + " (" + Localize.GetText(ResourceHandler.GetResourceManager(), "Archive.Text") + ")";
                    Log.InfoFormat("Attribute {0} = {1}", fieldnameL, Name);
                }
                else if (isArchiveField != null && isArchiveField == false)
                {
                    Name = Name + " (" + Localize.GetText(ResourceHandler.GetResourceManager(), "Enum.Archive.KlimaNode.Measurement") + ")";
                }

                if (placeHolderInfo != string.Empty)
                {
                    Name += placeHolderInfo;
                }
            }
            else
            {
                Name = string.Empty;
            }
            Fieldname = fieldnameL;
            ID = idL;
        }

        /// <summary>
        /// Holds nested fields. It is created once and exposed without a setter, so callers add to
        /// this same list.
        /// </summary>
        private readonly List<DatabaseField> _children = new List<DatabaseField>();

        public IList<DatabaseField> Children
        {
            get { return _children; }
        }

        public string Name { get; set; }

        public string Fieldname { get; set; }

        public int ID { get; set; }
    }
}
