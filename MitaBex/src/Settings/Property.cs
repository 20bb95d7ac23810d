/*
 * Describes one setting: its value, its default, the texts a property grid shows and the
 * serializer that stores it. The abstract Property lets callers treat settings of any type alike,
 * while Property_<T> holds the typed value. Assigning Value writes the new value through the
 * serializer at once, in a Begin, Write, End sequence. Serialize and Deserialize leave that
 * sequence to the caller. The display texts move as Json through GetMetaData and SetMetaData, so
 * they can be saved to a language file and loaded back.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace MitaBex.Settings
{
    public abstract class Property :IJsonSerializable
    {
        public string Category { get; internal set; } = "GENERAL";
        public string Name { get; internal set; } = "";
        public string DisplayName { get; set; } ="";
        public string Description { get; set; } = "";
        public bool Browsable { get; internal set; } = true;
        public bool ReadOnly { get; internal set; } = false;
        public Type EditorType { get; set; } = null;
        public WriteProtectionType WriteProtectionType { get; protected set; } = WriteProtectionType.None;
        public ISerializer Serializer { get; internal set; } = null;
        /// <summary>False keeps the property out of its serializer: it is never read or stored.</summary>
        public bool Serializable { get; internal set; } = true;
        /// <summary>The value may be changed while the owner runs.</summary>
        public bool Hot { get; internal set; } = false;
        public abstract Type Type { get; }
        public abstract object Value { get; set; }
        public abstract object DefaultValue { get; internal set; }
        /// <summary>
        /// Casts the boxed value, so a wrong T throws InvalidCastException.
        /// </summary>
        public T Get<T>() => (T)Value;

        protected Property()
        {
        }

        public abstract void SetDefault();
        public abstract void Serialize();
        public abstract void Deserialize();



        public Json GetMetaData()
        {
            // The keys match those SetMetaData reads, so a saved node loads back as the same texts
            // and flags.
            return new Json()
            {
                ["DisplayName"] = DisplayName,
                ["Description"] = Description,
                ["ReadOnly"] = ReadOnly,
                ["Browsable"] = Browsable,
                ["Category"] = Category
            };
        }
        public void SetMetaData(Json node)
        {
            // A missing DisplayName falls back to the setting's name, and a missing Category falls
            // back to Solvator.
            DisplayName     = node["DisplayName"].GetString(Name);
            Description     = node["Description"].GetString("");
            ReadOnly        = node["ReadOnly"].GetBool(false);
            Browsable       = node["Browsable"].GetBool(true);
            Category        = node["Category"].GetString("Solvator");
        }

        public void SetSerializer(ISerializer serializer)
        {
            // A setting that is not serializable keeps no serializer. Serialize, Deserialize and
            // the write on each Value set then do nothing.
            Serializer = Serializable ? serializer : null;
        }

        public abstract void Write(Json node);
        public abstract void Read(Json node);
    }
    
    public class Property_<T> : Property
    {
        public override Type Type => typeof(T);

        private T m_value;
        public override object Value
        {
            get => m_value;
            set
            {
                if (m_value == null || value == null)
                    SetDefault();

                // Assigning an equal value returns here, so nothing is logged or written.
                if (m_value.Equals(value)) return;
                m_value = (T)value;
                Logger.Debug(string.Format("ValueChanged: [{0}] = {1}", Name, m_value));

                // Each change is stored at once. With JsonSerializer, EndSerialize saves the whole
                // file on every change.
                Serializer?.BeginSerialize();
                Serializer?.Write<T>(this);
                Serializer?.EndSerialize();
            }
        }

        private T m_default_value;
        public override object DefaultValue
        {
            get => m_default_value;
            internal set => m_default_value = (T)value;
        }

        /// <summary>
        /// Sets the value without the write-back that the Value setter does. Serializers use it
        /// while loading, so a read is not written straight back. A null value resets the setting
        /// to its default.
        /// </summary>
        internal void SetValue(object value)
        {
            if (value == null)
            {
                SetDefault();
                return;
            }

            m_value = (T)value;
        }



        public override void Read(Json node)
        {
            // Goes through the Value setter, so a value that differs is also written back through
            // the serializer.
            Value = JsonUtils.Read<T>(node, BindingFlags.Public | BindingFlags.Instance);
        }
        public override void Write(Json node)
        {
            JsonUtils.Write(node, Value, BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>
        /// Main constructor; every other overload chains to it. Empty texts fall back: the
        /// description to the type name and the category to Solvator. The display name takes Name,
        /// which is still empty here; SettingObject fills it from the declaring C# property.
        /// </summary>
        public Property_(T default_value, Type editor_type, WriteProtectionType write_protect = WriteProtectionType.None
            , string disp_name = "", string desc = "", string category = ""
            , bool browsable = true, bool read_only = false)
        {
            EditorType = editor_type;
            DefaultValue = default_value;
            // The default is stored before SetDefault, so the current value starts as that
            // default.
            SetDefault();
            WriteProtectionType = write_protect;
            DisplayName = disp_name.Trim() == "" ? Name : disp_name;
            Description = desc.Trim() == "" ? typeof(T).Name : desc;
            Browsable = browsable;
            ReadOnly = read_only;
            Category = category.Trim() == "" ? "Solvator" : category;
        }
        public Property_(T default_value, WriteProtectionType write_protect = WriteProtectionType.None
            , string disp_name = "", string desc = "", string category = ""
            , bool browsable = true, bool read_only = false)
            : this(default_value, null, write_protect, disp_name, desc, category, browsable, read_only)
        {
        }
        public Property_(T default_value, string category, Type editor_type, WriteProtectionType write_protect, bool browsable = true, bool read_only = false)
            : this(default_value, editor_type, write_protect, "", "", category, browsable, read_only)
        {
        }
        public Property_(T default_value, string category, WriteProtectionType write_protect, bool browsable = true, bool read_only = false)
            : this(default_value, null, write_protect, "", "", category, browsable, read_only)
        {
        }
        public Property_(T default_value, string category, bool browsable = true, bool read_only = false)
            : this(default_value, WriteProtectionType.None, "", "", category, browsable, read_only)
        {
        }
        public Property_(T default_value, string category, Type editor_type, bool browsable = true, bool read_only = false)
            : this(default_value, editor_type, WriteProtectionType.None, "", "", category, browsable, read_only)
        {
        }
        /// <summary>Called with named arguments: writeProtection:, group: (the category).</summary>
        public Property_(T default_value, Type editor_type = null, string group = "", WriteProtectionType writeProtection = WriteProtectionType.None)
            : this(default_value, editor_type, writeProtection, "", "", group)
        {
        }
        /// <summary>Called with named arguments desc:, categ: (the category), hot:, serializable:.</summary>
        public Property_(T default_value, WriteProtectionType write_protect, string desc, string categ, bool hot, bool serializable)
            : this(default_value, (Type)null, write_protect, desc, categ, hot, serializable)
        {
        }
        /// <summary>
        /// Hot and Serializable are set only after the chained constructor. SetSerializer reads
        /// Serializable when it is called, so the flag counts as long as it is set before a
        /// serializer is attached.
        /// </summary>
        public Property_(T default_value, Type editor_type, WriteProtectionType write_protect, string desc, string categ, bool hot, bool serializable)
            : this(default_value, editor_type, write_protect, "", desc, categ)
        {
            Hot = hot;
            Serializable = serializable;
        }
        /// <summary>The named settings (BoolProperty and the others) give their name first.</summary>
        public Property_(string name, Type editor_type, T default_value, string disp_name, string desc, string category, bool browsable, bool read_only)
            : this(default_value, editor_type, WriteProtectionType.None, disp_name, desc, category, browsable, read_only)
        {
            // The given name is stored here; a SettingObject constructor later overwrites it with
            // the C# property name.
            Name = name;
        }
        

        /// <summary>
        /// Returns the held value directly, without the cast that Get&lt;T&gt; does.
        /// </summary>
        public static implicit operator T(Property_<T> p) => p.m_value;

        public override string ToString() => m_value.ToString();

        public override void SetDefault()
        {
            // Value types take the default by plain assignment. For other types the default object
            // is not assigned: the value is rebuilt by reading back a Json node written from it.
            // When that read gives null, a new instance is made through the parameterless
            // constructor, which T must then have.
            if (typeof(T).IsValueType)
            {
                m_value = m_default_value;                
            }
            else
            {
                Json node = new Json();
                JsonUtils.Write(node, m_default_value, BindingFlags.Public | BindingFlags.Instance);

                m_value = JsonUtils.Read<T>(node, BindingFlags.Public | BindingFlags.Instance);

                if(m_value == null)
                {
                    m_value = (T)Activator.CreateInstance(typeof(T));
                }
            }
        }

        public override void Serialize()
        {
            // Writes without BeginSerialize and EndSerialize. With JsonSerializer nothing reaches
            // the file until the caller ends the sequence.
            Serializer?.Write<T>(this);
        }

        public override void Deserialize()
        {
            Serializer?.Read<T>(this);
            // Any null left after reading, for example when no serializer is set, is replaced by
            // the default.
            if (Value == null) SetDefault();

            Logger.Debug(string.Format("[{0}]: {1}",Name, m_value));
        }
    }
}
