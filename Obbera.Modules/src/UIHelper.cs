/*
 * Static helpers for archive nodes and WPF trees. GetStringParameterDescription finds a node's
 * string parameter description by attribute type, and ReplaceDefaultGuid uses it to swap a fixed
 * default Guid value for a freshly generated one. The tree helpers walk the visual tree or the
 * TreeView's item containers, and they can only reach items whose containers already exist. For
 * that reason the expand and search routines set IsExpanded and call UpdateLayout before they look
 * one level deeper. The search by data context matches nodes by the value of the first Guid
 * parameter found from a list of descriptions, not by object identity.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Base.StructureDescription;
using System.Collections.Generic;
using System.Windows.Controls;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.Modules
{
    public class UIHelper
    {
        /// <summary>
        /// returns IStringParameterDescription with corresponding StringAttributeType
        /// </summary>
        /// <param name="node"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static IStringParameterDescription GetStringParameterDescription(IArchiveNode node, StringAttributeType type)
        {
            // Stays null when no group holds a parameter named after the type, so callers must
            // handle a null result.
            IStringParameterDescription nodeGuidDesc = null;

            // The attribute type is turned into the parameter name that each description's Name is
            // compared with.
            string name = Converter.TypeToString(type);
            // search in all available parameters of the node
            foreach (var paramGrp in node.ParameterGroups)
            {
                foreach (var param in paramGrp.StringParameters)
                {
                    if (param.Description.Name == name)
                    {
                        nodeGuidDesc = param.Description;
                        // This break leaves only the inner loop; the check below stops the group
                        // loop, so the first match in group order wins.
                        break;
                    }
                }
                if (nodeGuidDesc != null)
                {
                    break;
                }
            }
            return nodeGuidDesc;
        }

        /// <summary>
        /// if node includes 00000-Guid, a new guid will be generated
        /// </summary>
        /// <param name="archiveNode"></param>
        public static void ReplaceDefaultGuid(IArchiveNode archiveNode)
        {
            // The state is read before the Guid is touched so that it can be put back afterwards.
            var modState = archiveNode.ModificationState;

            var nodeGuidDesc = GetStringParameterDescription(archiveNode, StringAttributeType.Guid);

            if (nodeGuidDesc != null)
            {
                // GetParameter is only called once ContainsParameter confirms that the node holds
                // this parameter; otherwise the node is left unchanged.
                if (archiveNode.ContainsParameter(nodeGuidDesc))
                {
                    var param = archiveNode.GetParameter(nodeGuidDesc);
                    // Only that exact literal is replaced; any other stored value is kept as it
                    // is.
                    if (param != null && param.Value == "00000")
                    {
                        param.Value = Convert.ToString(System.Guid.NewGuid());
                        // Putting the saved state back leaves the node's modification state as it
                        // was before the new Guid was written, whatever that assignment did to it.
                        archiveNode.ModificationState = modState;
                    }
                }
            }
        }

        /// <summary>
        /// find parent control
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="child"></param>
        /// <returns></returns>
        public static T GetParentControl<T>(DependencyObject child) where T : DependencyObject
        {
            //get parent item
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            //we've reached the end of the tree
            while (parentObject != null && !(parentObject is T))
            {
                // The walk starts at the child's parent, so the child itself is never returned
                // even when it is a T; past the root the result is null.
                parentObject = VisualTreeHelper.GetParent(parentObject);
            }
            return parentObject as T;
        }

        /// <summary>
        /// find element by name
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent"></param>
        /// <param name="childName"></param>
        /// <returns></returns>
        public static T FindChildElement<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            // A null parent ends that branch of the search with null.
            if (parent == null)
            {
                return null;
            }

            T foundChild = null;
            // Visual children are checked in index order, depth first, so a deeper match under
            // child 0 wins over a direct match at child 1.
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i) as DependencyObject;
                var actChild = child as T;

                // A child that is not a T is never returned, but its subtree is still searched.
                if (actChild == null)
                {
                    // child doesn't match, so try and go deeper.
                    foundChild = UIHelper.FindChildElement<T>(child, childName);

                    // did we find a matching child down the hierarchy?
                    // if match, employ break to exit loop.
                    if (foundChild != null)
                    { break; }
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    // When a name is given, a T must also be a FrameworkElement whose Name equals
                    // childName; a T that doesn't match is searched further down, so nested Ts can
                    // still be found.
                    System.Windows.FrameworkElement frameworkElement = child as System.Windows.FrameworkElement;

                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        // if the child's name is of the request name
                        foundChild = (T)child;
                        break;
                    }
                    else
                    {
                        DependencyObject actChild2 = child as DependencyObject;
                        if (actChild2 != null)
                        {
                            // child doesn't match, so try and go deeper.
                            foundChild = UIHelper.FindChildElement<T>(actChild2, childName);

                            // did we find a matching child down the hierarchy?
                            // if match, employ break to exit loop.
                            if (foundChild != null)
                            { break; }
                        }
                    }
                }
                else
                {
                    // child element found.
                    foundChild = (T)child;
                    break;
                }
            }
            // The result is null when no visual descendant matched; with a null or empty childName
            // it is the first T found depth first.
            return foundChild;
        }

        /// <summary>
        /// set selected item of treeview
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="item"></param>
        public static bool SetSelectedItem(TreeView tv, object item)
        {
            // The search goes by item object through the container generators and is true only
            // when a container for item was found and selected.
            bool found = SetSelected(tv, item);
            return found;
        }

        /// <summary>
        /// expand tree
        /// </summary>
        /// <param name="tv"></param>
        public static void ExpandTreeView(TreeView tv)
        {
            // The first pass expands the top-level containers so that their children get
            // containers of their own.
            for (int c = 0; c < tv.Items.Count; c++)
            {

                var item = tv.ItemContainerGenerator.ContainerFromIndex(c) as TreeViewItem;
                if (item != null)
                {
                    item.IsExpanded = true;
                }
            }

            // UpdateLayout makes WPF generate containers for the items just expanded; without it
            // ContainerFromIndex would return null for them below.
            tv.UpdateLayout();

            for (int c = 0; c < tv.Items.Count; c++)
            {

                var item = tv.ItemContainerGenerator.ContainerFromIndex(c) as ItemsControl;

                // Items whose container isn't generated arrive as null and are skipped by
                // ExpandTreeRecursive.
                ExpandTreeRecursive(tv, item);
            }
        }

        /// <summary>
        /// Expands one level under item, lays the tree out, then recurses into each child, laying
        /// out again after each subtree so the containers further down exist.
        /// </summary>
        private static void ExpandTreeRecursive(TreeView tv, ItemsControl item)
        {
            if ((item == null) || (tv == null))
            {
                return;
            }

            for (int c = 0; c < item.Items.Count; c++)
            {

                var subItem = item.ItemContainerGenerator.ContainerFromIndex(c) as TreeViewItem;
                if (subItem != null)
                {
                    subItem.IsExpanded = true;
                }
            }

            tv.UpdateLayout();

            for (int c = 0; c < item.Items.Count; c++)
            {

                var subItem = item.ItemContainerGenerator.ContainerFromIndex(c) as ItemsControl;

                ExpandTreeRecursive(tv, subItem);

                tv.UpdateLayout();
            }
        }

        public static void SetRootNodeSelected(TreeView tv)
        {
            if (tv == null)
                return;

            // Index 0 is the first top-level item; if its container hasn't been generated yet,
            // nothing happens.
            var item = tv.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
            if (item != null)
                item.Focus();
        }

        public static bool SetSelectedItemByDataContext(TreeView tv, IArchiveNode dataContext, List<IStringParameterDescription> guidParameterDescriptions)
        {
            // A node with none of the listed Guid parameters can't be matched, so the search is
            // skipped and the result is false.
            var actNodeGuidParam = GetNodeParameter(dataContext, guidParameterDescriptions);
            if (actNodeGuidParam == null)
                return false;

            var found = SetSelectedByDataContext(tv, dataContext, guidParameterDescriptions);
            return found;
        }

        /// <summary>
        /// Returns the parameter of the first description in paramDescs that the node contains, so
        /// list order sets the priority when a node has several; null when there is none or either
        /// argument is null.
        /// </summary>
        private static IStringParameter GetNodeParameter(IArchiveNodeVm node, List<IStringParameterDescription> paramDescs)
        {
            if (node == null || paramDescs == null)
                return null;

            var businessNode = node.ArchiveNode;
            IStringParameter actNodeGuidParam = null;
            foreach (var paramDesc in paramDescs)
            {
                if (businessNode.ContainsParameter(paramDesc))
                {
                    actNodeGuidParam = businessNode.GetParameter(paramDesc);
                    break;
                }
            }
            return actNodeGuidParam;
        }

        /// <summary>
        /// Same lookup as the view-model overload, done on the business node itself.
        /// </summary>
        private static IStringParameter GetNodeParameter(IArchiveNode businessNode, List<IStringParameterDescription> paramDescs)
        {
            if (businessNode == null || paramDescs == null)
                return null;

            IStringParameter actNodeGuidParam = null;
            foreach (var paramDesc in paramDescs)
            {
                if (businessNode.ContainsParameter(paramDesc))
                {
                    actNodeGuidParam = businessNode.GetParameter(paramDesc);
                    break;
                }
            }
            return actNodeGuidParam;
        }

        private static bool SetSelectedByDataContext(ItemsControl parent, IArchiveNode searchNode, List<IStringParameterDescription> guidParameterDescriptions)
        {
            if (parent == null || searchNode == null)
                return false;

            // This value is what each item's node is compared with; matching is by Guid value, not
            // by reference.
            var searchNodeGuidParam = GetNodeParameter(searchNode, guidParameterDescriptions);
            if (searchNodeGuidParam == null)
                return false;

            var itemCnt = parent.Items.Count;

            for (int c = 0; c < itemCnt; c++)
            {
                // Items without a generated container are skipped; every other item is expanded
                // and laid out so its children can be found on the next level, which leaves
                // visited branches expanded.
                TreeViewItem item = parent.ItemContainerGenerator.ContainerFromIndex(c) as TreeViewItem;
                if (item != null)
                {
                    item.IsExpanded = true;
                    item.UpdateLayout();
                }
                else
                {
                    continue;
                }

                // Items whose data context isn't an archive node view model are skipped together
                // with their subtrees.
                var node = item.DataContext as IArchiveNodeVm;
                if (node == null)
                    continue;

                var actNodeGuidParam = GetNodeParameter(node, guidParameterDescriptions);

                if (actNodeGuidParam != null && actNodeGuidParam.Value == searchNodeGuidParam.Value)
                {
                    item.Focus();
                    // The assignment yields true, which ends the search at the first match in
                    // depth-first order.
                    return item.IsSelected = true;
                }

                ItemsControl subTree = item;
                // Recursing into the item before moving on to its next sibling makes the search
                // depth first.
                if (SetSelectedByDataContext(subTree, searchNode, guidParameterDescriptions))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool SetSelected(ItemsControl parent, object child)
        {
            if (parent == null || child == null)
                return false;

            // ContainerFromItem only finds direct children of parent, so deeper items need the
            // recursion below.
            TreeViewItem item = parent.ItemContainerGenerator.ContainerFromItem(child) as TreeViewItem;
            if (item != null)
            {
                item.Focus();
                return item.IsSelected = true;
            }

            if (parent.Items.Count > 0)
            {
                foreach (object childItem in parent.Items)
                {
                    // A child item without a generated container gives null here, and SetSelected
                    // returns false for it.
                    ItemsControl subTree = parent.ItemContainerGenerator.ContainerFromItem(childItem) as ItemsControl;
                    if (SetSelected(subTree, child))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
