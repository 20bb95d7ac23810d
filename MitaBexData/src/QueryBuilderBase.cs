/*
 * Accumulates SQL text in a private StringBuilder, one line per clause. Each fluent method appends
 * its clause and returns the same instance, and ToString returns everything appended so far.
 * Nothing reorders or checks the clauses, so callers must call them in SQL order: SELECT, FROM,
 * WHERE, GROUP BY, ORDER BY. Derived classes supply the condition builder and the date-part
 * expressions. New gives a fresh instance of the concrete type, for example to build a subquery
 * that is passed to FromQuery.
 */
using System;
using System.Text;
using System.Linq;

namespace MitaBex.Data {
    public abstract class QueryBuilderBase : IQueryBuilder {
        /// <summary>
        /// Never cleared, so reusing an instance appends to the previous query.
        /// </summary>
        StringBuilder _sb = new StringBuilder();

        public abstract IConditionBuilder ConditionBuilder { get; }

        public abstract string WeekDayName(string date_column_name);
        public abstract string MonthName(string date_column_name);
        public abstract string Month(string date_column_name);
        public abstract string Day(string date_column_name);
        public abstract string Year(string date_column_name);
        public abstract string Hour(string date_column_name);
        public abstract string Minute(string date_column_name);

        protected void Append(string str) {
            _sb.AppendLine(str);
        }

        public override string ToString() {
            return _sb.ToString();
        }

        /// <summary>
        /// Returns true when the name has none of the listed characters. Callers use it to decide
        /// whether to bracket: "Name" becomes "[Name]", while "COUNT(*)" or "a AS b" pass through
        /// verbatim as expressions.
        /// </summary>
        protected bool IsValidColumnName(string column_name) {
            return column_name.IndexOfAny(new char[] {' ', ',', '(', ')', '%', '-', '+', '*', '/', '\\', '[', ']', '\'', '"', '=', '>', '<', '|', '&' }) < 0;
        }

        /// <summary>
        /// Throws ArgumentException for any name containing ']', because it would close the bracket
        /// early.
        /// </summary>
        private static string Bracket(string name) {
            if (name != null && name.IndexOf(']') >= 0) {
                throw new ArgumentException("Invalid name [" + name + "]", "name");
            }
            return "[" + name + "]";
        }

        public virtual IQueryBuilder Average(string column_name) {
            Append("SELECT AVG(" + Bracket(column_name) + ")");
            return this;
        }
        public virtual IQueryBuilder Count() {
            Append("SELECT COUNT(*)");
            return this;
        }

        public virtual IQueryBuilder FromTable(string table_name) {
            Append("FROM " + Bracket(table_name));
            return this;
        }

        public virtual IQueryBuilder FromQuery(string query) {
            Append("FROM (" + query + ")");
            return this;
        }

        public virtual IQueryBuilder Min(string column_name) {
            Append("SELECT MIN(" + Bracket(column_name) + ")");
            return this;
        }

        public virtual IQueryBuilder Max(string column_name) {
            Append("SELECT MAX(" + Bracket(column_name) + ")");
            return this;
        }

        public virtual IQueryBuilder OrderBy(string column_name, bool descending = false) {
            // OrderBy("Date", true) gives "ORDER BY [Date] DESC".
            Append("ORDER BY " + (IsValidColumnName(column_name) ? "[" + column_name + "]" : column_name) + (descending ? " DESC" : ""));
            return this;
        }

        public virtual IQueryBuilder GroupBy(string column_name) {
            Append("GROUP BY " + (IsValidColumnName(column_name) ? "[" + column_name + "]" : column_name));
            return this;
        }

        public virtual IQueryBuilder New() {
            // Activator.CreateInstance needs a public parameterless constructor on the derived
            // type, otherwise it throws.
            return (IQueryBuilder) Activator.CreateInstance(this.GetType());
        }

        /// <summary>
        /// Only an explicit null array falls back to SELECT *; a call with no arguments passes an
        /// empty array and yields a bare "SELECT ".
        /// </summary>
        public virtual IQueryBuilder Select(params string[] column_list) {
            if (column_list == null) {
                return this.SelectAll();
            }
            // Columns are joined with a comma, newline and tab: Select("Id", "SUM(x)") gives
            // "SELECT [Id],\n\tSUM(x) ".
            Append("SELECT " + string.Join(",\n\t", from x in column_list select IsValidColumnName(x) ? "[" + x + "]" : x) + " ");
            return this;
        }

        public virtual IQueryBuilder SelectDistinct(params string[] column_list) {
            Append("SELECT DISTINCT " + string.Join(",\n\t", from x in column_list select IsValidColumnName(x) ? "[" + x + "]" : x) + " ");
            return this;
        }

        public virtual IQueryBuilder SelectAll() {
            Append("SELECT * ");
            return this;
        }

        public virtual IQueryBuilder Sum(string column_name) {
            Append("SELECT SUM(" + Bracket(column_name) + ")");
            return this;
        }

        public virtual IQueryBuilder Where(string cond) {
            Append("WHERE " + cond);
            return this;
        }

        public virtual IQueryBuilder Limit(string order_by_colum_name, bool descending, int offset, int length) {
            // Limit("Id", true, 20, 10) gives "ORDER BY [Id]  DESC\nLIMIT 10 OFFSET 20". A length
            // of zero or less drops both LIMIT and OFFSET, and OFFSET appears only when offset is
            // above zero.
            Append("ORDER BY " + Bracket(order_by_colum_name) + " " + (descending ? " DESC" : "") + (length > 0 ? string.Format("\nLIMIT {0}{1}", length, offset > 0 ? string.Format(" OFFSET {0}", offset) : "") : ""));
            return this;
        }

        /// <summary>
        /// Returns an expression instead of appending it, for use inside Select, e.g.
        /// Select(Alias(CountIf(c), "n")).
        /// </summary>
        public virtual string CountIf(string cond) {
            return "SUM(CASE WHEN " + cond + " THEN 1 ELSE 0 END)";
        }

        /// <summary>
        /// Neither part is bracketed, and the result holds a space, so Select passes it through
        /// verbatim.
        /// </summary>
        public string Alias(string column_name, string alias_name) {
            return column_name + " AS " + alias_name;
        }

        public virtual IQueryBuilder Clone() {
            return null;
        }
    }
}
