using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CPSim
{
    /// <summary>
    /// IComparer interface implementation
    /// with variable sort by [default, by name, by address]
    /// </summary>
    public class sortVariablesComparer : IComparer<TreeNode>
    {
        public sortVariablesComparer(int mode)
        {
            mSortMode = mode;
        }

        /// <summary>
        /// Mode 0 puts nodes without a Variable tag last (by text among themselves), mode 1 sorts by
        /// text descending, mode 2 by address; any exception counts as equal.
        /// </summary>
        int IComparer<TreeNode>.Compare(TreeNode x, TreeNode y)
        {
            Variable vl = x.Tag as Variable;
            Variable vr = y.Tag as Variable;
            try
            {
                switch (mSortMode)
                {
                    // default 
                    case 0:
                        if (vl == null) return (vr == null) ? String.Compare(x.Text, y.Text) : 1;
                        if (vr == null) return -1;
                        return String.Compare(x.Text, y.Text);
                    // by name
                    case 1:
                        return -String.Compare(x.Text, y.Text);
                    // by address
                    case 2:
                        // When both tags are null this dereferences null; the catch then returns
                        // 0.
                        if (vl == null) return (int)vr.Address;
                        if (vr == null) return -(int)vl.Address;
                        // The difference is taken on unsigned addresses and cast to int, so the
                        // sign is right only while addresses differ by less than 2^31.
                        return (int)(vl.Address - vr.Address);
                    // by default
                    default:
                        return String.Compare(x.Text, y.Text);
                }

            }
            catch
            { return 0; }
        }

        private int mSortMode;
    }
}
