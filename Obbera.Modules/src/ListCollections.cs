/*
 * Holds the line items of a data-entry form as an observable collection and provides bulk disposal
 * and a required-field check over them.
 */
using System.Collections.ObjectModel;
using System.Resources;
using NValidate.Framework;
using Obbera.Base;

namespace Obbera.Modules
{
    public class ListItemList : ObservableCollection<ListItem>
    {
        public void DisposeItems()
        {
            foreach (ListItem item in Items)
            {
                item.Dispose();
            }
        }

        public bool Check()
        {
            bool retval = true;

            foreach (ListItem item in this)
            {
                // Every item's error marker is first reset to the Visibility name Collapsed, so
                // markers from an earlier check disappear for fields that are now filled.
                item.Valid = "Collapsed";

                string t = item.GetType().ToString();

                // Matching uses the exact runtime type name, so only plain ListEditItem instances
                // are checked, not their subclasses; such an item counts as required when it has
                // any Validator and fails on an empty Value.
                switch (t)
                {
                    case "Obbera.Modules.ListEditItem":
                        if (item.Validator != null && item.Value.Length == 0)
                        {
                            item.Error = item.localize["RequiredField"];
                            item.Valid = "Visible";
                            retval = false;
                        }
                        break;
                }
            }

            return retval;
        }

        public void AddLine(ListItem item)
        {
            Add(item);
        }
    }

    public class ValidatorItem
    {
        public ValidatorItem()
        {
        }
    }
}
