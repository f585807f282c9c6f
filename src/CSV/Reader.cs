using System.Collections.Generic;

namespace RALNEZO.CSV
{
    /// <summary>
    /// Reads table text: the first line names the columns, every later line is one row, cells split
    /// on Consts.TAB. Empty lines and lines starting with Consts.lineCommentStart are skipped.
    /// </summary>
    public static class Reader
    {
        public static int Read(string text, Delegator.CSV onRow)
        {
            string[] lines = text.Split('\n');
            Dictionary<string, int> columns = null;
            int count = 0;

            foreach (string raw in lines)
            {
                string line = raw.TrimEnd('\r');
                if (0 == line.Trim().Length || line.StartsWith(Consts.lineCommentStart))
                    continue;

                string[] cells = line.Split(Consts.TAB[0]);

                if (null == columns)
                {
                    columns = new Dictionary<string, int>();
                    for (int i = 0; i < cells.Length; ++i)
                        columns[cells[i].Trim()] = i;
                    continue;
                }

                for (int i = 0; i < cells.Length; ++i)
                    cells[i] = cells[i].Trim();

                if (null != onRow)
                    onRow(new CSVRow(columns, cells));
                ++count;
            }

            return count;
        }
    }
}
