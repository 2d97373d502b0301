using System.Collections.Generic;
using System.Globalization;

namespace Framework.Setting
{
    /// <summary>
    /// A row of a settings table; the first column is the primary key.
    /// </summary>
    public class TableRow
    {
        public string primaryKey;
        public Dictionary<string, object> cells = new Dictionary<string, object>();

        public object Get(string column)
        {
            object value;
            cells.TryGetValue(column, out value);
            return value;
        }
    }

    /// <summary>
    /// Reads a tab-separated table (LoadManager.LoadText, hot-update data first): line 1 the column
    /// names, line 2 their types (int, float, bool, string), then one row per line. rows are keyed by
    /// line number, so a repeated primary key reaches the reader.
    /// </summary>
    public class SettingParser
    {
        public string fileName;
        public Dictionary<string, TableRow> rows = new Dictionary<string, TableRow>();

        public SettingParser(string fileName)
        {
            this.fileName = fileName;
        }

        public void Parse()
        {
            string[] lines = LoadManager.LoadText(fileName).Replace("\r", "").Split('\n');
            if (lines.Length < 2)
            {
                return;
            }
            string[] names = lines[0].Split('\t');
            string[] types = lines[1].Split('\t');
            for (int i = 2; i < lines.Length; i++)
            {
                if (lines[i].Length == 0)
                {
                    continue;
                }
                string[] values = lines[i].Split('\t');
                TableRow row = new TableRow { primaryKey = values[0] };
                for (int j = 0; j < names.Length && j < values.Length; j++)
                {
                    row.cells[names[j]] = ToValue(j < types.Length ? types[j] : "string", values[j]);
                }
                rows.Add(i.ToString(), row);
            }
        }

        static object ToValue(string type, string value)
        {
            switch (type.Trim().ToLower())
            {
                case "int":
                    return int.Parse(value, CultureInfo.InvariantCulture);
                case "float":
                    return float.Parse(value, CultureInfo.InvariantCulture);
                case "bool":
                    return value == "1" || value.ToLower() == "true";
                default:
                    return value;
            }
        }
    }
}
