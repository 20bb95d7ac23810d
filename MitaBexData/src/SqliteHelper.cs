/*
 * Declares two contracts for building query text: a query builder whose clause methods each return
 * a builder, so calls can be chained, and a condition builder whose methods return condition
 * strings. Condition strings can be nested through And, Or and Not and then passed to Where, and
 * the string-returning helpers produce expression fragments that can be fed to Select.
 */
using System.Collections.Concurrent;

namespace MitaBex.Data
{
    public interface IQueryBuilder
    {
        /// <summary>
        /// Gives callers a condition builder from the query builder itself, so no separate instance
        /// is needed.
        /// </summary>
        IConditionBuilder ConditionBuilder { get; }

        IQueryBuilder New();
        IQueryBuilder Select(params string[] column_list);
        IQueryBuilder SelectDistinct(params string[] column_list);
        IQueryBuilder SelectAll();
        IQueryBuilder Count();
        IQueryBuilder Average(string column_name);
        IQueryBuilder Sum(string column_name);
        IQueryBuilder Min(string column_name);
        IQueryBuilder Max(string column_name);
        IQueryBuilder FromTable(string table_name);
        IQueryBuilder FromQuery(string query);
        IQueryBuilder Where(string cond);
        IQueryBuilder GroupBy(string column_name);
        IQueryBuilder OrderBy(string column_name, bool decending = false);
        /// <summary>
        /// Paging takes its sort column and direction together with the offset and length.
        /// </summary>
        IQueryBuilder Limit(string order_by_column_name, bool descending, int offset, int length);
        IQueryBuilder Clone();

        // Function
        string CountIf(string cond);
        string WeekDayName(string date_column_name);
        string MonthName(string date_column_name);
        string Month(string date_column_name);
        string Day(string date_column_name);
        string Year(string date_column_name);
        string Hour(string date_column_name);
        string Minute(string date_column_name);
        string Alias(string column_name, string alias_name);
    }

    public interface IConditionBuilder
    {
        string Or(params string[] conds);
        string And(params string[] conds);
        /// <summary>
        /// Values are typed as object, so turning them into text is up to the implementation.
        /// </summary>
        string Between(string column_name, object value1, object value2);
        string Like(string column_name, object value);
        string Equal(string column_name, object value);
        string NotEqual(string column_name, object value);
        string LessThan(string column_name, object value);
        string MoreThan(string column_name, object value);
        string LessThanOrEqual(string column_name, object value);
        string MoreThanOrEqual(string column_name, object value);
        /// <summary>
        /// Because of params, this accepts any number of values, including none.
        /// </summary>
        string In(string column_name, params object[] list);
        string Not(string cond);
    }
}
