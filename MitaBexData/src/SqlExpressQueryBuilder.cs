/*
 * SQL Server version of the query builder. Its date helpers wrap a column in FORMAT to return text
 * parts of a date, and Limit appends the ORDER BY and paging clause to the text being built.
 */
using System.Linq;

namespace MitaBex.Data
{
    public class SqlExpressQueryBuilder : QueryBuilderBase
    {
        public override IConditionBuilder ConditionBuilder => new SqlExpressConditionBuilder();

        public override IQueryBuilder Clone()
        {
            var result = new SqlExpressQueryBuilder();
            result.Append(ToString());
            return result;
        }

        /// <summary>
        /// Always appends ORDER BY, and adds paging only when offset &gt;= 0 and length &gt; 0, so
        /// Limit("Id", true, 20, 10) gives ORDER BY [Id] DESC, OFFSET 20 ROWS, FETCH NEXT 10 ROWS
        /// ONLY, while length 0 gives just the ordering.
        /// </summary>
        public override IQueryBuilder Limit(string order_by_column_name, bool descending, int offset, int length)
        {
            Append("ORDER BY " +
                "[" + order_by_column_name + "]" +
                ((descending) ? " DESC" : "") +
                ((offset >= 0 && length > 0) ? string.Format("\nOFFSET {0} ROWS" +
                "\nFETCH NEXT {1} ROWS ONLY", offset, length) : ""));
            return this;
        }

        public override string MonthName(string date_column_name) => "FORMAT([" + date_column_name + "],'MMM')";
        public override string WeekDayName(string date_column_name) => "FORMAT([" + date_column_name + "],'ddd')";

        public override string Year(string date_column_name) => "FORMAT([" + date_column_name + "],'yyyy')";
        public override string Month(string date_column_name) => "FORMAT([" + date_column_name + "],'MM')";
        public override string Day(string date_column_name) => "FORMAT([" + date_column_name + "],'dd')";
        public override string Hour(string date_column_name) => "FORMAT([" + date_column_name + "],'HH')";
        public override string Minute(string date_column_name) => "FORMAT([" + date_column_name + "],'mm')";
    }
}
