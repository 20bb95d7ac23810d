/*
 * Describes a table by its name and an ordered column list with a name index, and inserts rows
 * through the Database assigned to DB, which must be set before InsertRow is called.
 */
using System;
using System.Collections.Generic;

namespace MitaBex.Data
{
    public class Table
    {
        public Database DB { get; internal set; }
        public string Name { get; internal set; } = "Untitled";
        public List<Column> Columns { get; } = new List<Column>();
        internal Dictionary<string, Column> ColumnDict = new Dictionary<string, Column>();

        public Table(string table_name, params Column[] columns)
        {
            Name = table_name;
            if (columns != null)
            {
                AddColumns(columns);
            }
        }

        public void AddColumns(params Column[] columns)
        {
            Columns.AddRange(columns);
            foreach(Column c in columns)
            {
                // Dictionary.Add throws on a repeated column name.
                ColumnDict.Add(c.Name, c);
            }
        }

        public Row NewRow()
        {
            return new Row(this);
        }

        public void InsertRow(Row row)
        {
            try
            {
                // Failures are logged, then rethrown unchanged to the caller.
                DB.ExecuteNonQuery(DB.Query_InsertRow(row));
            }
            catch (Exception e) { Logger.Error(e.Message); throw; }
        }
    }
}
