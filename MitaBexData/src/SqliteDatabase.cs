/*
 * Backs the Database abstraction with a single SQLite file. Connect makes sure the file and its
 * folder exist and that a connection opens, and the query methods render Column and Table
 * descriptions as SQLite DDL and INSERT statements. Connections, commands and adapters come from
 * System.Data.SQLite and are all built from the one connection string set in the constructor.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace MitaBex.Data
{
    public class SqliteDatabase : Database
    {
        private string _db_file;
        private IQueryBuilder _qb = new SqliteQueryBuilder();
        public override IQueryBuilder QueryBuilder => _qb;
        public override IConditionBuilder ConditionBuilder => _qb.ConditionBuilder;

        public SqliteDatabase(string db_file)
        {
            _db_file = db_file;
            _constr = @"Data Source=" + _db_file;
        }

        internal override DbConnection NewConnection => new SQLiteConnection(_constr);

        internal override DbCommand NewCommand(DbConnection dbcon) => new SQLiteCommand(dbcon as SQLiteConnection);

        internal override DbDataAdapter NewDataAdapter(DbCommand dbcmd) => new SQLiteDataAdapter(dbcmd as SQLiteCommand);

        public override bool Connect()
        {
            try
            {
                FileInfo fi = new FileInfo(_db_file);
                // The parent folder is made first because CreateFile cannot create a file in a
                // missing folder; CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(fi.DirectoryName);

                Logger.Info("Initializing SQLite database [" + _db_file + "]...");
                if (!File.Exists(_db_file))
                {
                    SQLiteConnection.CreateFile(_db_file);
                }

                // Opening and closing a connection tests that the file is usable; any failure is
                // logged and Connect returns false.
                using (DbConnection dbcon = NewConnection)
                {
                    dbcon.Open();
                    dbcon.Close();
                    return true;
                }
            }
            catch (System.Exception e) { Logger.Error(e.Message); }
            return false;
        }

        public override string GetTypeStr(Column c)
        {
            System.Type T = c.GetType();
            if (T == typeof(BoolColumn)) { return "BOOL"; }
            if (T == typeof(IntColumn)) { 
                // AUTOINCREMENT lets SQLite assign the key, so Query_InsertRow leaves primary
                // columns out.
                return (c.IsPrimary) ? "INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE" : "INTEGER"; 
            }
            if (T == typeof(FloatColumn)) { return "FLOAT(4) NOT NULL"; }
            if (T == typeof(DoubleColumn)) { return "FLOAT(8) NOT NULL"; }
            if (T == typeof(CharColumn)) { return string.Format("CHAR({0})", (c as CharColumn).MaxCharCount); }
            if (T == typeof(TextColumn)) { return "TEXT"; }
            if (T == typeof(DatetimeColumn)) { return "DATETIME"; }
            throw new System.Exception(string.Format("Unsupported type [{0}]", T));
        }

        public override string Query_CreateTable(Table t)
        {
            // IF NOT EXISTS makes repeated calls harmless once the table exists.
            return @"CREATE TABLE IF NOT EXISTS [" + t.Name + @"](
" + string.Join(",\n", t.Columns.Select(x => x.Name + " " + GetTypeStr(x)))+
@"
)";
        }

        public override string Query_InsertRow(Row r)
        {
            // Names and values are both filtered to non-primary columns in Columns order, so they
            // line up in pairs.
            Table t = r.table;
            return
@"INSERT INTO [" + t.Name + @"] (
" +
            string.Join(",\n", t.Columns.FindAll(x=>x.IsPrimary==false).Select(x => x.Name ?? ""))
+ @"
)VALUES(
" +
            string.Join(",\n", t.Columns.FindAll(x => x.IsPrimary == false).Select(x => x.ValueString(r.values[x.Name])))
+ @"
) ";
        }
    }
}
