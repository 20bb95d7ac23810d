/*
 * Keeps a set of named, typed settings, each persisted through the Registry class under a shared
 * path, and exposes them by key, as dynamic members, to a PropertyGrid, and as Json. AddProperty
 * fixes each setting's type from its default value, loads the stored value with the default as
 * fallback, and registers it. After that, each assignment through Value checks the type and, for
 * bool, int, double and string, writes straight back to Registry. The nested TypeConverter and
 * PropertyDescriptor let a PropertyGrid list browsable settings, edit them through that same
 * setter and raise PropertyChangedEvent after each edit. ToJson and FromJson move values, while
 * GetMetaData and SetMetaData move only the display name, description and flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Reflection;
using System.Windows.Forms.Design;

namespace MitaBex
{
    [TypeConverter(typeof(SettingObject.TypeConverter))]
    public class SettingObject : DynamicObject
    {
        /// <summary>
        /// One setting: its Type is the runtime type of DefaultValue, and Value may only hold an
        /// object of exactly that type.
        /// </summary>
        public class Property : IJsonSerializable
        {
            /// <summary>
            /// Path and Name are the Registry location; AddProperty sets both, copying Path from
            /// the owning SettingObject at that moment.
            /// </summary>
            public string Path { get; internal set; } = "";
            public string Name { get; internal set; } = "";
            public string DisplayName { get; set; } = "";
            public string Description { get; set; } = "";
            public bool IsBrowsable { get; set; } = true;
            public bool IsReadOnly { get; set; } = false;
            /// <summary>
            /// The grid descriptor builds it with Activator.CreateInstance, so it needs a public
            /// parameterless constructor.
            /// </summary>
            public Type EditorType { get; set; }

            private object m_value;
            private object m_default_value;

            public object Value
            {
                get => m_value;
                set
                {
                    // This is an exact match, not assignability: with an int default, assigning
                    // 5.0 (a double) throws. A null value also fails here, since GetType is called
                    // on it.
                    if (Type != value.GetType())
                        throw new Exception(string.Format("Property type mismatched, required [{0}] but got [{1}]", Type, value.GetType()));
                    m_value = value;

                    // Only these four types are persisted; a value of any other type is kept in
                    // memory only.
                    if (Type == typeof(bool))
                    {
                        m_value = (bool)value;
                        Registry.SetValue(Path, Name, (bool)value);
                        return;
                    }

                    if (Type == typeof(int))
                    {
                        m_value = (int)value;
                        Registry.SetValue(Path, Name, (int)value);
                        return;
                    }

                    if (Type == typeof(double))
                    {
                        m_value = (double)value;
                        Registry.SetValue(Path, Name, (double)value);
                        return;
                    }

                    if (Type == typeof(string))
                    {
                        m_value = (string)value;
                        Registry.SetValue(Path, Name, (string)value);
                        return;
                    }
                }
            }

            public object DefaultValue
            {
                get => m_default_value;
                internal set
                {
                    m_default_value = value;
                }
            }

            /// <summary>
            /// Reads from Registry with DefaultValue as the fallback and assigns through Value,
            /// whose setter writes the loaded value back at once. For any other type Value is left
            /// unset (null).
            /// </summary>
            internal void UpdateValue()
            {
                if (Type == typeof(bool))
                {
                    Value = Registry.GetBoolValue(Path, Name, (bool)DefaultValue);
                    return;
                }

                if (Type == typeof(int))
                {
                    Value = Registry.GetIntValue(Path, Name, (int)DefaultValue);
                    return;
                }

                if (Type == typeof(double))
                {
                    Value = Registry.GetDoubleValue(Path, Name, (double)DefaultValue);
                    return;
                }

                if (Type == typeof(string))
                {
                    Value = Registry.GetStringValue(Path, Name, (string)DefaultValue);
                    return;
                }
            }

            public Type Type { get => DefaultValue?.GetType(); }

            /// <summary>
            /// Carries only the presentation fields; Path, Name, EditorType and the value are left
            /// out.
            /// </summary>
            public Json GetMetaData()
            {
                return new Json
                {   
                    ["DisplayName"] = DisplayName,
                    ["Description"] = Description,
                    ["IsReadOnly"] = IsReadOnly,
                    ["IsBrowsable"] = IsBrowsable
                };
            }

            public void Read(Json node)
            {
                // JsonUtils.Read is generic, so reflection closes it over this setting's runtime
                // Type. The result then passes through the Value setter, so it is type-checked and
                // written to Registry.
                MethodInfo generic_method = typeof(JsonUtils).GetMethod("Read", BindingFlags.Static | BindingFlags.Public).MakeGenericMethod(Type);
                Value = generic_method.Invoke(null, new object[] { node, BindingFlags.Instance | BindingFlags.Public });
            }

            public void Write(Json node)
            {
                JsonUtils.Write(node, Value, BindingFlags.Instance | BindingFlags.Public);
            }

            public void SetMetaData(Json node)
            {
                DisplayName = node["DisplayName"];
                Description = node["Description"];
                IsReadOnly = node["IsReadOnly"];
                IsBrowsable = node["IsBrowsable"];
            }

            public override string ToString()
            {
                return Value.ToString();
            }
        }

        public delegate void PropertyChangedEventHandler(object sender, Property e);
        /// <summary>
        /// Raised only from PropertyDescriptor.SetValue, after the new value is stored; assignments
        /// by indexer, dynamic member or FromJson do not raise it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChangedEvent;

        /// <summary>
        /// Attached through the attribute on SettingObject, it makes the object expandable in a
        /// PropertyGrid and supplies one descriptor per browsable setting, in dictionary order.
        /// </summary>
        private class TypeConverter : ExpandableObjectConverter
        {
            // Tells the PropertyGrid how to enumerate properties
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                SettingObject Custom = value as SettingObject;
                List<PropertyDescriptor> prop_list = new List<PropertyDescriptor>();

                foreach (KeyValuePair<string, Property> pair in Custom._properties)
                {
                    // Hidden settings are left out of the grid but stay reachable by key, as
                    // dynamic members and in Json.
                    if (pair.Value.IsBrowsable)
                    {
                        PropertyDescriptor prop = new PropertyDescriptor(pair);
                        prop_list.Add(prop);
                    }
                }

                PropertyDescriptor[] properties = prop_list.ToArray();

                return new PropertyDescriptorCollection(properties);
            }
        }

        /// <summary>
        /// Binds one dictionary entry to the grid. It holds the same Property reference as the
        /// SettingObject, so edits land on that object.
        /// </summary>
        private class PropertyDescriptor : System.ComponentModel.PropertyDescriptor
        {
            KeyValuePair<string, Property> prop;

            public PropertyDescriptor(KeyValuePair<string, Property> prop)
                : base(prop.Key, null)
            {
                this.prop = prop;
            }

            /// <summary>
            /// Every setting appears under this one category.
            /// </summary>
            public override string Category => "General";

            public override string Description => prop.Value.Description; 

            public override string Name => prop.Key;

            public override string DisplayName => prop.Value.DisplayName;

            /// <summary>
            /// The grid shows values it treats as changed in bold; here writable settings always
            /// count as changed and read-only ones never do.
            /// </summary>
            public override bool ShouldSerializeValue(object component)
            {
                return !prop.Value.IsReadOnly;
            }

            public override object GetEditor(Type editorBaseType)
            {
                if (prop.Value.EditorType == null)
                    return base.GetEditor(editorBaseType);

                // A new editor instance is created on each call.
                return Activator.CreateInstance(prop.Value.EditorType);
            }

            /// <summary>
            /// Reset restores the property's declared DefaultValue.
            /// </summary>
            public override void ResetValue(object component)
            {
                prop.Value.Value = prop.Value.DefaultValue;
            }

            public override bool IsReadOnly => prop.Value.IsReadOnly;

            public override Type PropertyType => prop.Value.Type;

            public override bool CanResetValue(object component) => !prop.Value.IsReadOnly;

            public override Type ComponentType => typeof(SettingObject);
            /// <summary>
            /// The Value setter runs first, so a type mismatch throws before the event is raised;
            /// the event fires on the component passed in.
            /// </summary>
            public override void SetValue(object component, object value)
            {
                SettingObject Custom = component as SettingObject;
                prop.Value.Value = value;
                Custom.PropertyChangedEvent?.Invoke(Custom, prop.Value);
            }

            public override object GetValue(object component)
            {
                // Reads by key from the component passed in, and on null falls back to the
                // descriptor's own DefaultValue below. That fallback is the zero of the type, not
                // the setting's declared default.
                return ((SettingObject)component)[prop.Key].Value ?? DefaultValue;
            }

            private object DefaultValue
            {
                get
                {
                    // For example 0 for int or false for bool; for string, a reference type, the
                    // result is null.
                    if (prop.Value.Type.IsValueType)
                    {
                        return Activator.CreateInstance(prop.Value.Type);
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Keyed by setting name and filled by AddProperty.
        /// </summary>
        protected Dictionary<string, Property> _properties = new Dictionary<string, Property>();

        public string Path { get; internal set; } = "";

        public Property this[string key]
        {
            // A missing key throws rather than returning null; Contains can check first.
            get => _properties.TryGetValue(key, out Property found) ? found : throw new Exception("[SettingObject.Error] Property not exist [" + key + "]");
        }

        /// <summary>
        /// new SettingObject() picks this overload and leaves Path empty; the other constructor is
        /// chosen whenever an argument is given.
        /// </summary>
        public SettingObject() { }

        public SettingObject(string registry_path = "")
        {
            Path = registry_path;
        }

        /// <summary>
        /// Lets settings be read as members of a dynamic reference, such as obj.Volume. A missing
        /// key is logged and false is returned, which makes the dynamic call site throw.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            try
            {
                string key = binder.Name;
                Property value = this[key];
                result = value.Value;
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }

            result = null;
            return false;
        }

        /// <summary>
        /// Both a missing key and a type mismatch from the Value setter are logged here instead of
        /// thrown; returning false lets the binder report the failure.
        /// </summary>
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            try
            {
                string key = binder.Name;
                this[key].Value = value;
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }

            return false;
        }

        #region Typed Getter
        /// <summary>
        /// The casts unbox, so the stored type must match exactly: GetInt on a double setting
        /// throws InvalidCastException.
        /// </summary>
        public int GetInt(string key)
        {
            return (int)this[key].Value;
        }

        public double GetDouble(string key)
        {
            return (double)this[key].Value;
        }

        public float GetFloat(string key)
        {
            // No setting can hold a float, since Value and UpdateValue handle only double among
            // fractional types; the stored value is converted to float.
            return Convert.ToSingle(this[key].Value);
        }

        public bool GetBool(string key)
        {
            return (bool)this[key].Value;
        }

        public string GetString(string key)
        {
            // Uses ToString, so any type works: an int setting of 5 gives "5".
            return this[key].Value.ToString();
        }
        #endregion

        #region Json Serialization
        public Json ToJson()
        {
            Json node = new Json();

            foreach (KeyValuePair<string, Property> pair in _properties)
            {
                // Passes the whole Property to JsonUtils.Write, while FromJson reads each node
                // with Property.Read, which parses it as the setting's own type.
                JsonUtils.Write(node[pair.Key], pair.Value, BindingFlags.Instance | BindingFlags.Public);
            }

            return node;
        }

        public void FromJson(Json node)
        {
            // Only registered keys are visited, so extra keys in node are ignored. Each value read
            // passes through the Value setter and is written to Registry.
            foreach (KeyValuePair<string, Property> pair in _properties)
            {
                pair.Value.Read(node[pair.Key]);
            }
        }

        public Json GetMetaData()
        {
            Json node = new Json();

            foreach (KeyValuePair<string, Property> pair in _properties)
            {
                node[pair.Key] = pair.Value.GetMetaData();
            }

            return node;
        }

        public void SetMetaData(Json node)
        {
            // Metadata is applied per registered key; keys in node with no matching setting are
            // ignored.
            foreach (KeyValuePair<string, Property> pair in _properties)
            {
                pair.Value.SetMetaData(node[pair.Key]);
            }
        }
        #endregion

        public bool Contains(string key)
        {
            return _properties.ContainsKey(key);
        }

        /// <summary>
        /// Call this once per key. The setting is read from Registry and written back before Add,
        /// and a duplicate key then makes Dictionary.Add throw.
        /// </summary>
        public void AddProperty(
            string key,
            object default_value,
            Type editor_type = null,
            string display_name = "",
            string description = "",
            bool is_browsable = true,
            bool is_readonly = false
            )
        {
            // DisplayName falls back to the key, and Description always starts with key and type.
            // Key "Volume" with default 5 and description "Level" gives "Volume[System.Int32]", a
            // newline, then "Level".
            Property p = new Property
            {
                Path = Path,
                Name = key,
                DisplayName = display_name == "" ? key : display_name,
                Description = string.Format("{0}[{1}]", key, default_value.GetType()) + (description == "" ? "" : "\n" + description),
                IsBrowsable = is_browsable,
                IsReadOnly = is_readonly,
                EditorType = editor_type,
                DefaultValue = default_value
            };

            // This must come after DefaultValue is set, since both Type and the Registry fallback
            // come from it.
            p.UpdateValue();
            Logger.Debug(string.Format(".Setting[{0}]: {1}", key, p.Value));

            _properties.Add(key, p);
        }
    }
}
