using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Claunia.PropertyList;
using Mono.Data.Sqlite;

/// <summary>
/// Reads the tables of backup entries, SQLite databases and property lists, and writes them as CSV.
/// </summary>
public static class TableFile
{
    /// <summary>
    /// Runs the query on the SQLite file and gives one row per entry, keyed 0, 1, 2 … in the
    /// query's order, each value as text.
    /// </summary>
    public static Dictionary<int, string[]> au(string database, string query)
    {
        Dictionary<int, string[]> rows = new Dictionary<int, string[]>();
        foreach (object[] row in Query(database, query, new List<string>()))
        {
            string[] values = new string[row.Length];
            for (int i = 0; i < row.Length; i++)
            {
                values[i] = Text(row[i]);
            }
            rows.Add(rows.Count, values);
        }
        return rows;
    }

    /// <summary>Appends the value as one CSV field followed by ','.</summary>
    public static void au(StringBuilder builder, string value)
    {
        value = value ?? string.Empty;
        if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) > -1)
        {
            value = "\"" + value.Replace("\"", "\"\"") + "\"";
        }
        builder.Append(value).Append(',');
    }

    /// <summary>The time that many seconds after 1970-01-01 UTC, in UTC or in local time.</summary>
    public static object au(string seconds, bool utc)
    {
        DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(double.Parse(seconds, CultureInfo.InvariantCulture));
        return utc ? time : time.ToLocalTime();
    }

    /// <summary>
    /// Exports one backup entry to a CSV file in folder. Where name is "plist" the entry is a
    /// property list and the file is named after source; otherwise it is an SQLite database,
    /// copied to a temporary file for the query in source, and the file is named after name.
    /// columns[i] maps the name of column i to the type its values are written as.
    /// </summary>
    public static void au(string folder, string entry, string source, string name, Dictionary<int, Dictionary<string, string>> columns)
    {
        byte[] contents = PackageFile.hc(entry).mc();
        List<string> names = new List<string>();
        List<object[]> rows;
        if (name == "plist")
        {
            rows = Rows(PropertyListParser.Parse(contents), names);
            name = source;
        }
        else
        {
            string copy = Path.GetTempFileName();
            File.WriteAllBytes(copy, contents);
            try
            {
                rows = Query(copy, source, names);
            }
            finally
            {
                File.Delete(copy);
            }
        }
        StringBuilder builder = new StringBuilder();
        foreach (string column in names)
        {
            au(builder, column);
        }
        EndLine(builder);
        foreach (object[] row in rows)
        {
            for (int i = 0; i < row.Length; i++)
            {
                Dictionary<string, string> types;
                string type;
                if (!columns.TryGetValue(i, out types) || !types.TryGetValue(names[i], out type))
                {
                    type = "STRING";
                }
                au(builder, Field(row[i], type));
            }
            EndLine(builder);
        }
        File.WriteAllText(Path.Combine(folder, name + ".csv"), builder.ToString());
    }

    private static void EndLine(StringBuilder builder)
    {
        if (builder.Length > 0)
        {
            builder[builder.Length - 1] = '\n';
        }
    }

    private static List<object[]> Query(string database, string query, List<string> names)
    {
        if (!File.Exists(database))
        {
            throw new FileNotFoundException("No database at " + database, database);
        }
        List<object[]> rows = new List<object[]>();
        SqliteConnectionStringBuilder connection = new SqliteConnectionStringBuilder();
        connection.DataSource = database;
        try
        {
            using (SqliteConnection sqlite = new SqliteConnection(connection.ToString()))
            {
                sqlite.Open();
                using (SqliteCommand command = new SqliteCommand(query, sqlite))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        names.Add(reader.GetName(i));
                    }
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
        }
        catch (SqliteException exception)
        {
            if (exception.ErrorCode == SQLiteErrorCode.NotADatabase)
            {
                throw new BadImageFormatException(database + " is not an SQLite database.", exception);
            }
            throw;
        }
        return rows;
    }

    /// <summary>
    /// A root dictionary is one row, a root array gives a row per dictionary; the columns are
    /// their keys.
    /// </summary>
    private static List<object[]> Rows(NSObject root, List<string> names)
    {
        List<NSDictionary> dictionaries = new List<NSDictionary>();
        NSArray array = root as NSArray;
        if (array == null)
        {
            array = new NSArray(root);
        }
        foreach (NSObject item in array)
        {
            NSDictionary dictionary = item as NSDictionary;
            if (dictionary != null)
            {
                dictionaries.Add(dictionary);
                foreach (string key in dictionary.Keys)
                {
                    if (!names.Contains(key))
                    {
                        names.Add(key);
                    }
                }
            }
        }
        List<object[]> rows = new List<object[]>();
        foreach (NSDictionary dictionary in dictionaries)
        {
            object[] row = new object[names.Count];
            for (int i = 0; i < names.Count; i++)
            {
                row[i] = PackageFile.Value(dictionary, names[i]);
            }
            rows.Add(row);
        }
        return rows;
    }

    private static string Field(object value, string type)
    {
        if (type == "_MULTI_VALUE")
        {
            NSArray items = value as NSArray;
            if (items == null)
            {
                try
                {
                    items = PropertyListParser.Parse((value as byte[]) ?? Encoding.UTF8.GetBytes(Text(value))) as NSArray;
                }
                catch (Exception)
                {
                    // Not a property list: the value is written as text.
                }
            }
            if (items == null)
            {
                return Text(value);
            }
            List<string> texts = new List<string>();
            foreach (NSObject item in items)
            {
                texts.Add(Text(item));
            }
            return string.Join(";", texts.ToArray());
        }
        decimal number;
        if ((type == "INTEGER") && decimal.TryParse(Text(value), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            return decimal.Truncate(number).ToString(CultureInfo.InvariantCulture);
        }
        return Text(value);
    }

    /// <summary>A value as text: NULL as "", numbers in the invariant culture.</summary>
    private static string Text(object value)
    {
        NSObject item = value as NSObject;
        if (item != null)
        {
            value = item.ToObject();
        }
        byte[] bytes = value as byte[];
        if (bytes != null)
        {
            return Encoding.UTF8.GetString(bytes);
        }
        IFormattable formattable = value as IFormattable;
        return (formattable != null) ? formattable.ToString(null, CultureInfo.InvariantCulture) : TextConvert.la(value);
    }
}
