/*
 * Builds and runs dashboard, count and record queries against one Table. It turns day offsets into
 * date-range conditions on DateColumnName and tallies values of ResultColumnName. Every query is
 * built through DB.QueryBuilder and DB.ConditionBuilder, both reached through DataSource, so
 * DataSource must hold a table with a database (see Valid) before any query method is called. The
 * this-week, this-month and this-year helpers only compute a start offset and delegate to
 * GetRecordsFromDay, GetRecordsFromDayCount or GetRecordsFromDayQuery, which put the date
 * condition in front of the caller's conditions. Methods that build a query catch every exception,
 * log its message and return null, or 0 for counts.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using MitaBex;
using System.Windows.Forms;
using System.Data;

namespace MitaBex.Data
{
    public class CommonQuery
    {
        #region Props
        /// <summary>
        /// Table every query reads from: its Name is used in FromTable and its DB supplies the
        /// builders and executes the queries.
        /// </summary>
        [Category("SOLVATOR")]
        public Table DataSource { get; set; }
        /// <summary>
        /// Column whose values are range-filtered by the day offsets and bucketed by hour, weekday,
        /// day or month in the dashboard queries.
        /// </summary>
        [Category("SOLVATOR")]
        public string DateColumnName { get; set; } = "Date";
        /// <summary>
        /// Column compared with the "OK" and "NG" literals in the dashboard counts and with the
        /// match argument in CountResultSinceReset and CountResult.
        /// </summary>
        [Category("SOLVATOR")]
        public string ResultColumnName { get; set; } = "Result";
        /// <summary>
        /// Null when DataSource is null; Query and Condition below dereference it unchecked, so
        /// they throw NullReferenceException in that case.
        /// </summary>
        public Database DB
        {
            get
            {
                if (DataSource != null)
                    return DataSource.DB;
                else
                    return null;
            }
        }
        public IQueryBuilder Query
        {
            get
            {
                return DB.QueryBuilder;
            }
        }
        public IConditionBuilder Condition
        {
            get
            {
                return DB.ConditionBuilder;
            }
        }
        /// <summary>
        /// Callers can test this before querying; the query methods themselves do not, and rely on
        /// their catch blocks instead.
        /// </summary>
        public bool Valid
        {
            get
            {
                return (DataSource != null) && (DB != null);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// src is stored as given, null included.
        /// </summary>
        public CommonQuery(Table src)
        {
            DataSource = src;
        }
        #endregion

        #region Methods

        #region Dashboard
        /// <summary>
        /// Returns one row per hour bucket between day offsets 0 and 1: Time is the hour of
        /// DateColumnName, OK and NG count the rows whose result column equals each string.
        /// </summary>
        public DataTable GetDashBoardToday()
        {
            try
            {
                IQueryBuilder query;
                query = Query.New()
                    .Select
                    (
                        Query.Alias(Query.Hour(DateColumnName), "Time"),
                        Query.Alias(Query.CountIf(Condition.Equal(ResultColumnName, "OK")), "OK"),
                        Query.Alias(Query.CountIf(Condition.Equal(ResultColumnName, "NG")), "NG")
                    )
                    .FromTable(DataSource.Name)
                    .Where(Condition.Between(DateColumnName, TimeUtils.GetDayStr(0), TimeUtils.GetDayStr(1)))
                    .GroupBy(Query.Hour(DateColumnName));
                return DB.ExecuteQuery(query);
            }
            catch (Exception e)
            {
                // Build or execution errors, including the NullReferenceException raised when
                // DataSource is null, end up here and produce a null result.
                Logger.Error(e.Message);
            }
            return null;
        }
        public DataTable GetDashBoardThisWeek()
        {
            try
            {
                DateTime dateTime = DateTime.Now;
                // DayOfWeek counts Sunday as 0; remapping it to 7 makes the week start on Monday.
                // On a Wednesday (3) the start offset is 1 - 3 = -2, two days back; on a Sunday it
                // becomes 1 - 7 = -6 instead of 1.
                int day = (int)dateTime.DayOfWeek;
                if (day == 0)
                {
                    day = 7;
                }

                IQueryBuilder query;
                query = Query.New()
                    .Select
                    (
                        Query.Alias(Query.WeekDayName(DateColumnName), "Time"),
                        Query.Alias(Query.CountIf(Condition.Equal(ResultColumnName, "OK")), "OK"),
                        Query.Alias(Query.CountIf(Condition.Equal(ResultColumnName, "NG")), "NG")
                    )
                    .FromTable(DataSource.Name)
                    .Where(Condition.Between(DateColumnName, TimeUtils.GetDayStr(1 - day), TimeUtils.GetDayStr(1)))
                    .GroupBy(Query.WeekDayName(DateColumnName));
                return DB.ExecuteQuery(query);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return null;
        }
        /// <summary>
        /// Buckets by day of month from offset 1 - Day: on the 15th that is -14, fourteen days back
        /// to the 1st.
        /// </summary>
        public DataTable GetDashBoardThisMonth()
        {
            try
            {
                IQueryBuilder query;
                query = Query.New()
                    .Select
                    (
                        Query.Alias(Query.Day(DateColumnName), "Time"),
                        Query.Alias(Query.CountIf(Condition.Equal(ResultColumnName, "OK")), "OK"),
                        Query.Alias(Query.CountIf(Condition.Equal(ResultColumnName, "NG")), "NG")
                    )
                    .FromTable(DataSource.Name)
                    .Where(Condition.Between(DateColumnName, TimeUtils.GetDayStr(1 - DateTime.Now.Day), TimeUtils.GetDayStr(1)))
                    .GroupBy(Query.Day(DateColumnName));
                return DB.ExecuteQuery(query);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return null;
        }
        /// <summary>
        /// Buckets by month from offset 1 - DayOfYear: on day 40 of the year that is -39, back to
        /// the year's first day.
        /// </summary>
        public DataTable GetDashBoardThisYear()
        {
            try
            {
                IQueryBuilder query;
                query = Query.New()
                    .Select
                    (
                        Query.Alias(Query.Month(DateColumnName), "Time"),
                        Query.Alias(Query.CountIf(Condition.Equal(ResultColumnName, "OK")), "OK"),
                        Query.Alias(Query.CountIf(Condition.Equal(ResultColumnName, "NG")), "NG")
                    )
                    .FromTable(DataSource.Name)
                    .Where(Condition.Between(DateColumnName, TimeUtils.GetDayStr(1 - DateTime.Now.DayOfYear), TimeUtils.GetDayStr(1)))
                    .GroupBy(Query.Month(DateColumnName));
                return DB.ExecuteQuery(query);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return null;
        }
        #endregion

        #region Count
        /// <summary>
        /// Collects the first column of every returned row as a string; DBNull values become empty
        /// strings. On failure it returns null, not an empty list.
        /// </summary>
        public List<string> GetDistinctValues(string column_name)
        {
            try
            {
                IQueryBuilder query;
                query = Query.New().SelectDistinct(column_name).FromTable(DataSource.Name);
                DataTable dataTable = DB.ExecuteQuery(query);
                List<string> enums = new List<string>();
                foreach (DataRow row in dataTable.Rows)
                {
                    enums.Add(row[0].ToString());
                }
                return enums;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return null;
        }
        /// <summary>
        /// Counts rows inside the date window that also meet every user condition, all joined with
        /// Condition.And. If end is not after start it is forced to start + 1, so (-3, -5) becomes
        /// the one-day window (-3, -2). A null user_conditions throws and yields 0; an empty array
        /// filters by date alone.
        /// </summary>
        public int GetRecordsFromDayCount(int start_day_offset, int end_day_offset, string[] user_conditions)
        {
            try
            {
                if (end_day_offset <= start_day_offset)
                    end_day_offset = start_day_offset + 1;
                // Slot 0 is reserved for the date range, so the user conditions are copied in from
                // index 1.
                string[] whole_conditions = new string[user_conditions.Length + 1];
                whole_conditions[0] = Condition.Between(DateColumnName, TimeUtils.GetDayStr(start_day_offset), TimeUtils.GetDayStr(end_day_offset));
                user_conditions.CopyTo(whole_conditions, 1);

                IQueryBuilder query;
                query = Query.New().Count().FromTable(DataSource.Name).Where(Condition.And(whole_conditions));
                // The scalar is unboxed as long before narrowing; a provider returning another
                // numeric type throws InvalidCastException, which is logged and gives 0.
                return (int)(long)DB.ExecuteScalar(query);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return 0;
        }
        public int GetThisYearRecordCount(string[] user_conditions)
        {
            return GetRecordsFromDayCount(1 - DateTime.Now.DayOfYear, 1, user_conditions);
        }
        public int GetThisMonthRecordCount(string[] user_conditions)
        {
            return GetRecordsFromDayCount(1 - DateTime.Now.Day, 1, user_conditions);
        }
        /// <summary>
        /// Same Monday-start mapping as GetDashBoardThisWeek: Sunday is treated as day 7, giving a
        /// start offset of -6.
        /// </summary>
        public int GetThisWeekRecordCount(string[] user_conditions)
        {
            DateTime dateTime = DateTime.Now;
            int day = (int)dateTime.DayOfWeek;
            if (day == 0)
            {
                day = 7;
            }
            return GetRecordsFromDayCount(1 - day, 1, user_conditions);
        }
        public int GetTodayRecordCount(string[] user_conditions)
        {
            return GetRecordsFromDayCount(0, 1, user_conditions);
        }
        #endregion

        #region Query
        /// <summary>
        /// Same window correction and condition assembly as GetRecordsFromDayCount, but selects
        /// display_columns; null is passed on to Select unchanged.
        /// </summary>
        public DataTable GetRecordsFromDay(int start_day_offset, int end_day_offset, string[] user_conditions, string[] display_columns = null)
        {
            try
            {
                if (end_day_offset <= start_day_offset)
                    end_day_offset = start_day_offset + 1;
                string[] whole_conditions = new string[user_conditions.Length + 1];
                whole_conditions[0] = Condition.Between(DateColumnName, TimeUtils.GetDayStr(start_day_offset), TimeUtils.GetDayStr(end_day_offset));
                user_conditions.CopyTo(whole_conditions, 1);

                IQueryBuilder query;
                query = Query.New().Select(display_columns).FromTable(DataSource.Name).Where(Condition.And(whole_conditions));
                return DB.ExecuteQuery(query);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return null;
        }
        public DataTable GetThisYearRecords(string[] user_conditions, string[] display_columns = null)
        {
            return GetRecordsFromDay(1 - DateTime.Now.DayOfYear, 1, user_conditions, display_columns);
        }
        public DataTable GetThisMonthRecords(string[] user_conditions, string[] display_columns = null)
        {
            return GetRecordsFromDay(1 - DateTime.Now.Day, 1, user_conditions, display_columns);
        }
        /// <summary>
        /// Monday-start week offset computed as in GetThisWeekRecordCount.
        /// </summary>
        public DataTable GetThisWeekRecords(string[] user_conditions, string[] display_columns = null)
        {
            DateTime dateTime = DateTime.Now;
            int day = (int)dateTime.DayOfWeek;
            if (day == 0)
            {
                day = 7;
            }
            return GetRecordsFromDay(1 - day, 1, user_conditions, display_columns);
        }
        public DataTable GetTodayRecords(string[] user_conditions, string[] display_columns = null)
        {
            return GetRecordsFromDay(0, 1, user_conditions, display_columns);
        }



        /// <summary>
        /// Builds the same query as GetRecordsFromDay without executing it, so callers can run or
        /// extend it themselves; returns null if building fails.
        /// </summary>
        public IQueryBuilder GetRecordsFromDayQuery(int start_day_offset, int end_day_offset, string[] user_conditions, string[] display_columns = null)
        {
            try
            {
                if (end_day_offset <= start_day_offset)
                    end_day_offset = start_day_offset + 1;
                string[] whole_conditions = new string[user_conditions.Length + 1];
                whole_conditions[0] = Condition.Between(DateColumnName, TimeUtils.GetDayStr(start_day_offset), TimeUtils.GetDayStr(end_day_offset));
                user_conditions.CopyTo(whole_conditions, 1);

                IQueryBuilder query;
                query = Query.New().Select(display_columns).FromTable(DataSource.Name).Where(Condition.And(whole_conditions));
                return query;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return null;
        }
        public IQueryBuilder GetThisYearRecordsQuery(string[] user_conditions, string[] display_columns = null)
        {
            return GetRecordsFromDayQuery(1 - DateTime.Now.DayOfYear, 1, user_conditions, display_columns);
        }
        public IQueryBuilder GetThisMonthRecordsQuery(string[] user_conditions, string[] display_columns = null)
        {
            return GetRecordsFromDayQuery(1 - DateTime.Now.Day, 1, user_conditions, display_columns);
        }
        /// <summary>
        /// Monday-start week offset computed as in GetThisWeekRecordCount.
        /// </summary>
        public IQueryBuilder GetThisWeekRecordsQuery(string[] user_conditions, string[] display_columns = null)
        {
            DateTime dateTime = DateTime.Now;
            int day = (int)dateTime.DayOfWeek;
            if (day == 0)
            {
                day = 7;
            }
            return GetRecordsFromDayQuery(1 - day, 1, user_conditions, display_columns);
        }
        public IQueryBuilder GetTodayRecordsQuery(string[] user_conditions, string[] display_columns = null)
        {
            return GetRecordsFromDayQuery(0, 1, user_conditions, display_columns);
        }
        /// <summary>
        /// Conditions is a raw string passed to Where unchanged; a blank or whitespace-only string
        /// skips Where and counts the whole table, and null throws and gives 0.
        /// </summary>
        public int GetResultsCount(string conditions)
        {
            try
            {
                IQueryBuilder query;
                query = Query.New().Count().FromTable(DataSource.Name);
                if(conditions.Trim() != "")
                {
                    query.Where(conditions);
                }
                return (int)(long)DB.ExecuteScalar(query);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return 0;
        }
        /// <summary>
        /// Same builder as GetResults, returned unexecuted.
        /// </summary>
        public IQueryBuilder GetResultsQuery(string conditions, string[] display_columns = null)
        {
            try
            {
                IQueryBuilder query;
                query = Query.New().Select(display_columns).FromTable(DataSource.Name);
                if (conditions.Trim() != "")
                {
                    query.Where(conditions);
                }
                return query;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return null;
        }
        /// <summary>
        /// Blank conditions return every row of the selected columns; null conditions throw and
        /// give null.
        /// </summary>
        public DataTable GetResults(string conditions, string[] display_columns = null)
        {
            try
            {
                IQueryBuilder query;
                query = Query.New().Select(display_columns).FromTable(DataSource.Name);
                if (conditions.Trim() != "")
                {
                    query.Where(conditions);
                }
                return DB.ExecuteQuery(query);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return null;
        }
        /// <summary>
        /// Unlike the overload below, filters with all conditions joined by Condition.And before
        /// Limit caps the result at count rows, with DateColumnName given to Limit.
        /// </summary>
        public DataTable GetLastRecords(int count, string[] conditions, string[] display_columns)
        {
            try
            {
                IQueryBuilder query;
                query = Query.New()
                    .Select(display_columns)
                    .FromTable(DataSource.Name)
                    .Where(Condition.And(conditions))
                    .Limit(DateColumnName, true, 0, count);
                return DB.ExecuteQuery(query);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return null;
        }
        /// <summary>
        /// Caps the result at count rows through Limit on DateColumnName, without any filter.
        /// </summary>
        public DataTable GetLastRecords(int count, string[] display_columns)
        {
            try
            {
                IQueryBuilder query;
                query = Query.New()
                    .Select(display_columns)
                    .FromTable(DataSource.Name)
                    .Limit(DateColumnName, true, 0, count);
                return DB.ExecuteQuery(query);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return null;
        }
        #endregion

        #region Misc
        /// <summary>
        /// Counts rows whose result column equals match inside the window from
        /// GetResetDateTimeStr(0, reset_time) to GetResetDateTimeStr(1, reset_time), so the window
        /// boundary follows reset_time (given as "HH:mm") rather than GetDayStr.
        /// </summary>
        public int CountResultSinceReset(string match = "", string reset_time = "00:00")
        {
            try
            {
                IQueryBuilder query;
                query = Query.New().Count().FromTable(DataSource.Name).Where
                    (Condition.And
                        (Condition.Between(DateColumnName, TimeUtils.GetResetDateTimeStr(0, reset_time), TimeUtils.GetResetDateTimeStr(1, reset_time)),
                        Condition.Equal(ResultColumnName, match))
                    );
                return (int)(long)DB.ExecuteScalar(query);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return 0;
        }
        /// <summary>
        /// Offsets are used as given, with none of the end-after-start correction that
        /// GetRecordsFromDayCount applies; match must equal the result column exactly.
        /// </summary>
        public int CountResult(string match, int start_day_offset, int end_day_offset)
        {
            try
            {
                IQueryBuilder query;
                query = Query.New().Count().FromTable(DataSource.Name).Where
                    (Condition.And
                        (Condition.Between(DateColumnName, TimeUtils.GetDayStr(start_day_offset), TimeUtils.GetDayStr(end_day_offset)), 
                        Condition.Equal(ResultColumnName, match))
                    );
                return (int)(long)DB.ExecuteScalar(query);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return 0;
        }
        /// <summary>
        /// Counts every row of the table with no condition; returns 0 on failure.
        /// </summary>
        public int Count()
        {
            try
            {
                IQueryBuilder query;
                query = Query.New().Count().FromTable(DataSource.Name);
                return (int)(long)DB.ExecuteScalar(query);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return 0;
        }
        #endregion

        #endregion
    }
}
