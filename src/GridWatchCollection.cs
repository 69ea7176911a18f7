/*
 * Holds the open watch windows. Find calls the argument-less predicate once per window, in order,
 * and returns the window it was on when the predicate first returns true, or null.
 */
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace CPSim
{
    /// <summary>
    /// Grid watch collection
    /// </summary>
    public class GridWatchCollection : Collection<GridWatch>
    {
        public delegate bool Matches();

        public GridWatch Find(Matches Matches)
        {
            GridWatch result = null;

            foreach (GridWatch item in this)
                if (Matches())
                {
                    return item;
                }

            return result;
        }
    }
}
