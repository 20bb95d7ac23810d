/*
 * Provides a provider-neutral base for a database: subclasses supply the connection, command,
 * adapter and SQL text, and this class registers tables and runs statements. AddTable records a
 * table by name, links the table back to this database, then runs the subclass's create-table SQL
 * through ExecuteNonQuery. Each execute method opens its own connection, runs one command and
 * disposes both, so no connection is held between calls. Failures are logged instead of thrown:
 * non-queries just return, and queries and scalars return null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace MitaBex.Data
{
    public abstract class Database
    {
        /// <summary>
        /// Registered tables keyed by Table.Name, filled by AddTable.
        /// </summary>
        internal Dictionary<string, Table> tables = new Dictionary<string, Table>();

        public void AddTable(Table table)
        {
            // The duplicate check throws inside this try, so a repeated name is only logged: the
            // existing entry is kept and no create-table SQL runs.
            try
            {
                if (tables.ContainsKey(table.Name))
                {
                    throw new Exception("Duplicate table name [" + table.Name + "]");
                }

                // The table is linked and registered before the create statement runs. If that
                // statement fails, ExecuteNonQuery logs the error and the table stays registered.
                table.DB = this;
                tables.Add(table.Name, table);
                ExecuteNonQuery(Query_CreateTable(table));
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }
        internal string _constr = "";
        internal abstract DbConnection NewConnection { get; }
        internal abstract DbCommand NewCommand(DbConnection dbcon);
        internal abstract DbDataAdapter NewDataAdapter(DbCommand dbcmd);
        public abstract IQueryBuilder QueryBuilder { get; }
        public abstract IConditionBuilder ConditionBuilder { get; }
        public abstract string Query_CreateTable(Table t);
        public abstract string Query_InsertRow(Row row);
        public abstract bool Connect();

        public void ExecuteNonQuery(string query)
        {
            try
            {
                using (var con = NewConnection)
                {
                    con.Open();
                    using (var cmd = NewCommand(con))
                    {
                        cmd.CommandText = query;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Failed to execute non-query: '{query}'\n{e.Message}\n{e.StackTrace}");
            }
        }

        public DataTable ExecuteQuery(string query)
        {
            try
            {
                // The timer starts before the connection opens, so the logged time covers opening,
                // running and filling.
                var t = new TicToc();
                using (var con = NewConnection)
                {
                    con.Open();
                    using (var cmd = NewCommand(con))
                    {
                        cmd.CommandText = query;
                        using (var data = NewDataAdapter(cmd))
                        {
                            // Fill builds the columns and rows. An empty result still returns a
                            // table with Rows.Count 0, unlike the null returned on failure.
                            var table = new DataTable();
                            data.Fill(table);
                            Logger.Debug($"{table.Rows.Count} rows returned in {t.Elapsed.ToString("F3")} ms");
                            return table;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Failed to execute query: '{query}'\n{e.Message}\n{e.StackTrace}");
            }
            return null;
        }

        public object ExecuteScalar(string query)
        {
            try
            {
                using (var con = NewConnection)
                {
                    con.Open();
                    using (var cmd = NewCommand(con))
                    {
                        cmd.CommandText = query;
                        // ADO.NET returns the first column of the first row, or null when there
                        // are no rows. A null result can therefore mean an empty result or a
                        // logged failure.
                        return cmd.ExecuteScalar();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Failed to execute query: '{query}'\n{e.Message}\n{e.StackTrace}");
            }
            return null;
        }

        public DataTable ExecuteQuery(IQueryBuilder query)
        {
            return ExecuteQuery(query.ToString());
        }

        public object ExecuteScalar(IQueryBuilder query)
        {
            return ExecuteScalar(query.ToString());
        }
        public abstract string GetTypeStr(Column c);
    }
}
