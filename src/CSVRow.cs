/*
 * Gives typed access to one table row by column name: the string Get finds the column's index in
 * the shared name-to-index map and reads that cell, and every int, long, float, double and bool
 * Get builds on it, with numbers parsed in the invariant culture. Each Get sets its out value to
 * the default before anything else, so a caller that is happy with the default can ignore the
 * return value.
 */
using System.Collections.Generic;
using System.Globalization;

namespace RALNEZO
{
    /// <summary>
    /// One row of a table, read by column name. A column that is missing or empty leaves the
    /// default (string.Empty, 0, false) and Get returns false.
    /// </summary>
    public class CSVRow
    {
        private Dictionary<string, int> columns;
        private string[] cells;

        public CSVRow(Dictionary<string, int> _columns, string[] _cells)
        {
            columns = _columns;
            cells = _cells;
        }

        public bool Get(string column, out string value)
        {
            value = string.Empty;

            int index;
            // A header column that this row has no cell for, as on a short line, counts as missing
            // instead of throwing.
            if (false == columns.TryGetValue(column, out index) || cells.Length <= index)
                return false;

            value = cells[index];
            return 0 != value.Length;
        }

        public bool Get(string column, out int value)
        {
            string s;
            value = 0;
            return Get(column, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        public bool Get(string column, out long value)
        {
            string s;
            value = 0;
            return Get(column, out s) && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        public bool Get(string column, out float value)
        {
            string s;
            value = 0f;
            return Get(column, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public bool Get(string column, out double value)
        {
            string s;
            value = 0.0;
            return Get(column, out s) && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// "1" and "true" (any case) read as true.
        /// </summary>
        public bool Get(string column, out bool value)
        {
            string s;
            value = false;
            if (false == Get(column, out s))
                return false;

            // Example: "1" or "TRUE" gives true, while "yes" or "0" gives false, yet the call
            // still returns true because the cell was there.
            value = ("1" == s) || (0 == string.Compare(s, "true", System.StringComparison.OrdinalIgnoreCase));
            return true;
        }
    }
}
