/*
 * Builds a two-level category tree from DataFieldsDialog.m_dataFieldCategories. Each category
 * string is split on '$'; the first part names a top-level group and an optional second part names
 * a subgroup inside it. Find reuses a group with the same name or appends a new one, so groups
 * keep the order in which they first appear. Each field becomes a detail entry of the deepest
 * group reached.
 */
using System.Collections.Generic;
using Obbera.Modules.Explorer;
using Obbera.Report;

namespace Obbera.Modules.Reporting
{
    /// <summary>
    /// The report data fields as a tree of categories ("Category$Subcategory") from the data field
    /// dialog's catalogue; the hidden ones are left out.
    /// </summary>
    internal class RDDatenfelderInit
    {
        public List<trvRDFCategory> GetObjCategory()
        {
            List<trvRDFCategory> categories = new List<trvRDFCategory>();
            foreach (DataFieldCategory field in DataFieldsDialog.m_dataFieldCategories)
            {
                string[] path = field.Category.Split('$');
                // Parts after the second are ignored, e.g. "A$B$C" files the field under subgroup
                // B of A.
                if (path[0] == "Hide")
                {
                    continue;
                }
                trvRDFCategory category = Find(categories, path[0]);
                if (path.Length > 1)
                {
                    category = Find(category.mySubGroups, path[1]);
                }
                // Groups show their raw name as NameLocalized, while fields get a localized one.
                category.myDetails.Add(new trvRDFDetails { Name = field.Name, NameLocalized = Fieldname.GetLocalizedName(string.Empty, field.Name) });
            }
            return categories;
        }

        /// <summary>
        /// Linear search by exact name; a miss appends a new group, so no list holds two groups of
        /// one name.
        /// </summary>
        private static trvRDFCategory Find(IList<trvRDFCategory> list, string name)
        {
            foreach (trvRDFCategory category in list)
            {
                if (category.Name == name)
                {
                    return category;
                }
            }
            trvRDFCategory newCategory = new trvRDFCategory { Name = name, NameLocalized = name };
            list.Add(newCategory);
            return newCategory;
        }
    }
}
