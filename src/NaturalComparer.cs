/*
 * Orders variables by ShortName with numbers compared by value, for the watch grid's sort. Each
 * name has its spaces removed and is split around digit runs; the capture group keeps the digits,
 * so "a10" becomes "a", "10", "". Split results are cached per name for the comparer's lifetime,
 * and Dispose drops the cache.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CPSim
{
    /// <summary>
    /// Natural comparer used for grid watch sorting
    /// </summary>
    public class NaturalComparer : Comparer<Variable>, IDisposable
    {
        private Dictionary<string, string[]> table;
        private bool descending;

        /// <summary>
        /// Creates instance
        /// </summary>
        public NaturalComparer(bool descending)
        {
            this.descending = descending;
            table = new Dictionary<string, string[]>();
        }

        /// <summary>
        /// Disposing
        /// </summary>
        public void Dispose()
        {
            table.Clear();
            table = null;
        }

        /// <summary>
        /// Compares given variables
        /// </summary>
        public override int Compare(Variable v1, Variable v2)
        {
            string s1 = v1.ShortName;
            string s2 = v2.ShortName;
            // Identical names return 0 without splitting; names differing only in spaces also end
            // at 0 below.
            if (s1 == s2)
                return 0;

            string[] arr1;
            if (!table.TryGetValue(s1, out arr1))
            {
                arr1 = Regex.Split(s1.Replace(" ", ""), "([0-9]+)");
                table.Add(s1, arr1);
            }

            string[] arr2;
            if (!table.TryGetValue(s2, out arr2))
            {
                arr2 = Regex.Split(s2.Replace(" ", ""), "([0-9]+)");
                table.Add(s2, arr2);
            }

            // The first differing part decides, negated for descending: in "a9" against "a10", 9
            // against 10 puts "a9" first ascending.
            for (int i = 0; i < arr1.Length && i < arr2.Length; i++)
            {
                if (arr1[i] != arr2[i])
                    return (descending ? -1 : 1) * PartCompare(arr1[i], arr2[i]);
            }

            // When all shared parts match, the name with fewer parts sorts after in ascending
            // order, so "a" comes after "a1".
            if (arr2.Length > arr1.Length)
            {
                if (!descending)
                    return 1;
                return -1;
            }

            if (arr1.Length > arr2.Length)
            {
                if (!descending)
                    return -1;
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Compares string parts
        /// </summary>
        private static int PartCompare(string left, string right)
        {
            int x, y;
            // A part that is not a number, or a digit run too long for int, is compared as text.
            if (!int.TryParse(left, out x))
                return left.CompareTo(right);

            if (!int.TryParse(right, out y))
                return left.CompareTo(right);

            return x.CompareTo(y);
        }
    }
}
