/*
 * Builds SQL condition fragments as plain strings. Comparison methods wrap a bracketed column and
 * a single-quoted, quote-doubled value in parentheses. And, Or and Not wrap other fragments. No
 * state is kept, so calls nest freely: And(Equal("a", 1), Not(Like("b", "x%"))) gives "(([a] =
 * '1') AND (NOT ([b] LIKE 'x%')))".
 */
using System;
using System.Linq;

namespace MitaBex.Data {
    public class ConditionBuilderBase : IConditionBuilder {
        /// <summary>
        /// A null value becomes an empty string, so Equal(col, null) emits "= ''" rather than IS
        /// NULL; "it's" becomes "it''s".
        /// </summary>
        protected static string Escape(object value) {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// A ']' in the name would end the bracket early, so such names throw ArgumentException; a
        /// null name yields "[]".
        /// </summary>
        private static string Column(string column_name) {
            if (column_name != null && column_name.IndexOf(']') >= 0) {
                throw new ArgumentException("Invalid column name [" + column_name + "]", "column_name");
            }
            return "[" + column_name + "]";
        }

        /// <summary>
        /// With no arguments the result is "()"; with one argument it is just that fragment in
        /// parentheses.
        /// </summary>
        public virtual string And(params string[] conds) {
            return "(" + string.Join(" AND ", conds) + ")";
        }

        public virtual string Or(params string[] conds) {
            return "(" + string.Join(" OR ", conds) + ")";
        }

        /// <summary>
        /// Both bounds are emitted as quoted literals, numbers included, e.g. Between("n", 1, 5)
        /// gives "([n] BETWEEN '1' AND '5')".
        /// </summary>
        public virtual string Between(string column_name, object value1, object value2) {
            return string.Format("({0} BETWEEN '{1}' AND '{2}')", Column(column_name), Escape(value1), Escape(value2));
        }

        public virtual string Like(string column_name, object value) {
            return string.Format("({0} LIKE '{1}')", Column(column_name), Escape(value));
        }
        public virtual string Equal(string column_name, object value) {
            return string.Format("({0} = '{1}')", Column(column_name), Escape(value));
        }
        public virtual string NotEqual(string column_name, object value) {
            return string.Format("({0} <> '{1}')", Column(column_name), Escape(value));
        }

        public virtual string LessThan(string column_name, object value) {
            return string.Format("({0} < '{1}')", Column(column_name), Escape(value));
        }
        public virtual string LessThanOrEqual(string column_name, object value) {
            return string.Format("({0} <= '{1}')", Column(column_name), Escape(value));
        }

        public virtual string MoreThan(string column_name, object value) {
            return string.Format("({0} > '{1}')", Column(column_name), Escape(value));
        }
        public virtual string MoreThanOrEqual(string column_name, object value) {
            return string.Format("({0} >= '{1}')", Column(column_name), Escape(value));
        }

        /// <summary>
        /// Each item is escaped and quoted separately: In("id", 1, 2) gives "([id] IN ('1','2'))",
        /// and an empty list gives "([id] IN ())".
        /// </summary>
        public virtual string In(string column_name, params object[] list) {
            return "(" + Column(column_name) + " IN (" + string.Join(",", from x in list select string.Format("'{0}'", Escape(x))) + "))";
        }
        public virtual string Not(string cond) {
            return "(NOT " + cond + ")";
        }
    }
}
