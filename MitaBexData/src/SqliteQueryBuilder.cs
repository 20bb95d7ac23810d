/*
 * SQLite version of the query builder, which expresses date parts through STRFTIME. Each helper
 * returns text, so Month gives '03' for March rather than 3.
 */
using System.Linq;

namespace MitaBex.Data
{
    public class SqliteQueryBuilder : QueryBuilderBase
    {
        public override IConditionBuilder ConditionBuilder => new SqliteConditionBuilder();

        public override IQueryBuilder Clone()
        {
            var result = new SqliteQueryBuilder();
            result.Append(ToString());
            return result;
        }

        public override string Day(string date_column_name) => "STRFTIME('%d',[" + date_column_name + "])";
        public override string Month(string date_column_name) => "STRFTIME('%m',[" + date_column_name + "])";
        public override string Year(string date_column_name) =>  "STRFTIME('%Y',[" + date_column_name + "])";
        public override string Hour(string date_column_name) =>  "STRFTIME('%H',[" + date_column_name + "])";
        public override string Minute(string date_column_name) =>  "STRFTIME('%M',[" + date_column_name + "])";

        /// <summary>
        /// The month is cast to an integer for the CASE; ELSE covers 12 and any value outside 1 to
        /// 11, such as NULL.
        /// </summary>
        public override string MonthName(string date_column_name) => @"CASE(CAST(STRFTIME('%m',[" + date_column_name + @"]) AS INTEGER))
WHEN 1 THEN 'Jan'
WHEN 2 THEN 'Feb'
WHEN 3 THEN 'Mar'
WHEN 4 THEN 'Apr'
WHEN 5 THEN 'May'
WHEN 6 THEN 'Jun'
WHEN 7 THEN 'Jul'
WHEN 8 THEN 'Aug'
WHEN 9 THEN 'Sep'
WHEN 10 THEN 'Oct'
WHEN 11 THEN 'Nov'
ELSE 'Dec' END";

        /// <summary>
        /// %w counts Sunday as 0 and Monday as 1, so 0 falls through to ELSE 'Sun'.
        /// </summary>
        public override string WeekDayName(string date_column_name) => @"CASE(CAST(STRFTIME('%w',[" + date_column_name + @"]) AS INTEGER))
WHEN 1 THEN 'Mon'
WHEN 2 THEN 'Tue'
WHEN 3 THEN 'Wed'
WHEN 4 THEN 'Thu'
WHEN 5 THEN 'Fri'
WHEN 6 THEN 'Sat'
ELSE 'Sun' END";
    }
}
