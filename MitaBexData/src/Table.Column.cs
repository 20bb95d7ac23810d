/*
 * Describes typed table columns: each holds a name, a CLR type taken from its default value, a
 * format string and flags for distinct values and primary key. Subclasses check candidate values
 * with IsValid and render them as literal text with ValueString, where text and date values are
 * wrapped in single quotes and numbers and booleans use their own ToString. Every subclass has a
 * string constructor and an Enum constructor that takes the name from the enum member.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MitaBex.Data
{
    #region Column Classes

    #region Column
    /// <summary>
    /// Base for all column kinds; Type and the ValueString casts in subclasses must agree for
    /// values to pass IsValid and render.
    /// </summary>
    public abstract class Column
    {
        public string Name { get; protected set; }
        public Type Type { get; protected set; }
        public object DefaultValue { get; protected set; }
        public string ValueFormat { get; protected set; } = "";

        /// <summary>
        /// Internal setters let other code in this assembly change these flags after construction.
        /// </summary>
        public bool ContainsDistinctValues { get; internal set; } = false;
        public bool IsPrimary { get; internal set; } = false;
        /// <summary>
        /// Type comes from default_value.GetType(), so a null default throws
        /// NullReferenceException, and a default of 0 fixes Type to Int32.
        /// </summary>
        public Column(string name, object default_value, string value_format = "", bool contains_distinct_values = false, bool is_primary = false)
        {
            Name = name;
            ContainsDistinctValues = contains_distinct_values;
            Type = default_value.GetType();
            ValueFormat = value_format;
            DefaultValue = default_value;
            IsPrimary = is_primary;
        }
        /// <summary>
        /// Same as above, with Name taken from key.ToString(), the enum member's name.
        /// </summary>
        public Column(Enum key, object default_value, string value_format = "", bool contains_distinct_values = false, bool is_primary = false)
        {
            Name = key.ToString();
            ContainsDistinctValues = contains_distinct_values;
            Type = default_value.GetType();
            ValueFormat = value_format;
            DefaultValue = default_value;
            IsPrimary = is_primary;
        }
        /// <summary>
        /// Requires exact type equality, not assignability: a boxed int offered to an Int64 column
        /// fails. A null obj throws NullReferenceException. A mismatch is logged and returns false.
        /// </summary>
        public virtual bool IsValid(object obj)
        {
            if (obj.GetType() == Type)
                return true;
            Logger.Error($"Invalid object type [{obj.GetType()}], required [{Type}]");
            return false;
        }
        /// <summary>
        /// Implementations cast value to their own type, so a differently boxed value throws
        /// InvalidCastException.
        /// </summary>
        public abstract string ValueString(object value);
    }
    #endregion

    #region BoolColumn
    /// <summary>
    /// Bool Column 
    /// </summary>
    public class BoolColumn : Column
    {
        /// <summary>
        /// Bool columns always mark themselves as holding distinct values.
        /// </summary>
        public BoolColumn(string name, bool default_value = false) : base(name, default_value, contains_distinct_values:true)
        {

        }
        public BoolColumn(Enum key, bool default_value = false) : base(key, default_value, contains_distinct_values: true)
        {

        }
        public override string ValueString(object value)
        {
            // Renders as "True" or "False".
            return ((bool)value).ToString();
        }
    }
    #endregion

    #region IntColumn
    /// <summary>
    /// Int Column 
    /// </summary>
    public class IntColumn : Column
    {
        public IntColumn(string name, int default_value = 0, bool contains_distinct_values = false, bool is_primary = false) : base(name, default_value, contains_distinct_values: contains_distinct_values, is_primary: is_primary)
        {

        }
        public IntColumn(Enum key, int default_value = 0, bool contains_distinct_values = false, bool is_primary = false) : base(key, default_value, contains_distinct_values: contains_distinct_values, is_primary: is_primary)
        {

        }
        public override string ValueString(object value)
        {
            // Unboxing needs a boxed int; a boxed long throws.
            return ((int)value).ToString();
        }
    }
    #endregion

    #region CharColumn
    /// <summary>
    /// Char Column
    /// </summary>
    public class CharColumn : Column
    {
        /// <summary>
        /// Upper bound on string length checked by IsValid; defaults to 1.
        /// </summary>
        public int MaxCharCount { get; internal set; } = 1;
        public CharColumn(string name, string default_value = "", int char_count = 1, bool contains_distinct_values = false) : base(name, default_value, contains_distinct_values: contains_distinct_values)
        {
            MaxCharCount = char_count;
        }
        public CharColumn(Enum key, string default_value = "", int char_count = 1, bool contains_distinct_values = false) : base(key, default_value, contains_distinct_values: contains_distinct_values)
        {
            MaxCharCount = char_count;
        }
        public override bool IsValid(object obj)
        {
            // Checks both type and length: with char_count 2, "ab" passes and "abc" is rejected.
            if (obj.GetType() == Type && ((string)obj).Length <= MaxCharCount)
                return true;
            Logger.Error($"Invalid object type [{obj.GetType()}], required [{Type}], Length={MaxCharCount}");
            return false;
        }
        public override string ValueString(object value)
        {
            // Wraps in single quotes and doubles embedded ones, so O'Neil becomes 'O''Neil'.
            return "\'" + value.ToString().Replace("\'", "\'\'") + "\'";
        }
    }
    #endregion

    #region DatetimeColumn
    /// <summary>
    /// Datetime Column
    /// </summary>
    public class DatetimeColumn : Column
    {
        /// <summary>
        /// The format becomes ValueFormat, which ValueString applies.
        /// </summary>
        public DatetimeColumn(string name, DateTime default_value = new DateTime(), string format = "yyyy-MM-dd HH:mm:ss") : base(name, default_value, format)
        {

        }
        public DatetimeColumn(Enum key, DateTime default_value = new DateTime(), string format = "yyyy-MM-dd HH:mm:ss") : base(key, default_value, format)
        {

        }
        public override string ValueString(object value)
        {
            // Formats with ValueFormat and wraps in single quotes; no quote escaping is applied.
            return "\'" + ((DateTime)value).ToString(ValueFormat) + "\'";
        }
    }
    #endregion

    #region FloatColumn
    public class FloatColumn : Column
    {
        public FloatColumn(string name, float default_value = 0, string format = "0.000") : base(name, default_value)
        {
            
        }
        public FloatColumn(Enum key, float default_value = 0, string format = "0.000") : base(key, default_value)
        {

        }
        public override string ValueString(object value)
        {
            // Needs a boxed float; a boxed double throws InvalidCastException.
            return ((float)value).ToString(ValueFormat);
        }
    }
    #endregion

    #region DoubleColumn
    public class DoubleColumn : Column
    {
        public DoubleColumn(string name, double default_value = 0, string format = "0.000000") : base(name, default_value)
        {

        }
        public DoubleColumn(Enum key, double default_value = 0, string format = "0.000000") : base(key, default_value)
        {

        }
        public override string ValueString(object value)
        {
            // Needs a boxed double; a boxed float throws InvalidCastException.
            return ((double)value).ToString(ValueFormat);
        }
    }
    #endregion

    #region TextColumn
    /// <summary>
    /// Text Column
    /// </summary>
    public class TextColumn : Column
    {
        public TextColumn(string name, string default_value = "", bool contains_distinct_values = false) : base(name, default_value, contains_distinct_values: contains_distinct_values)
        {

        }
        public TextColumn(Enum key, string default_value = "", bool contains_distinct_values = false) : base(key, default_value, contains_distinct_values: contains_distinct_values)
        {

        }
        public override string ValueString(object value)
        {
            // A null value renders as '' because ?. yields null and interpolation prints null as
            // empty; embedded quotes are doubled as in CharColumn.
            return $"\'{value?.ToString().Replace("\'", "\'\'")}\'";
        }
    }
    #endregion

    #endregion
}
