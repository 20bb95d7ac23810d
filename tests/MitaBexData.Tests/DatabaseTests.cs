/*
 * Checks the SQLite database of the data library end to end. A table is created, rows are inserted
 * and queried, and type and name checks on rows are exercised. CommonQuery counts are checked over
 * a small dated table, and the query builder's SQL text is compared in both the SQLite and SQL
 * Express dialects. NewDb connects to a file in the per-instance temp folder, under a "DB" folder
 * this code never creates. Dispose runs finalizers before deleting that folder.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using MitaBex.Data;
using Xunit;

namespace MitaBexData.Tests
{
    public class DatabaseTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mitabexdata-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Finalizers run first so objects still holding the file are released before the
            // delete. An IOException that remains is ignored.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private SqliteDatabase NewDb()
        {
            var db = new SqliteDatabase(Path.Combine(_dir, "DB", "test.db"));
            Assert.True(db.Connect());
            return db;
        }

        [Fact]
        public void TableCreateInsertQueryRoundTrip()
        {
            var db = NewDb();
            // Every column type appears once. Code is four characters wide, so "AB'C" fills it
            // exactly, and two values contain a single quote to test quoting on insert.
            var t = new Table("Parts", new Column[] {
                new IntColumn("Id", is_primary: true), new BoolColumn("Ok"), new IntColumn("Count"),
                new CharColumn("Code", "", 4), new DatetimeColumn("Date"), new FloatColumn("F"),
                new DoubleColumn("D"), new TextColumn("Note") });
            db.AddTable(t);

            var r = t.NewRow();
            r["Ok"] = true;
            r["Count"] = 7;
            r["Code"] = "AB'C";
            r["Date"] = new DateTime(2024, 3, 4, 5, 6, 7);
            r["F"] = 1.5f;
            r["D"] = 2.25;
            r["Note"] = "it's fine";
            t.InsertRow(r);
            // Columns are set as dynamic members by name. Id is left to the database and reads
            // back 1 and 2, and the unset Ok reads back false.
            dynamic r2 = t.NewRow();
            r2.Count = 8;
            r2.Note = "second";
            t.InsertRow(r2);

            var dt = db.ExecuteQuery("SELECT * FROM [Parts] ORDER BY Id");
            Assert.Equal(2, dt.Rows.Count);
            var row = dt.Rows[0];
            // Convert is used because SQLite hands integers back as Int64 and the CLR type of the
            // other columns depends on the provider.
            Assert.Equal(1L, Convert.ToInt64(row["Id"]));
            Assert.True(Convert.ToBoolean(row["Ok"]));
            Assert.Equal(7L, Convert.ToInt64(row["Count"]));
            Assert.Equal("AB'C", row["Code"]);
            Assert.Equal(new DateTime(2024, 3, 4, 5, 6, 7), Convert.ToDateTime(row["Date"]));
            Assert.Equal(1.5, Convert.ToDouble(row["F"]));
            Assert.Equal(2.25, Convert.ToDouble(row["D"]));
            Assert.Equal("it's fine", row["Note"]);
            Assert.Equal("second", dt.Rows[1]["Note"]);
            Assert.False(Convert.ToBoolean(dt.Rows[1]["Ok"]));

            db.ExecuteNonQuery("DELETE FROM [Parts] WHERE Count = 7");
            // After the delete one row remains, and the scalar is compared as a long.
            Assert.Equal(1L, db.ExecuteScalar(db.QueryBuilder.New().Count().FromTable("Parts")));
            // A query on a missing table yields null rather than throwing.
            Assert.Null(db.ExecuteQuery("SELECT * FROM [Missing]"));
        }

        [Fact]
        public void RowRejectsWrongTypeAndUnknownColumn()
        {
            var t = new Table("T", new Column[] { new IntColumn("N"), new CharColumn("C", "", 2) });
            var r = t.NewRow();
            // An int column rejects a double, a two-character column rejects three characters, and
            // an unknown column name throws. The failed set leaves N at 0.
            Assert.ThrowsAny<Exception>(() => r["N"] = 1.0);
            Assert.ThrowsAny<Exception>(() => r["C"] = "abc");
            Assert.ThrowsAny<Exception>(() => r["X"] = 1);
            Assert.Equal(0, r["N"]);
        }

        [Fact]
        public void CommonQueryCounts()
        {
            var db = NewDb();
            var t = new Table("Results", new Column[] {
                new IntColumn("Id", is_primary: true), new DatetimeColumn("Date"),
                new TextColumn("Result"), new TextColumn("Model"), new DoubleColumn("Value") });
            db.AddTable(t);
            var today = DateTime.Today;
            void Add(DateTime d, string res, string model, double v)
            {
                var r = t.NewRow();
                r["Date"] = d; r["Result"] = res; r["Model"] = model; r["Value"] = v;
                t.InsertRow(r);
            }
            // Five rows are dated today at 10:05, 10:15, 10:25, 11:30 and 11:40, and one OK row
            // for model A is 40 days old.
            Add(today.AddHours(10).AddMinutes(5), "OK", "A", 1.0);
            Add(today.AddHours(10).AddMinutes(15), "OK", "A", 2.0);
            Add(today.AddHours(10).AddMinutes(25), "NG", "B", 3.0);
            Add(today.AddHours(11).AddMinutes(30), "OK", "B", 4.0);
            Add(today.AddHours(11).AddMinutes(40), "NG", "A", 5.0);
            Add(today.AddDays(-40), "OK", "A", 6.0);

            var q = new CommonQuery(t);
            // Count has no date limit, so all six rows count.
            Assert.Equal(6, q.Count());
            // With 0 and 1 the old OK row is left out, leaving today's three OK rows. With -1 and
            // 1 both NG rows of today count.
            Assert.Equal(3, q.CountResult("OK", 0, 1));
            Assert.Equal(2, q.CountResult("NG", -1, 1));
            Assert.Equal(2, q.GetTodayRecordCount(new[] { q.Condition.Equal("Result", "NG") }));
            // Today's five rows always fall in the current month, and the 40-day-old row never
            // does.
            Assert.Equal(5, q.GetThisMonthRecordCount(new string[0]));
            // GetResultsCount has no date limit: three model A rows today plus the old one make 4.
            Assert.Equal(4, q.GetResultsCount(q.Condition.Equal("Model", "A")));
        }

        [Fact]
        public void QueryBuilderSqlInBothDialects()
        {
            // The same builder chain runs for both dialects. CRLF is turned into LF so the
            // expected strings can use "\n".
            string Build(IQueryBuilder qb)
            {
                var c = qb.ConditionBuilder;
                return qb.New().Select("Model", qb.Alias(qb.Hour("Date"), "H")).FromTable("Results")
                    .Where(c.And(c.Equal("Name", "O'Neil"), c.Between("Date", "2024-01-01 00:00", "2024-02-01 00:00")))
                    .Limit("Date", true, 0, 10).ToString().Replace("\r\n", "\n");
            }
            // Both dialects produce the same WHERE clause, with the quote in O'Neil doubled and
            // the dates passed through as literals.
            const string where = "FROM [Results]\nWHERE (([Name] = 'O''Neil') AND ([Date] BETWEEN '2024-01-01 00:00' AND '2024-02-01 00:00'))\n";
            // SQLite formats the hour with STRFTIME and pages with LIMIT, while SQL Express uses
            // FORMAT and OFFSET … FETCH. Limit("Date", true, 0, 10) is expected to give a
            // descending order on Date, offset 0 and 10 rows.
            Assert.Equal("SELECT [Model],\n\tSTRFTIME('%H',[Date]) AS H \n" + where + "ORDER BY [Date]  DESC\nLIMIT 10\n",
                Build(new SqliteDatabase("unused.db").QueryBuilder));
            Assert.Equal("SELECT [Model],\n\tFORMAT([Date],'HH') AS H \n" + where + "ORDER BY [Date] DESC\nOFFSET 0 ROWS\nFETCH NEXT 10 ROWS ONLY\n",
                Build(new SqlExpressDatabase("127.0.0.1", "unused").QueryBuilder));
        }
    }
}
