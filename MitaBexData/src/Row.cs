/*
 * Dynamic row holding one value per column of its Table, keyed by column name and seeded from each
 * column's DefaultValue. Values are read and written through string or enum indexers. Dynamic
 * member access such as row.Price goes through the same indexers. On failure it logs through
 * Logger.Error and returns false, which makes the C# runtime binder throw.
 */
using System;
using System.Dynamic;
using System.Collections.Generic;

namespace MitaBex.Data {
    public class Row : DynamicObject {
        internal Table table;
        /// <summary>
        /// Keys are fixed in the constructor; the setter only replaces values and never adds a key.
        /// </summary>
        internal Dictionary<string, object> values = new Dictionary<string, object>();

        public Row(Table tbl) {
            table = tbl;
            foreach (var x in tbl.Columns) {
                values[x.Name] = x.DefaultValue;
            }
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result) {
            try {
                var n = binder.Name;
                var val = this[n];
                result = val;
                return true;
            }
            catch (Exception ex) {
                Logger.Error(ex.Message);
            }
            result = null;
            return false;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value) {
            try {
                var n = binder.Name;
                this[n] = value;
                return true;
            }
            catch (Exception ex) {
                Logger.Error(ex.Message);
            }
            return false;
        }

        public object this[string column_name] {
            get {
                object val;
                if(values.TryGetValue(column_name, out val)) {
                    return val;
                }
                throw new Exception("Column name [" + column_name + "] does  not exist. Table= [" + table.Name + "]");
            }
            set {
                // ContainsKey is checked first, so the ColumnDict lookup runs only for known
                // names. A value that IsValid rejects throws the same "does not exist" message.
                if (values.ContainsKey(column_name) && table.ColumnDict[column_name].IsValid(value)) {
                    values[column_name] = value;
                    return;
                }
                throw new Exception("Column name [" + column_name + "] does not exist. Table= [" + table.Name + "]");
            }
        }

        /// <summary>
        /// Uses the enum member's name, so it must match the column name exactly, including case.
        /// </summary>
        public object this[Enum column_name] {
            get {
                return this[column_name.ToString()];
            }
            set {
                this[column_name.ToString()] = value;
            }
        }
    }
}
