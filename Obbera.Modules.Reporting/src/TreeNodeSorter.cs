namespace Obbera.Modules.Reporting
{
    using System.Collections;
    using System.Windows.Forms;

    /// <summary>
    /// The tree node sorter.
    /// </summary>
    public class TreeNodeSorter : IComparer
    {
        #region Public Methods and Operators

        /// <summary>
        /// The compare to sort tree ndoe and leaf.
        /// </summary>
        /// <param name="x"> The x. </param>
        /// <param name="y"> The y. </param>
        /// <returns> The System.Int32. </returns>
        public int Compare(object x, object y)
        {
            var tx = x as TreeNode;
            var ty = y as TreeNode;
            if (tx.Nodes.Count == 0 && ty.Nodes.Count == 0)
            {
                return string.Compare(tx.Text, ty.Text);
            }

            if (tx.Nodes.Count > 0 && ty.Nodes.Count == 0)
            {
                return -1;
            }

            if (tx.Nodes.Count == 0 && ty.Nodes.Count > 0)
            {
                return 1;
            }

            return string.Compare(tx.Text, ty.Text);
        }

        #endregion
    }
}
