/*
 * Targets SQL Server with Windows authentication. Connect checks that the server answers, creates
 * the named database if it is absent and switches to it. GetTypeStr, Query_CreateTable and
 * Query_InsertRow turn Column and Table descriptions into T-SQL. One SqlExpressQueryBuilder is
 * kept for the object's life, and the three factory members supply the SqlClient objects the base
 * class runs statements with.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace MitaBex.Data
{
    public class SqlExpressDatabase : Database
    {
        private string _constr;
        private string _dbname;
        private string _hostname;
        private IQueryBuilder _qb = new SqlExpressQueryBuilder();
        public override IQueryBuilder QueryBuilder => _qb;
        public override IConditionBuilder ConditionBuilder => _qb.ConditionBuilder;

        public SqlExpressDatabase(string host_name, string dbname, string con_detail = "")
        {
            _dbname = dbname;
            _hostname = host_name;
            // con_detail is appended as given, so "Database=x" produces ...User
            // Instance=False;Database=x, which then gets a closing ';'.
            _constr = @"Data Source=" + host_name + ";" +
                        "Integrated Security=True;" +
                        "Connection Timeout=5;" +
                        "User Instance=False;" +
                        con_detail;
            if (!_constr.EndsWith(";"))
            {
                _constr += ";";
            }
        }

        public override bool Connect()
        {
            try
            {
                Logger.Debug("Initializing SQLExpress database [Server=" + _hostname + ";Database=" + _dbname + "]...");
                // Opening and closing a throwaway connection makes an unreachable server fail
                // here, within the 5-second timeout, before any statement runs.
                using (DbConnection dbcon = NewConnection)
                {
                    dbcon.Open();
                    dbcon.Close();
                }
                // Quotes are doubled for the string literal and closing brackets are doubled for
                // the bracketed identifier, so a'b]c becomes 'a''b]c' and [a'b]]c].
                string db_literal = (_dbname ?? "").Replace("'", "''");
                string db_identifier = (_dbname ?? "").Replace("]", "]]");
                ExecuteNonQuery(@"IF(NOT EXISTS(SELECT NAME FROM master.dbo.sysdatabases WHERE NAME='" + db_literal + @"'))
BEGIN 
    CREATE DATABASE [" + db_identifier + @"]
END
");
                ExecuteNonQuery(@"USE [" + db_identifier + @"]");
                return true;
            }
            catch (System.Exception e) { Logger.Error(e.Message); }
            return false;
        }

        internal override DbConnection NewConnection => new SqlConnection(_constr);
        internal override DbCommand NewCommand(DbConnection dbcon) => new SqlCommand("", dbcon as SqlConnection);
        internal override DbDataAdapter NewDataAdapter(DbCommand dbcmd) => new SqlDataAdapter(dbcmd as SqlCommand);

        /// <summary>
        /// Matches the exact runtime type, so a class derived from one of these column types
        /// reaches the exception.
        /// </summary>
        public override string GetTypeStr(Column c)
        {
            System.Type T = c.GetType();
            if (T == typeof(BoolColumn)) { return "BIT NOT NULL"; }
            // A primary int becomes an IDENTITY key counting from 1, which is why Query_InsertRow
            // leaves primary columns out.
            if (T == typeof(IntColumn)) { return (c.IsPrimary) ? "INT IDENTITY(1,1) PRIMARY KEY NOT NULL" : "INT NOT NULL"; }
            if (T == typeof(FloatColumn)) { return "REAL NOT NULL"; }
            if (T == typeof(DoubleColumn)) { return "FLOAT NOT NULL"; }
            if (T == typeof(CharColumn)) { return string.Format("CHAR({0})", (c as CharColumn).MaxCharCount); }
            if (T == typeof(TextColumn)) { return "TEXT"; }
            if (T == typeof(DatetimeColumn)) { return "DATETIME"; }
            throw new System.Exception(string.Format("Unsupported type [{0}]", T));
        }

        public override string Query_CreateTable(Table t)
        {
            // Creates the table only if INFORMATION_SCHEMA lists no table of that name, writing
            // one "name type" line per column.
            return  @"
IF (NOT EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME='" + t.Name + @"'))
BEGIN
    CREATE TABLE " + t.Name + 
        @"(" 
            + string.Join(",\n", t.Columns.Select(x => x.Name + " " + GetTypeStr(x))) +
        @")
END";
        }

        public override string Query_InsertRow(Row r)
        {
            // Names and values use the same non-primary filter over Columns, so they stay paired
            // in order; each value is read from r.values by column name.
            Table t = r.table;
            return
@"INSERT INTO [dbo].[" + t.Name + @"] (
" +
            string.Join(",\n", t.Columns.FindAll(x => x.IsPrimary == false).Select(x => x.Name ?? ""))
+ @"
)VALUES(
"+
            string.Join(",\n", t.Columns.FindAll(x => x.IsPrimary == false).Select(x => x.ValueString(r.values[x.Name])))
+ @"
) ";
        }
    }
}
