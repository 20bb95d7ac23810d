/*
 * Lets the user open a SQLite file or a local SQL Server Express instance, browse its databases,
 * tables and views in a tree, run SQL from an editor into a grid, and plot result columns.
 * Sqlite_LoadDb or SqlExpress_LoadDb must run first: each opens a connection, binds a command to
 * it, sets Engine and installs the command as the shared adapter's SelectCommand that every query
 * goes through. ExecuteQuery stores each result in _crrTbl, which feeds the grid, the axis combo
 * boxes and both plotting paths. Tree clicks set CrrNode, from which the database and table names
 * for the query builder and drop actions are derived. Saved commands are kept in a JSON cache file
 * that is rewritten on every add or remove.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Data.Common;

using MitaBex;
using System.Windows.Forms.DataVisualization.Charting;
using MitaBex.Controls.Graph;

namespace MitaBex.App.Tools
{
    public partial class FormDataMiner : DockContent
    {
        /// <summary>
        /// A node counts as a table when its string Tag is in m_tblTags; a null node, a null Tag or
        /// a non-string Tag (which the as-cast turns into null) all give false.
        /// </summary>
        private bool IsTableNode(TreeNode node)
        {
            if (node == null) return false;
            else if (node.Tag == null) return false;
            else if (m_tblTags.Contains(node.Tag as string)) return true;
            else return false;
        }

        /// <summary>
        /// Same test as IsTableNode but against m_dbTags, so only nodes tagged "db" match; those
        /// nodes are created only by the SQL Server tree builder.
        /// </summary>
        private bool IsDbNode(TreeNode node)
        {
            if (node == null) return false;
            else if (node.Tag == null) return false;
            else if (m_dbTags.Contains(node.Tag as string)) return true;
            else return false;
        }

        /// <summary>
        /// Name of the table or view under the last mouse press, or "" when that node is a database
        /// node or missing.
        /// </summary>
        private string CrrTblName
        {
            get { return IsTableNode(CrrNode) ? CrrNode.Text : ""; }
        }

        private string CrrDbName
        {
            get {
                // A table node's database is its parent's text; for example SQL Server node
                // "Orders" under "Sales" gives "Sales". SQLite table nodes sit at the root, so
                // their parent is null and the result is "". A database node yields its own text.
                return IsTableNode(CrrNode) ? CrrNode.Parent == null ? "" : CrrNode.Parent.Text
                    : IsDbNode(CrrNode) ? CrrNode.Text : "";
            }
        }

        /// <summary>
        /// Command bound to the open connection; its CommandText is overwritten by RunQuery for
        /// every query.
        /// </summary>
        private DbCommand m_cmd = null;
        /// <summary>
        /// Connection replaced by each LoadDb call; it is shared by every query this form runs, so
        /// a USE statement changes the current database for all later queries.
        /// </summary>
        private DbConnection m_con = null;
        /// <summary>
        /// All queries, for both engines, run through this adapter's SelectCommand, which stays
        /// null until a LoadDb method assigns it.
        /// </summary>
        private DbDataAdapter m_dataAdapter = new System.Data.SQLite.SQLiteDataAdapter();

        /// <summary>
        /// Views are included, so views are treated like tables for naming, preview and dropping.
        /// </summary>
        private List<string> m_tblTags = new List<string>()
        {
            "table",
            "view",
        };

        private List<string> m_dbTags = new List<string>()
        {
            "db",
        };

        /// <summary>
        /// Wraps a result column so the axis combo boxes hold its name and .NET type; Plot reads
        /// the type to choose branches and label formats.
        /// </summary>
        public class ColumnInfo
        {
            public Type Type { get; set; } = null;
            public string ColumnName { get; set; } = "";

            public ColumnInfo(DataColumn col)
            {
                Type = col.DataType;
                ColumnName = col.ColumnName;
            }

            /// <summary>
            /// The combo boxes display this text, and their FindString lookups match against it.
            /// </summary>
            public override string ToString()
            {
                return ColumnName ?? "";
            }
        }

        /// <summary>
        /// Relative file name of the saved-commands cache, read by LoadCmdCache and btAdd_Click and
        /// rewritten by btAdd_Click and btRemove_Click.
        /// </summary>
        const string SQLCmdCacheFile = "sqlcmdcache.json";

        List<Color> m_colors = new List<Color>() {
            Color.Red, Color.Green, Color.Blue, Color.Magenta, Color.Orange, Color.Teal, Color.Navy, Color.DarkGreen, Color.DarkBlue,
            Color.DarkCyan, Color.DarkRed, Color.Maroon, Color.Crimson, Color.Plum, Color.Indigo, Color.Lavender,
            Color.Fuchsia, Color.HotPink, Color.Salmon, Color.Coral, Color.Goldenrod, Color.Lime, Color.Gold, Color.Olive,
            Color.Chartreuse, Color.ForestGreen, Color.Aquamarine, Color.Azure, Color.MediumBlue, Color.RoyalBlue,
            Color.Gray, Color.Black, Color.Silver, Color.Tan, Color.Wheat, Color.Khaki
        };

        /// <summary>
        /// A saved SQL command: Text is the label shown in cbbCommands, CommandText is the SQL
        /// copied into the editor by btLoad_Click.
        /// </summary>
        public class SQLCommand : IJsonSerializable
        {
            public string Text { get; set; } = "";
            public string CommandText { get; set; } = "";

            /// <summary>
            /// Nothing is written when Text is empty, so an unnamed command leaves its JSON node
            /// without keys.
            /// </summary>
            public void Write(Json node)
            {
                if(Text != "")
                {
                    node["Text"] = Text;
                    node["CommandText"] = CommandText;
                }
            }

            /// <summary>
            /// Expects both keys present in the node written by Write.
            /// </summary>
            public void Read(Json node)
            {
                Text = node["Text"];
                CommandText = node["CommandText"];
            }

            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// Result of the last query run through ExecuteQuery; null until then, and Plot and AnaPlot
        /// refuse to draw while it is null.
        /// </summary>
        private DataTable _crrTbl = null;

        /// <summary>
        /// Node under the most recent mouse press in the tree, including right clicks, so context
        /// menu actions use it rather than SelectedNode.
        /// </summary>
        TreeNode CrrNode { get; set; } = null;

        public enum DataBaseEngine
        {
            None,
            SQLExpress,
            SQLite,
        }

        /// <summary>
        /// Picks the SQL dialect for quoting, column lookup, tree building and previews; the LoadDb
        /// methods overwrite it.
        /// </summary>
        public DataBaseEngine Engine { get; protected set; } = DataBaseEngine.None;

        /// <summary>
        /// The DataGridView font is set here rather than in the designer; the graph type and
        /// analysis combos are filled from enum names so their text can be parsed back with
        /// Enum.Parse or compared with ToString.
        /// </summary>
        public FormDataMiner(DataBaseEngine engine)
        {
            InitializeComponent();
            cbb_GraphType.Items.AddRange(Enum.GetNames(typeof(SeriesChartType)).Cast<string>().ToArray());
            // FindString does a case-insensitive prefix match, so it selects the first name
            // starting with "FastLine", which may be another enum name that shares that prefix.
            cbb_GraphType.SelectedIndex = cbb_GraphType.FindString(SeriesChartType.FastLine.ToString());
            datagrid.Font = new Font("Consolas", 10);

            Engine = engine;

            LoadCmdCache();
            // The editor raises this event to run its SQL, so execution from the editor goes
            // through ExecuteQuery like tree and menu actions.
            sqlQuery.OnSQLQueryExecute += new App.Controls.SQLQueryEditor.SQLQueryExecuteEventHandler(ExecuteQuery);

            cbb_AnaType.Items.AddRange(Enum.GetNames(typeof(AnalysisType)).Cast<string>().ToArray());
            cbb_AnaType.SelectedIndex = cbb_AnaType.FindString(AnalysisType.CircleDist.ToString());
        }

        /// <summary>
        /// Rebuilds the four axis combo boxes from _crrTbl's columns, called after each query;
        /// _crrTbl must be non-null.
        /// </summary>
        void SetupVisualizer()
        {
            List<ColumnInfo> cis = new List<ColumnInfo>();
            foreach (DataColumn col in _crrTbl.Columns)
            {
                cis.Add(new ColumnInfo(col));
            }

            // Previous choices are read before clearing and reselected by prefix; a column missing
            // from the new result gives index -1, which clears the selection.
            string prev_XAxis = cbb_XAxis.Text;
            string prev_YAxis = cbb_YAxis.Text;
            cbb_XAxis.Items.Clear();
            cbb_YAxis.Items.Clear();
            cbb_XAxis.Items.AddRange(cis.ToArray());
            cbb_YAxis.Items.AddRange(cis.ToArray());
            cbb_XAxis.SelectedIndex = cbb_XAxis.FindString(prev_XAxis);
            cbb_YAxis.SelectedIndex = cbb_YAxis.FindString(prev_YAxis);


            string AnaX = cbb_AnaX.Text;
            string AnaY = cbb_AnaY.Text;
            cbb_AnaX.Items.Clear();
            cbb_AnaY.Items.Clear();
            cbb_AnaX.Items.AddRange(cis.ToArray());
            cbb_AnaY.Items.AddRange(cis.ToArray());
            cbb_AnaX.SelectedIndex = cbb_AnaX.FindString(AnaX);
            cbb_AnaY.SelectedIndex = cbb_AnaY.FindString(AnaY);
        }

        /// <summary>
        /// Sets the label format of a chart axis from the column type; for any other type, such as
        /// string or decimal, the axis keeps the format set by an earlier call.
        /// </summary>
        void FormatAxis(System.Windows.Forms.DataVisualization.Charting.Axis axis, Type type)
        {
            if (type == typeof(DateTime))
            {
                axis.LabelStyle.Format = "yyyy/MM/dd hh:mm:ss.fff";
            }
            else if (type == typeof(float) || type == typeof(double))
            {
                axis.LabelStyle.Format = "{0:0.000}";
            }
            else if (type == typeof(int) || type == typeof(uint)
                || type == typeof(short) || type == typeof(ushort)
                || type == typeof(long) || type == typeof(ulong))
            {
                // The trailing comma in "0," divides by 1000 before rounding, so 12345 is shown as
                // 12k.
                axis.LabelStyle.Format = "{0:0,}k";
            }
        }

        public enum AnalysisType
        {
            CircleDist,
        }

        /// <summary>
        /// Draws the chosen X/Y columns as black points on the GraphView and overlays two circles
        /// centred on the mean; any error, including "No Data", is only logged.
        /// </summary>
        void AnaPlot()
        {
            try
            {
                // Both the data series and the drawn entities are removed first, so each analysis
                // replaces the previous one.
                gv.Clear();
                gv.ClearEntities();

                if (_crrTbl == null) throw new Exception("No Data");

                cbb_AnaX.SelectedIndex = cbb_XAxis.FindString(cbb_AnaX.Text);
                cbb_AnaY.SelectedIndex = cbb_YAxis.FindString(cbb_AnaY.Text);

                // If no column resolves, the as-casts give null and the later ColumnName access
                // throws, which the catch logs.
                ColumnInfo x = cbb_AnaX.SelectedItem as ColumnInfo;
                ColumnInfo y = cbb_AnaY.SelectedItem as ColumnInfo;

                if (cbb_AnaType.Text == AnalysisType.CircleDist.ToString())
                {
                    List<double> xList = new List<double>();
                    List<double> yList = new List<double>();
                    // The series is added to an emptied graph, so gv[0] below is this series.
                    gv.Series.Add(new MitaBex.Controls.Graph.Series("Data", Color.Black, 1, 2, MitaBex.Controls.Graph.Symbol.Point));
                    MitaBex.Controls.Graph.Series gs = gv[0];
                    gs.ShowLine = false;
                    foreach (DataRow row in _crrTbl.Rows)
                    {
                        // Values go through ToString and double.Parse, so a NULL cell, which gives
                        // an empty string, or any non-numeric text throws FormatException and
                        // stops the analysis after the points read so far.
                        double vx = double.Parse(row[x.ColumnName].ToString());
                        double vy = double.Parse(row[y.ColumnName].ToString());
                        xList.Add(vx);
                        yList.Add(vy);
                        gs.Add(vx, vy);
                    }
                    MitaBex.Statistics.Stats Sx = MitaBex.Statistics.Stats.Compute(xList.ToArray());
                    MitaBex.Statistics.Stats Sy = MitaBex.Statistics.Stats.Compute(yList.ToArray());
                    Logger.Log("Analyse X=" + x.ColumnName
                                    + ", Y=" + y.ColumnName);
                    Logger.Log("Count  = " + xList.Count.ToString());
                    Logger.Log("Mean  = (" + Sx.Mean.ToString("F3")
                                     + "," + Sy.Mean.ToString("F3") + ")");
                    Logger.Log("Stdev = (" + Sx.StdDevP.ToString("F3")
                                     + "," + Sy.StdDevP.ToString("F3") + ")");
                    // Radius is three times the larger of the two StdDevP values; for example 0.5
                    // on X and 0.2 on Y gives r = 1.5, and the second circle has radius r/100 =
                    // 0.015.
                    double r = System.Math.Max(Sx.StdDevP, Sy.StdDevP) * 3;
                    Logger.Log("Radius (3*sigma) = " + r.ToString("F3"));
                    gv.Add(new GraphView.CircleEntity()
                    {
                        Center = new PointF((float)Sx.Mean, (float)Sy.Mean),
                        Radius = (float)r,
                        LineColor = Color.Green,
                        LineWidth = 2,
                    });
                    gv.Add(new GraphView.CircleEntity()
                    {
                        Center = new PointF((float)Sx.Mean, (float)Sy.Mean),
                        Radius = (float)(r / 100.0),
                        LineColor = Color.Magenta,
                        LineWidth = 2,
                    });
                    // Rescales the axes so both the points and the circles are shown.
                    gv.AutoScaleAxes();
                }

            }
            catch (Exception razz)
            {
                Logger.Error(razz.Message);
            }
        }

        /// <summary>
        /// Runs the SQL, shows the result in the grid and refreshes the axis combos; statements
        /// that return no rows still replace the grid with an empty table.
        /// </summary>
        void ExecuteQuery(string query)
        {
            try
            {
                DataTable table = RunQuery(query);
                _crrTbl = table;
                datagrid.DataSource = table;
                SetupVisualizer();

                // Columns are generated when DataSource is set, so their ValueType is known here;
                // DateTime cells get a 24-hour format with milliseconds.
                foreach (DataGridViewColumn column in datagrid.Columns)
                {
                    if (column.ValueType == typeof(DateTime))
                    {
                        column.DefaultCellStyle.Format = "yyyy-MM-dd HH:mm:ss.fff";
                    }
                }

                // Upper-casing makes the DDL check case-insensitive; a match anywhere in the text,
                // comments included, rebuilds the tree.
                string cmd = query.ToUpper();
                if (cmd.Contains("CREATE TABLE") || cmd.Contains("CREATE VIEW")
                    || cmd.Contains("CREATE DATABASE") || cmd.Contains("DROP TABLE")
                    || cmd.Contains("DROP VIEW") || cmd.Contains("DROP DATABASE"))
                {
                    UpdateTreeView();
                }
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        /// <summary>
        /// Only the exception message is logged, not the stack trace.
        /// </summary>
        void Err(Exception ex)
        {
            Logger.Error(ex.Message);
        }

        void Log(string msg)
        {
            Logger.Log(msg);
        }

        void Warn(string msg)
        {
            Logger.Warn(msg);
        }

        void Dbg(string msg)
        {
            Logger.Debug(msg);
        }

        void Info(string msg)
        {
            Logger.Info(msg);
        }

        /// <summary>
        /// Quotes an identifier for the current engine, doubling the closing quote character;
        /// SQLite turns my"tbl into "my""tbl", SQL Server turns a]b into [a]]b]. Null is treated as
        /// "".
        /// </summary>
        string QuoteName(string name)
        {
            string n = name ?? "";
            if (Engine == DataBaseEngine.SQLite) return "\"" + n.Replace("\"", "\"\"") + "\"";
            return "[" + n.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Sets the SQL on the shared SelectCommand and fills a new DataTable; before a LoadDb call
        /// SelectCommand is null and this throws, leaving callers to log it.
        /// </summary>
        DataTable RunQuery(string query)
        {
            Dbg("Executing query: " + query + " ...");
            m_dataAdapter.SelectCommand.CommandText = query;
            DataTable dt = new DataTable();
            m_dataAdapter.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Asks for an .mdf file and opens a SqlClient connection to the local SQLEXPRESS instance
        /// with AttachDbFilename set to the chosen path; an empty path means the dialog was
        /// cancelled.
        /// </summary>
        public void SqlExpress_AttachMdfFile()
        {
            try
            {
                string path = MitaBex.DialogUtils.ShowOpenFileDialog("Open SQLExpressDB",
                                "MDF File|*.mdf");
                if (path == "") return;
                FileInfo fi = new FileInfo(path);
                System.Data.SqlClient.SqlConnection m_SqlConn = new System.Data.SqlClient.SqlConnection(@"Data Source=.\SQLEXPRESS;
                                             AttachDbFilename='" + path + @"';
                                             Integrated Security=True; 
                                             Connection Timeout=3;
                                             User Instance=False;");
                m_SqlConn.Open();
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        /// <summary>
        /// Asks for a SQLite file, connects, installs a bound command on the shared adapter and
        /// rebuilds the tree; failures are logged and leave the earlier connection objects as they
        /// were.
        /// </summary>
        public void Sqlite_LoadDb()
        {
            try
            {
                string path = MitaBex.DialogUtils.ShowOpenFileDialog("Open SQLiteDB",
                                "SQLiteDB File|*.db");
                if (path == "") return;
                // The engine is switched only once a file is chosen, so a cancelled dialog keeps
                // the current connection's engine.
                Engine = DataBaseEngine.SQLite;
                Logger.Log("Connecting to SQLite database file @" + path + "...");
                m_con = new System.Data.SQLite.SQLiteConnection(@"URI=file:" + path);
                m_con.Open();
                m_cmd = new System.Data.SQLite.SQLiteCommand(m_con as System.Data.SQLite.SQLiteConnection);
                m_dataAdapter.SelectCommand = m_cmd;
                Logger.Log("OK");
                UpdateTreeView();
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        /// <summary>
        /// Connects to the local .\SQLEXPRESS instance with Windows integrated security and a
        /// 3-second connect timeout. Engine is set before connecting, so it is SQLExpress even if
        /// Open fails.
        /// </summary>
        public void SqlExpress_LoadDb()
        {
            try
            {
                Engine = DataBaseEngine.SQLExpress;
                Logger.Log("Connecting to SQL server...");
                m_con = new System.Data.SqlClient.SqlConnection(@"Data Source=.\SQLEXPRESS;
                                             Integrated Security=True; 
                                             Connection Timeout=3;
                                             User Instance=False;");
                m_con.Open();
                m_cmd = new System.Data.SqlClient.SqlCommand("", m_con as System.Data.SqlClient.SqlConnection);
                m_dataAdapter.SelectCommand = m_cmd;
                Logger.Log("OK");
                UpdateTreeView();
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        List<string> Sqlite_GetColNames(string tblname)
        {
            List<string> list = new List<string>();
            try
            {
                DataTable table = RunQuery("pragma table_info (" + QuoteName(tblname) + ")");
                foreach (DataRow row in table.Rows)
                {
                    string s = string.Format("{0}[{1}]", (row["name"]) as string, row["type"]);
                    list.Add(s);
                }
            }
            catch (Exception ex)
            {
                Err(ex);
            }

            return list;
        }

        List<string> SqlExpress_GetColNames(string dbname, string tblname)
        {
            List<string> list = new List<string>();
            try
            {
                // A non-empty dbname adds a database prefix to INFORMATION_SCHEMA.COLUMNS; an
                // empty one reads the current database. The table name goes in a string literal
                // with single quotes doubled, so O'Brien becomes 'O''Brien'.
                DataTable table = RunQuery("select * from " + (dbname == "" ? "" : QuoteName(dbname) + ".") + "INFORMATION_SCHEMA.COLUMNS where TABLE_NAME='" + (tblname ?? "").Replace("'", "''") + "';");
                foreach (DataRow row in table.Rows)
                {
                    string s = string.Format("{0}[{1}]", row["COLUMN_NAME"], row["DATA_TYPE"]);
                    list.Add(s);
                }
            }
            catch (Exception ex)
            {
                Err(ex);
            }

            return list;
        }

        /// <summary>
        /// Chooses the column lookup by Engine; with no engine selected the list is empty.
        /// </summary>
        List<string> GetColNames(string dbname, string tblname)
        {
            if (Engine == DataBaseEngine.SQLExpress) return SqlExpress_GetColNames(dbname, tblname);
            else if (Engine == DataBaseEngine.SQLite) return Sqlite_GetColNames(tblname);
            else return new List<string>();
        }

        /// <summary>
        /// Lists sqlite_master entries as root nodes, using image 0 for tables and 1 for views;
        /// other entry types such as indexes and triggers reach the default case and are skipped.
        /// </summary>
        void Sqlite_UpdateTreeView()
        {
            DataTable table = RunQuery("SELECT name,type FROM [sqlite_master]");
            treeDBStructure.Nodes.Clear();
            foreach (DataRow row in table.Rows)
            {
                string tablename = row["name"] as string;
                string type = row["type"] as string;
                switch (type)
                {
                    case "table":
                        treeDBStructure.Nodes.Add(tablename, tablename, 0, 0);
                        break;
                    case "view":
                        treeDBStructure.Nodes.Add(tablename, tablename, 1, 1);
                        break;
                    default:
                        continue;
                }

                DataTable ti = RunQuery("pragma table_info (" + QuoteName(tablename) + ")");

                // Nodes are added with the name as key, so the keyed lookup returns the node just
                // added to attach its type tag.
                TreeNode node = treeDBStructure.Nodes[tablename];
                node.Tag = type;
            }
        }

        /// <summary>
        /// Builds one root node per user database, with its tables and views as children; master,
        /// model, msdb and tempdb are skipped.
        /// </summary>
        void SqlExpress_UpdateTreeView()
        {
            treeDBStructure.Nodes.Clear();
            DataTable table = RunQuery("sp_databases");
            foreach (DataRow row in table.Rows)
            {
                string dbname = row["DATABASE_NAME"] as string;
                if (dbname == "master" || dbname == "model" || dbname == "msdb" || dbname == "tempdb") continue;

                TreeNode db = treeDBStructure.Nodes.Add(dbname, dbname, 3, 3);
                db.Tag = "db";

                // USE switches the shared connection's database so the INFORMATION_SCHEMA query
                // that follows lists this database's tables; the last database listed stays
                // current afterwards.
                RunQuery("use " + QuoteName(dbname));
                DataTable t = RunQuery("select * from INFORMATION_SCHEMA.TABLES;");
                foreach (DataRow r in t.Rows)
                {
                    string schemaname = r["TABLE_SCHEMA"] as string;
                    string tablename = r["TABLE_NAME"] as string;
                    // Only TABLE_TYPE "VIEW" counts as a view; any other type is added as a table.
                    if ((r["TABLE_TYPE"] as string) == "VIEW")
                    {
                        TreeNode node = db.Nodes.Add(tablename, tablename, 1, 1);
                        node.Tag = "view";
                    }
                    else
                    {
                        TreeNode node = db.Nodes.Add(tablename, tablename, 0, 0);
                        node.Tag = "table";
                    }
                }
            }
        }

        /// <summary>
        /// BeginUpdate suspends tree repainting while nodes are rebuilt; EndUpdate sits after the
        /// catch, which swallows every exception, so repainting always resumes. With Engine None
        /// only the log lines are written.
        /// </summary>
        void UpdateTreeView()
        {
            treeDBStructure.BeginUpdate();
            try
            {
                Log("Loading table and view list...");
                if (Engine == DataBaseEngine.SQLite)
                {
                    Sqlite_UpdateTreeView();
                }
                else if (Engine == DataBaseEngine.SQLExpress)
                {
                    SqlExpress_UpdateTreeView();
                }
                Log("OK");
            }
            catch (Exception ex)
            {
                Err(ex);
            }
            treeDBStructure.EndUpdate();
        }

        void LoadCmdCache()
        {
            try
            {
                // A null result from ReadFromFile is replaced by an empty Json, which leaves the
                // combo with no commands.
                Json json = Json.ReadFromFile(SQLCmdCacheFile) ?? new Json();
                SQLCommand[] cmds = json.ToArray<SQLCommand>();
                cbbCommands.Items.Clear();
                cbbCommands.Items.AddRange(cmds);
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        /// <summary>
        /// Reads the cache, lets the user name a new command prefilled with the editor's SQL,
        /// appends it when the name is non-empty, writes the file and reloads the combo.
        /// </summary>
        private void btAdd_Click(object sender, EventArgs e)
        {
            try
            {
                Json json = null;
                try
                {
                    // An unreadable cache is logged and replaced by an empty one, so the write
                    // below overwrites the file with only the new command.
                    json = Json.ReadFromFile(SQLCmdCacheFile) ?? new Json();
                }
                catch (Exception ex)
                {
                    json = new Json();
                    Err(ex);
                }

                SQLCommand c = new SQLCommand();
                c.CommandText = sqlQuery.CommandText;
                if (new MitaBex.Dialogs.FormObjectProperty(c, "Add command").ShowDialog() == DialogResult.OK)
                {
                    if (c.Text != "")
                    {
                        // Uses index Count, one past the existing entries, as the slot for the new
                        // command.
                        json[json.Count].From(c);
                    }
                }
                // The file is written even when the dialog is cancelled, rewriting the entries
                // just read.
                Json.WriteToFile(SQLCmdCacheFile, json);
                LoadCmdCache();
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        private void btLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, SelectedItem is null and the dereference throws, which is
                // logged.
                sqlQuery.CommandText = (cbbCommands.SelectedItem as SQLCommand).CommandText;
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        /// <summary>
        /// Removes the selected command from the combo and rewrites the whole cache from the
        /// remaining items; with no selection RemoveAt(-1) throws before anything is written.
        /// </summary>
        private void btRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Are you sure you want to remove this item?", "Remove confirmation",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    cbbCommands.Items.RemoveAt(cbbCommands.SelectedIndex);
                    var cmds = cbbCommands.Items.Cast<SQLCommand>().ToArray();
                    Json json = new Json();
                    json.FromArray(cmds);
                    Json.WriteToFile(SQLCmdCacheFile, json);
                }
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        private void btGraph_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens a modal visualizer on the table currently bound to the grid.
                Dialogs.Data.FormDataVisualizer f = new Dialogs.Data.FormDataVisualizer(datagrid.DataSource as DataTable);
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        /// <summary>
        /// Previews the selected table or view by loading a 100-row query into the editor and
        /// running it; database nodes and nodes with other tags are ignored.
        /// </summary>
        private void treeDBStructure_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                TreeNode node = treeDBStructure.SelectedNode;
                string tag = node.Tag as string;
                if (Engine == DataBaseEngine.SQLite)
                {
                    if (tag == "view" || tag == "table")
                    {
                        sqlQuery.CommandText = "SELECT * FROM " + QuoteName(node.Text) + " LIMIT 100";
                        ExecuteQuery(sqlQuery.CommandText);
                    }
                }
                else if (Engine == DataBaseEngine.SQLExpress)
                {
                    if (tag == "view" || tag == "table")
                    {
                        // SQL Server preview uses a database.dbo.name path taken from the node's
                        // parent, with TOP 100 instead of LIMIT.
                        sqlQuery.CommandText = "SELECT TOP 100 * FROM " + QuoteName(node.Parent.Text) + ".dbo." + QuoteName(node.Text);
                        ExecuteQuery(sqlQuery.CommandText);
                    }
                }
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        private void treeDBStructure_Click(object sender, EventArgs e)
        {

        }

        private void treeDBStructure_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {

        }

        /// <summary>
        /// On SQL Server, clicking a database node makes it current on the shared connection;
        /// because this goes through ExecuteQuery, the grid is replaced by the empty result of the
        /// USE.
        /// </summary>
        private void treeDBStructure_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                TreeNode node = e.Node;
                string tag = node.Tag as string;
                if (Engine == DataBaseEngine.SQLExpress)
                {
                    if (tag == "db")
                    {
                        ExecuteQuery("USE " + QuoteName(node.Text));
                    }
                }
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        private void queryBuilderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes the current database, the schema "dbo" for SQL Server (empty for SQLite),
                // the table and its "name[type]" column list; an OK result runs the built query.
                Dialogs.Data.FormQueryEditor f = new Dialogs.Data.FormQueryEditor(CrrDbName,
                    Engine == DataBaseEngine.SQLExpress ? "dbo" : "", CrrTblName, GetColNames(CrrDbName, CrrTblName));
                if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    sqlQuery.CommandText = f.QueryText;
                    ExecuteQuery(sqlQuery.CommandText);
                }
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        private void treeDBStructure_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // HitTest finds the node under the cursor for any button, so a right click sets
                // CrrNode before the context menu opens; a press on empty space sets it to null.
                CrrNode = treeDBStructure.HitTest(e.Location).Node;
                // Shows the path as /database/table, for example "/Sales/Orders", or "//Orders"
                // for a SQLite table with no database level.
                status_Addr.Text = "/" + CrrDbName + "/" + CrrTblName;
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        private void sqlQuery_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Drops the view, table or database under CrrNode after confirmation, then rebuilds the
        /// tree; with no node under the cursor CrrNode is null and the exception is logged.
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string tag = CrrNode.Tag as string;
                if (MessageBox.Show("Are you sure you want to remove view'" + CrrNode.Text + "'?", "Remove confirm",
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (tag == "view")
                    {
                        if (Engine == DataBaseEngine.SQLExpress)
                            // DROP VIEW takes no database name, so the view's database is made
                            // current first.
                            ExecuteQuery("USE " + QuoteName(CrrDbName) + "; DROP VIEW dbo." + QuoteName(CrrTblName));
                        else if (Engine == DataBaseEngine.SQLite) ExecuteQuery("DROP VIEW " + QuoteName(CrrTblName));
                    }
                    else if (tag == "table")
                    {
                        // DROP TABLE accepts a three-part name, so no USE is needed first.
                        if (Engine == DataBaseEngine.SQLExpress)
                            ExecuteQuery("DROP TABLE " + QuoteName(CrrDbName) + ".dbo." + QuoteName(CrrTblName));
                        else if (Engine == DataBaseEngine.SQLite)
                            ExecuteQuery("DROP TABLE " + QuoteName(CrrTblName));
                    }
                    else if (tag == "db")
                    {
                        // A database in use by this connection cannot be dropped, so master is
                        // made current first.
                        ExecuteQuery("USE master; DROP DATABASE " + QuoteName(CrrDbName));
                    }
                    UpdateTreeView();
                }
            }
            catch (Exception ex)
            {
                Err(ex);
            }
        }

        /// <summary>
        /// F5 in the editor runs its text directly through ExecuteQuery.
        /// </summary>
        private void sqlQuery_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                ExecuteQuery(sqlQuery.CommandText);
            }
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys typed in child controls too; F5, or Ctrl+Enter
        /// with Control as the only modifier, asks the editor to execute.
        /// </summary>
        private void FormDataMiner_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    case Keys.F5:
                        sqlQuery.Execute();
                        break;

                    case Keys.Enter:
                        if (ModifierKeys == Keys.Control)
                        {
                            sqlQuery.Execute();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Running Y range over every series plotted since the last clear; the ±1e9 starting values
        /// are replaced by the first numeric Y value.
        /// </summary>
        double _chart_MinY = 1000000000;
        double _chart_MaxY = -1000000000;

        /// <summary>
        /// Adds one chart series for the chosen X/Y columns and rescales the Y axis to cover all
        /// series drawn since the last clear.
        /// </summary>
        void Plot()
        {
            try
            {
                if (_crrTbl == null) throw new Exception("No Data");

                // Resolves typed text to a list item so SelectedItem is a ColumnInfo; with no
                // match it is null and the ColumnName access throws, which is logged.
                cbb_XAxis.SelectedIndex = cbb_XAxis.FindString(cbb_XAxis.Text);
                cbb_YAxis.SelectedIndex = cbb_YAxis.FindString(cbb_YAxis.Text);
                // The series name joins the text box and the Y column, for example "run1.Temp".
                System.Windows.Forms.DataVisualization.Charting.Series s = new System.Windows.Forms.DataVisualization.Charting.Series(tb_SeriesName.Text+"."+(cbb_YAxis.SelectedItem as ColumnInfo).ColumnName);
                // Enum.Parse throws for text that is not a SeriesChartType name.
                s.ChartType = (SeriesChartType)Enum.Parse(typeof(SeriesChartType), cbb_GraphType.Text);
                s.BorderWidth = 2;
                ColumnInfo x = cbb_XAxis.SelectedItem as ColumnInfo;
                ColumnInfo y = cbb_YAxis.SelectedItem as ColumnInfo;

                FormatAxis(chart.ChartAreas[0].AxisX, x.Type);
                FormatAxis(chart.ChartAreas[0].AxisY, y.Type);
                foreach (DataRow row in _crrTbl.Rows)
                {
                    object vx = row[x.ColumnName];
                    object vy = row[y.ColumnName];

                    // Numeric Y columns widen the running range. The double, float, int and long
                    // branches unbox to the exact column type, because a boxed value cannot be
                    // cast straight to double unless it already is one; other numbers are
                    // converted.
                    if (y.Type == typeof(double))
                    {
                        _chart_MinY = System.Math.Min(_chart_MinY, (double)vy);
                        _chart_MaxY = System.Math.Max(_chart_MaxY, (double)vy);
                    }
                    else if (y.Type == typeof(float))
                    {
                        _chart_MinY = System.Math.Min(_chart_MinY, (float)vy);
                        _chart_MaxY = System.Math.Max(_chart_MaxY, (float)vy);
                    }
                    else if (y.Type == typeof(int))
                    {
                        _chart_MinY = System.Math.Min(_chart_MinY, (int)vy);
                        _chart_MaxY = System.Math.Max(_chart_MaxY, (int)vy);
                    }
                    else if (y.Type == typeof(long))
                    {
                        _chart_MinY = System.Math.Min(_chart_MinY, (long)vy);
                        _chart_MaxY = System.Math.Max(_chart_MaxY, (long)vy);
                    }
                    else if (y.Type == typeof(decimal) || y.Type.IsPrimitive)
                    {
                        _chart_MinY = System.Math.Min(_chart_MinY, Convert.ToDouble(vy));
                        _chart_MaxY = System.Math.Max(_chart_MaxY, Convert.ToDouble(vy));
                    }

                    // Raw cell values are added, so non-numeric Y columns still plot but do not
                    // widen the Y range.
                    s.Points.AddXY(vx, vy);
                }
                chart.Series.Add(s);
                double deltaY = _chart_MaxY - _chart_MinY;
                if (x.Type != typeof(string)) {
                    // NaN puts the X minimum back on automatic for non-string X columns.
                    chart.ChartAreas[0].AxisX.Minimum = Double.NaN;
                }
                // A flat range gets ±1, so Y values all equal to 5 give an axis of 4 to 6;
                // otherwise 10% padding is added on each side, so 2 to 12 becomes 1 to 13.
                if (deltaY == 0)
                {
                    chart.ChartAreas[0].AxisY.Minimum = _chart_MinY - 1;
                    chart.ChartAreas[0].AxisY.Maximum = _chart_MaxY + 1;
                }
                else
                {
                    chart.ChartAreas[0].AxisY.Minimum = _chart_MinY - 0.1 * deltaY;
                    chart.ChartAreas[0].AxisY.Maximum = _chart_MaxY + 0.1 * deltaY;
                }
                // Applies the new limits to the chart area.
                chart.ChartAreas[0].RecalculateAxesScale();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void bt_Draw_Click(object sender, EventArgs e)
        {
            Plot();
        }

        private void bt_AnaPlot_Click(object sender, EventArgs e)
        {
            AnaPlot();
        }

        /// <summary>
        /// After confirmation, removes every chart series and restores the sentinel Y range so the
        /// next plot starts fresh.
        /// </summary>
        private void bt_Clear_Click(object sender, EventArgs e)
        {
            try
            {
                if (!DialogUtils.AskForConfirmation("Do you want to clear all series?")) return;
                chart.Series.Clear();
                _chart_MinY = 1e9;
                _chart_MaxY = -1e9;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }
    }
}
