using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace CPSim
{
    /// <summary>
    /// Item changed event delegate
    /// </summary>
    public delegate void ItemChangedEventHandler(object source, ItemChangedEventArgs e);

    public class ItemChangedEventArgs : EventArgs
    {
        private int index;

        /// <summary>
        /// Creates instance
        /// </summary>
        public ItemChangedEventArgs(int index)
        {
            this.index = index;
        }

        /// <summary>
        /// Gets index
        /// </summary>
        public int Index
        {
            get { return index; }
        }
    }

    /// <summary>
    /// Native class for displaying list of variables
    /// </summary>
    /// <remarks>
    /// https://msdn.microsoft.com/fr-BE/library/ms132679.aspx
    /// </remarks>
    public class GridBindingList : BindingList<Variable>, ITypedList
    {
        /// <summary>
        /// Finds variable by name
        /// </summary>
        /// <param name="isshortname">true if i looking for exactly same variable (if shortname is same)</param>
        public Variable FindByName(string name, bool isshortname)
        {
            // Any exception yields null instead of propagating.
            try
            {
                foreach (Variable variable in this)
                {
                    // n is not used; the two branches below read the names themselves.
                    string n = isshortname ? variable.ShortName : variable.Name;
                    if (isshortname && string.Equals(variable.ShortName, name, StringComparison.OrdinalIgnoreCase))
                        return variable;
                    // Full names must match whole, ignoring case. The first match in list order
                    // wins.
                    if (!isshortname && string.Equals(variable.Name, name, StringComparison.OrdinalIgnoreCase))
                        return variable;
                }
            }
            catch { return null; }
            return null;
        }

        /// <summary>
        /// Gives the grid Variable's properties, whatever the runtime type of the first item
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return TypeDescriptor.GetProperties(typeof(Variable));
        }

        /// <summary>
        /// Gets list name
        /// </summary>
        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return typeof(Variable).Name;
        }

        /// <summary>
        /// Finds variable by address
        /// </summary>
        /// <param name="address">Variable address (pointer)</param>
        public Variable FindByAddress(uint address)
        {
            foreach (Variable variable in this)
            {
                // Returns the first match, so of several variables at one address only the first
                // listed is found.
                if (variable.Address == address)
                    return variable;
            }
            return null;
        }

        /// <summary>
        /// On list changed event
        /// </summary>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            // Filter out the item changed event to prevent constant repaint
            if (e.ListChangedType != ListChangedType.ItemChanged)
                base.OnListChanged(e);
        }

        /// <summary>
        /// Item changed event
        /// </summary>
        public event ItemChangedEventHandler ItemChanged;

        /// <summary>
        /// Insert item to list
        /// </summary>
        protected override void InsertItem(int index, Variable item)
        {
            // Every item inserted, including by ApplySortCore through Items.Add, is hooked here;
            // the event is unhooked in RemoveItem.
            item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Item property changed event reaction
        /// </summary>
        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Note that a change has occured and it's neccessary to let the application know that something has changed
            int i = Items.IndexOf(sender as Variable);
            OnItemChanged(new ItemChangedEventArgs(i));
        }

        /// <summary>
        /// Removes item from list
        /// </summary>
        protected override void RemoveItem(int index)
        {
            // Unhooks before removing so a removed variable no longer raises ItemChanged.
            this.Items[index].PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
            base.RemoveItem(index);
        }

        /// <summary>
        /// Clears list
        /// </summary>
        protected override void ClearItems()
        {
            // Unhooks every item, as RemoveItem does for one, so a cleared variable no longer
            // raises ItemChanged.
            foreach (Variable item in this.Items)
                item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
            base.ClearItems();
        }

        /// <summary>
        /// On item changed event
        /// </summary>
        private void OnItemChanged(ItemChangedEventArgs e)
        {
            if (ItemChanged != null)
                ItemChanged(this, e);
        }

        /// <summary>
        /// Sort comparator class
        /// </summary>
        private class VariableComparatorAsc : IComparer<Variable>
        {
            public int Compare(Variable x, Variable y)
            {
                return string.Compare(x.ShortName, y.ShortName, true);
            }
        }

        /// <summary>
        /// Sort comparator class
        /// </summary>
        private class VariableComparatorDesc : IComparer<Variable>
        {
            public int Compare(Variable x, Variable y)
            {
                return -string.Compare(x.ShortName, y.ShortName, true);
            }
        }

        /// <summary>
        /// Supports sorting
        /// </summary>
        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        /// <summary>
        /// Applying sort
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // Get list to sort
            List<Variable> items = new List<Variable>(this.Items);

            // Apply and set the sort, if items to sort
            if (direction == ListSortDirection.Ascending)
                items.Sort(new NaturalComparer(false));
            else
                items.Sort(new NaturalComparer(true));

            // copy back
            this.Items.Clear();
            foreach (Variable var in items)
                this.Items.Add(var);

            // A single move event makes the grid rebind all rows.
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, 0));
        }

        /// <summary>
        /// Removing sort
        /// </summary>
        protected override void RemoveSortCore()
        {
        }

        /// <summary>
        /// Swaps two items in list
        /// </summary>
        /// <param name="indexA">First item</param>
        /// <param name="indexB">Second item</param>
        public void Swap(int indexA, int indexB)
        {
            Variable temp = this[indexA];
            // Item assignment goes through SetItem, not through InsertItem or RemoveItem.
            this[indexA] = this[indexB];
            this[indexB] = temp;
            this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, indexA, indexB));
        }

        /// <summary>
        /// Moves item in list
        /// </summary>
        public void Move(int index, int offset)
        {
            Variable v = this[index];
            int newIndex = index + offset;
            // A move that would go past either end is ignored, leaving the list unchanged.
            if (newIndex < Count && newIndex >= 0)
                Swap(index, newIndex);
        }

        /// <summary>
        /// Checks if the list contains item with specified name
        /// </summary>
        public bool ContainsName(string name)
        {
            try
            {
                foreach (Variable variable in this)
                {
                    if (string.Equals(variable.Name, name, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            catch { return false; }
            return false;
        }
    }
}
